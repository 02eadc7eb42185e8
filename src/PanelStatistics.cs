/*
 * Shows the player's saved statistics. On wake it loads a PlayerStats record from user prefs and
 * fills the general hit labels once. It then fills the four per-game labels for the game type
 * stored under GAME_SETTINGS_GameType. The choose methods switch those labels between the 8, 9 and
 * 10 ball figures, while setRadioRules only moves the radio selection to the stored type. SET_LITE
 * ties the panel to the radio button at index 2 and freezes the 8 and 9 ball buttons.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelStatistics : MonoBehaviour,PanelGUIInterface {

	/// <summary>
	/// Set only by SET_LITE; while true, choose8Ball and choose9Ball return at once and leave the
	/// game labels as they are.
	/// </summary>
	private bool LITE = false;
	
	/******************************
	 EDITOR INFORMATION
	**/

	public GameObject GameLabels;
	public GameObject BackButton;

	//GENERAL
	public GameObject MainBar;
	public GameObject MainBackground;

	//HITS
	public GameObject Accuracy;
	public GameObject AccuracyLabel;
	/// <summary>
	/// Each private UILabel caches the label component of the matching ...Label object, fetched in
	/// Awake; the public objects without Label in their name only feed the animation list.
	/// </summary>
	private UILabel accuracy;

	public GameObject TimePlayed;
	public GameObject TimePlayedLabel;
	private UILabel timePlayed;
	
	public GameObject Fauls;
	public GameObject FaulsLabel;
	private UILabel fauls;
	
	public GameObject BallsPocketed;
	public GameObject BallsPocketedLabel;
	private UILabel ballsPocketed;
	
	public GameObject WhiteBallHits;
	public GameObject WhiteBallHitsLabel;
	private UILabel whiteBallHits;
	
	//GAME
	public GameObject GameMainBackground;
	
	public GameObject Game8Ball;
	public GameObject Game9Ball;
	public GameObject Game10Ball;
	public GameObject GameTypeBar;

	public GameObject GamesStarted;
	public GameObject GamesStartedLabel;
	private UILabel gamesStarted;

	public GameObject GamesEnded;
	public GameObject GamesEndedLabel;
	private UILabel gamesEnded;

	public GameObject GamesWon;
	public GameObject GamesWonLabel;
	private UILabel gamesWon;

	public GameObject Combo;
	public GameObject ComboLabel;
	private UILabel combo;
	/// <summary>
	/// Records the game type most recently applied by one of the choose methods.
	/// </summary>
	private Enums.Rules rules;


	/******************************
	 END
	**/

	private List<GUIAnimation> animations;

	/// <summary>
	/// Loaded once in Awake, so the labels do not follow later changes to the stored statistics
	/// while this panel exists.
	/// </summary>
	private PlayerStats playerStats;
	
	public GameObject GameTypeRadio;
	private ButtonRadioButton gameTypeRadio;
	
	void Awake()
	{
		
		/******************************
		 ANIMATIONS
		**/
		animations = new List<GUIAnimation>();
		// The order of this list does not matter to showGUI, which forwards to every entry; each
		// listed object needs a GUIAnimation component, or the list holds a null entry.
		animations.Add(GameLabels.GetComponent<GUIAnimation> ());
		animations.Add(MainBar.GetComponent<GUIAnimation>());
		animations.Add(BackButton.GetComponent<GUIAnimation>());
		animations.Add(MainBackground.GetComponent<GUIAnimation>());
		animations.Add(Accuracy.GetComponent<GUIAnimation>() );
		animations.Add(TimePlayed.GetComponent<GUIAnimation>());
		animations.Add(Fauls.GetComponent<GUIAnimation>() );
		animations.Add(BallsPocketed.GetComponent<GUIAnimation>() );
		animations.Add(WhiteBallHits.GetComponent<GUIAnimation>());
		animations.Add(GameMainBackground.GetComponent<GUIAnimation>());
		animations.Add(Game8Ball.GetComponent<GUIAnimation>());
		animations.Add(Game9Ball.GetComponent<GUIAnimation>());
		animations.Add(Game10Ball.GetComponent<GUIAnimation>() );
		animations.Add(GameTypeBar.GetComponent<GUIAnimation>() );
		animations.Add(GamesStarted.GetComponent<GUIAnimation>() );
		animations.Add(GamesEnded.GetComponent<GUIAnimation>() );
		animations.Add(GamesWon.GetComponent<GUIAnimation>() );
		animations.Add(Combo.GetComponent<GUIAnimation>() );
		
		/******************************
		 END
		**/
		
		gameTypeRadio = GameTypeRadio.GetComponent<ButtonRadioButton>();
		
		// Must be loaded before the labels below are filled, since every figure is read from this
		// record.
		playerStats = new PlayerStats();
		playerStats.loadFromUserPrefs();
		
		accuracy = AccuracyLabel.GetComponent<UILabel>();
		timePlayed = TimePlayedLabel.GetComponent<UILabel>();
		fauls = FaulsLabel.GetComponent<UILabel>();
		ballsPocketed = BallsPocketedLabel.GetComponent<UILabel>();
		whiteBallHits = WhiteBallHitsLabel.GetComponent<UILabel>();
		
		gamesStarted = GamesStartedLabel.GetComponent<UILabel>();
		gamesEnded = GamesEndedLabel.GetComponent<UILabel>();
		gamesWon = GamesWonLabel.GetComponent<UILabel>();
		combo = ComboLabel.GetComponent<UILabel>();
		
		accuracy.text = playerStats.Accuracy.ToString();
		timePlayed.text = formatTime(playerStats.Time);
		fauls.text = playerStats.Fauls.ToString();
		ballsPocketed.text = playerStats.BallsPocketed.ToString();
		whiteBallHits.text = playerStats.BallHits.ToString();

		int accuracyPercent = 0;
		// With no hits recorded the percentage stays 0, which also avoids dividing by zero.
		if(playerStats.BallHits > 0)
		{
			// Share of hits that pocketed a ball, rounded down: 7 pocketed from 20 hits gives 700
			// / 20 = 35. The 100f makes the division floating point, so it does not truncate to 0
			// before scaling.
			accuracyPercent = Mathf.FloorToInt((100f * playerStats.BallsPocketed / playerStats.BallHits));
		}
		// Overwrites the value written to the accuracy label above with the percentage and a %
		// sign.
		accuracy.text =  accuracyPercent.ToString() +"%" ;
		
		// Defaults to 8 ball when no game type has been saved; a stored string that matches none
		// of the three cases calls no choose method and leaves the game labels with their scene
		// text.
		string currentRadio = "GameSettings8Ball";
		
		if(PlayerPrefs.HasKey("GAME_SETTINGS_GameType"))
		{
			currentRadio = PlayerPrefs.GetString("GAME_SETTINGS_GameType");
		}
		
		switch(currentRadio)
		{
		case "GameSettings8Ball"	: choose8Ball();
			break;
		case "GameSettings9Ball"	: choose9Ball();
			break;
		case "GameSettings10Ball"	: choose10Ball();	
			break;
		}
	}
	
	
	public void showGUI(bool show)
	{
		// Forwards every request to all collected animations, even if the panel is already in the
		// requested state.
		for (int i = 0;i < animations.Count;i++)
		{
			animations[i].showGUI(show);
		}
	}
	
	public void turnPanel(bool on)
	{
		// Activates or deactivates the children of this panel's object, not the object itself.
		NGUITools.SetActiveChildren(gameObject, on);
	}
	
	private string formatTime(float time)
	{
		// The cast comes before the division, so the division is integer and drops any fraction:
		// 3725.9 gives 1 h, the 125.9 left gives 2 m, and the 5.9 left gives 5 s, so the result is
		// "1 h 2 m 5 s".
		int hours = (int)time / 3600;
		time %= 3600;
		int minutes = (int)time / 60;
		time %= 60;
		int seconds = (int) time;
		
		string txt = hours + " h " + minutes + " m " + seconds + " s";
		return txt;
		
	}
	
	/// <summary>
	/// Passing false only clears the flag; nothing here undoes an earlier lite setup.
	/// </summary>
	public void SET_LITE(bool lite)
	{
		LITE = lite;
		
		if(lite)
		{
			// ZOSTAWIC TYLKO 10 BILLARD >> 8 i 9 Billard sa zablokowane
			GameObject lockedButton = gameTypeRadio.buttons[2];
			// The radio group is rebuilt with the button from index 2 as its only entry and made
			// current, so the group needs at least three buttons beforehand.
			gameTypeRadio.buttons = new GameObject[1];
			gameTypeRadio.buttons[0] = lockedButton;
			gameTypeRadio.currentRadio = 0;
			
			// USUNAC PRZYCISKI ZAZNACZANIA I ZMIENIC WYGLADY BUTTONOW
			
			//8 BALL		
			UIImageButton tempToDestroy8 = Game8Ball.GetComponent<UIImageButton>();
			// All three states of the 8 ball image button point at the check box's inactive
			// sprite, so hovering or pressing shows no change, and its child sprite is dimmed to
			// half alpha.
			tempToDestroy8.normalSprite = Game8Ball.GetComponent<ButtonCheckBox>().atlasSpriteName[Game8Ball.GetComponent<ButtonCheckBox>().inActiveSprite];
			tempToDestroy8.hoverSprite = tempToDestroy8.normalSprite;
			tempToDestroy8.pressedSprite = tempToDestroy8.normalSprite ;
			UISprite temp8ChildLvl1 =  Game8Ball.GetComponentInChildren<UISprite>();
			temp8ChildLvl1.alpha = 0.5f;
			temp8ChildLvl1.spriteName = tempToDestroy8.normalSprite;
			temp8ChildLvl1.MakePixelPerfect();
			
			//9 BALL
			UIImageButton tempToDestroy9 = Game9Ball.GetComponent<UIImageButton>();
			// The 9 ball button gets the same frozen inactive look and half alpha.
			tempToDestroy9.normalSprite = Game9Ball.GetComponent<ButtonCheckBox>().atlasSpriteName[Game9Ball.GetComponent<ButtonCheckBox>().inActiveSprite];
			tempToDestroy9.hoverSprite = tempToDestroy9.normalSprite;
			tempToDestroy9.pressedSprite = tempToDestroy9.normalSprite ;
			UISprite temp9ChildLvl1 =  Game9Ball.GetComponentInChildren<UISprite>();
			temp9ChildLvl1.alpha = 0.5f;
			temp9ChildLvl1.spriteName = tempToDestroy9.normalSprite;
			temp9ChildLvl1.MakePixelPerfect();
			
			//10 BALL
			UIImageButton tempToDestroy10 = Game10Ball.GetComponent<UIImageButton>();
			// The 10 ball button uses the active sprite for all states and keeps full alpha, so it
			// always looks selected.
			tempToDestroy10.normalSprite = Game10Ball.GetComponent<ButtonCheckBox>().atlasSpriteName[Game10Ball.GetComponent<ButtonCheckBox>().activeSprite];
			tempToDestroy10.hoverSprite = tempToDestroy10.normalSprite;
			tempToDestroy10.pressedSprite = tempToDestroy10.normalSprite ;
			UISprite temp10ChildLvl1 =  Game10Ball.GetComponentInChildren<UISprite>();
			temp10ChildLvl1.spriteName = tempToDestroy10.normalSprite;
			temp10ChildLvl1.MakePixelPerfect();
			
			// The check box components are read above for their sprite names before they are
			// destroyed; Unity removes them at the end of the frame.
			Destroy( Game8Ball.GetComponent<ButtonCheckBox>());
			Destroy( Game9Ball.GetComponent<ButtonCheckBox>() );
			Destroy( Game10Ball.GetComponent<ButtonCheckBox>() );
			
		}
		
	}
		
	public void choose8Ball()
	{
		// In lite mode the 8 ball figures are never shown.
		if(LITE)
			return;
		
		rules = Enums.Rules.EightBall;
		gamesStarted.text = playerStats.Started8Ball.ToString();
		gamesEnded.text = playerStats.Games8Ball.ToString(); 
		gamesWon.text = playerStats.Won8Ball.ToString(); 
		combo.text = playerStats.Combo8Ball.ToString(); 
	}
	
	public void choose9Ball()
	{
		if(LITE)
			return;
		
		
		rules = Enums.Rules.NineBall;
		gamesStarted.text = playerStats.Started9Ball.ToString();
		gamesEnded.text = playerStats.Games9Ball.ToString(); 
		gamesWon.text = playerStats.Won9Ball.ToString(); 
		combo.text = playerStats.Combo9Ball.ToString(); 
	}
	
	public void choose10Ball()
	{
		// Has no lite check, so it fills the labels in either mode.
		rules = Enums.Rules.TenBall;
		gamesStarted.text = playerStats.Started10Ball.ToString();
		gamesEnded.text = playerStats.Games10Ball.ToString(); 
		gamesWon.text = playerStats.Won10Ball.ToString(); 
		combo.text = playerStats.Combo10Ball.ToString(); 
	}
	
	public void setRadioRules()
	{
		// Uses the same key and the same 8 ball default as Awake, but only moves the radio
		// highlight; the labels change only through the choose methods.
		string currentRadio = "GameSettings8Ball";
		
		if(PlayerPrefs.HasKey("GAME_SETTINGS_GameType"))
		{
			currentRadio = PlayerPrefs.GetString("GAME_SETTINGS_GameType");
		}
		
		switch(currentRadio)
		{
		case "GameSettings8Ball"	: gameTypeRadio.setCurrentRadio( "GameSettings8Ball" );
			break;
		case "GameSettings9Ball"	: gameTypeRadio.setCurrentRadio( "GameSettings9Ball" );
			break;
		case "GameSettings10Ball"	: gameTypeRadio.setCurrentRadio( "GameSettings10Ball" );	
			break;
		}
	}
	

}
