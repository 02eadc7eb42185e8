/*
 * Runs the pre-game setup panel: game type, each player as human or CPU at one of three levels,
 * and the animations that bring it in and out. A player's state lives in its name label: a CPU
 * player's label holds a CpuDifficulty string, and the human and difficulty getters decode the
 * state from that text. Taps arrive through playerSettingsTap, and saved choices through
 * loadUserPrefs and setplayer1Difficulty; both paths end in setPlayer or the switch methods, which
 * step a per-player index. SET_LITE must follow Awake; it narrows the game type to ten-ball and
 * fixes CPU players at Rookie.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelGameSettings : MonoBehaviour , PanelGUIInterface{
	
	private bool LITE;
	
	
	public GameObject back;	
	public GameObject game8Ball;	
	public GameObject game9Ball;	
	public GameObject game10Ball;	
	public GameObject gameTypeBar;	
	
	public GameObject Player1Bar;	
	public GameObject Player1Human;	
	public GameObject Player1CPU;	
	public GameObject Player1Settings;	
	public GameObject Player1Name;	
	public GameObject Player2Bar;	
	public GameObject Player2Human;	
	public GameObject Player2CPU;	
	public GameObject Player2Settings;	
	public GameObject Player2Name;	
	
	public GameObject TableSettings;	
	
	public GameObject Play;	
	
	public GameObject GameTypeRadio;
	public GameObject Player1Radio;
	public GameObject Player2Radio;
	
	public GameObject GameTypeLabels;
	public GameObject Info8Ball;
	public GameObject Info9Ball;
	public GameObject Info3DBall;
	
	
	/// <summary>
	/// Filled in Awake; these are the animations showGUI drives. The three radio objects are not
	/// among them.
	/// </summary>
	List<GUIAnimation> animations;
	
	
	/// <summary>
	/// Each entry is both the label text shown for a CPU player and the key that the human and
	/// difficulty getters and the saved preferences are matched against. Renaming an entry changes
	/// what previously saved values mean.
	/// </summary>
	private string[] CpuDifficulty;
	
	/// <summary>
	/// Indexes into CpuDifficulty, one per player. The switch methods advance them; setPlayer steps
	/// one back first, so the advance that follows lands on the same entry.
	/// </summary>
	private int currentDifficulty1;
	private int currentDifficulty2;
	

	
	private ButtonCheckBox player1Human;
	private ButtonCheckBox player2Human;
	private UILabel player1Name;
	private UILabel player2Name;
	private UIImageButton player1Settings;
	private UIImageButton player2Settings;
	private UISprite player1SettingsSprite;
	private UISprite player2SettingsSprite;
	
	private ButtonRadioButton gameTypeRadio;
	private ButtonRadioButton player1Radio;
	private ButtonRadioButton player2Radio;
	
	
	/// <summary>
	/// Runs in Awake rather than Start, so the cached components and CpuDifficulty exist before any
	/// other component's Start can call SET_LITE, loadUserPrefs or the getters.
	/// </summary>
	void Awake(){
		animations = new List<GUIAnimation>();
		
		animations.Add (back.GetComponent<GUIAnimation>());
		animations.Add (game8Ball.GetComponent<GUIAnimation>());
		animations.Add (game9Ball.GetComponent<GUIAnimation>());
		animations.Add (game10Ball.GetComponent<GUIAnimation>());
		animations.Add (gameTypeBar.GetComponent<GUIAnimation>());
		
		animations.Add (Player1Bar.GetComponent<GUIAnimation>());
		animations.Add (Player1Human.GetComponent<GUIAnimation>());
		animations.Add (Player1CPU.GetComponent<GUIAnimation>());
		animations.Add (Player1Settings.GetComponent<GUIAnimation>());
		animations.Add (Player1Name.GetComponent<GUIAnimation>());
		
		animations.Add (Player2Bar.GetComponent<GUIAnimation>());
		animations.Add (Player2Human.GetComponent<GUIAnimation>());
		animations.Add (Player2CPU.GetComponent<GUIAnimation>());
		animations.Add (Player2Settings.GetComponent<GUIAnimation>());
		animations.Add (Player2Name.GetComponent<GUIAnimation>());
		
		animations.Add (TableSettings.GetComponent<GUIAnimation>());

		animations.Add (Play.GetComponent<GUIAnimation>());
		
		animations.Add (GameTypeLabels.GetComponent<GUIAnimation>());
		animations.Add (Info8Ball.GetComponent<GUIAnimation>());
		animations.Add (Info9Ball.GetComponent<GUIAnimation>());
		animations.Add (Info3DBall.GetComponent<GUIAnimation>());
		
		
		
		player1Human = Player1Human.GetComponent<ButtonCheckBox>();
		player2Human = Player2Human.GetComponent<ButtonCheckBox>();
		
		player1Name = Player1Name.GetComponent<UILabel>();
		player2Name = Player2Name.GetComponent<UILabel>();
		
		currentDifficulty1 = 0;
		currentDifficulty2 = 0;
		CpuDifficulty = new string[3];
		CpuDifficulty [0] = "[CPU] Rookie";
		CpuDifficulty [1] = "[CPU] Amateur";
		CpuDifficulty [2] = "[CPU] Professional";
		
		player1Settings = Player1Settings.GetComponent<UIImageButton>();
		player2Settings = Player2Settings.GetComponent<UIImageButton>();
		
		// GetComponentInChildren searches this object and its children for the icon sprite;
		// setPlayer1Settings and setPlayer2Settings rename it together with the button's sprite
		// names.
		player1SettingsSprite = Player1Settings.GetComponentInChildren<UISprite>();
		player2SettingsSprite = Player2Settings.GetComponentInChildren<UISprite>();
		
		gameTypeRadio = GameTypeRadio.GetComponent<ButtonRadioButton>();
		player1Radio = Player1Radio.GetComponent<ButtonRadioButton>();
		player2Radio = Player2Radio.GetComponent<ButtonRadioButton>();
		
	}

	public void showGUI (bool show){
		for (int i = 0; i < animations.Count; i ++){
			animations[i].showGUI (show);
		}
	}
	public void turnPanel (bool on){
		NGUITools.SetActiveChildren (this.gameObject, on);
	}
	
	/// <summary>
	/// Reads the human checkbox's current sprite. If it shows the active sprite, the player becomes
	/// human and the method returns true. Otherwise the label moves to the next CPU level, so
	/// repeated taps on a CPU player cycle Rookie, Amateur, Professional and back to Rookie. The
	/// returned bool tells whether the player is now human.
	/// </summary>
	public bool playerSettingsTap (bool player1){
		if (player1){
			if (player1Human.currentSprite == player1Human.activeSprite){
				player1Name.text = "Player  1";
				setPlayer1Settings (true);
				return true;
			}
			else{
				player1Name.text = switchCpu1Difficulty ();
				setPlayer1Settings(false);
				return false;
			}
		}
		else{
			if (player2Human.currentSprite == player2Human.activeSprite){
				player2Name.text = "Player  2";
				setPlayer2Settings(true);
				return true;
			}
			else{
				player2Name.text =switchCpu2Difficulty ();
				setPlayer2Settings(false);
				return false;
			}
		}
	}
	
	/// <summary>
	/// Wraps at the array's length: index 2 becomes 3, resets to 0, and gives Rookie. In LITE mode
	/// the index is left alone and Rookie is always returned.
	/// </summary>
	private string switchCpu1Difficulty (){
		if (LITE){
			return CpuDifficulty[0];
		}
		
		currentDifficulty1 ++;
		if (currentDifficulty1 >= CpuDifficulty.Length){
			currentDifficulty1 = 0;
		}
		
		return CpuDifficulty[currentDifficulty1];
	}
	
	private string switchCpu2Difficulty (){
		if (LITE){
			return CpuDifficulty[0];
		}
		
		currentDifficulty2 ++;
		if (currentDifficulty2 >= CpuDifficulty.Length){
			currentDifficulty2 = 0;
		}
		
		return CpuDifficulty[currentDifficulty2];
	}
	
	/// <summary>
	/// For a CPU player, the decrement cancels the increment inside the switch method, so the label
	/// shows the current level instead of the next one. For example, index 1 drops to 0 and returns
	/// to 1, which gives Amateur. A human gets the plain label, which the getters treat as human
	/// because it matches no CpuDifficulty entry.
	/// </summary>
	public void setPlayer (bool player1, bool human){
		if (player1){
			if (human){
				player1Name.text = "Player  1";
				setPlayer1Settings(true);
			}
			else{
				currentDifficulty1 --;
				player1Name.text =switchCpu1Difficulty ();
				setPlayer1Settings(false);
			}
		}
		else{
			if (human){
				player2Name.text = "Player  2";
				setPlayer2Settings(true);
			}
			else{
				currentDifficulty2 --;
				player2Name.text = switchCpu2Difficulty ();
				setPlayer2Settings(false);
			}
		}
	}
	
	
	
	/// <summary>
	/// Gives the normal, hover and pressed states and the child icon one sprite name, so the icon
	/// looks the same in every state; MakePixelPerfect resizes the icon to the new sprite.
	/// </summary>
	private void setPlayer1Settings (bool on){
		if (on){//Setting ON
			player1Settings.normalSprite = "SETTINGS ON";
			player1Settings.hoverSprite = "SETTINGS ON";
			player1Settings.pressedSprite = "SETTINGS ON";
			player1SettingsSprite.spriteName = "SETTINGS ON";
			player1SettingsSprite.MakePixelPerfect();
		}
		else{
			player1Settings.normalSprite = "SETTINGS OFF";
			player1Settings.hoverSprite = "SETTINGS OFF";
			player1Settings.pressedSprite = "SETTINGS OFF";
			player1SettingsSprite.spriteName = "SETTINGS OFF";
			player1SettingsSprite.MakePixelPerfect();
		}
	}
	
	private void setPlayer2Settings (bool on){
		if (on){//Setting ON
			player2Settings.normalSprite = "SETTINGS ON";
			player2Settings.hoverSprite = "SETTINGS ON";
			player2Settings.pressedSprite = "SETTINGS ON";
			player2SettingsSprite.spriteName = "SETTINGS ON";
			player2SettingsSprite.MakePixelPerfect();
		}
		else{
			player2Settings.normalSprite = "SETTINGS OFF";
			player2Settings.hoverSprite = "SETTINGS OFF";
			player2Settings.pressedSprite = "SETTINGS OFF";
			player2SettingsSprite.spriteName = "SETTINGS OFF";
			player2SettingsSprite.MakePixelPerfect();
		}
	}
	
	
	/// <summary>
	/// A human player's name is its label text. Otherwise the label matched a CpuDifficulty entry,
	/// so only rookie, normal and hard can reach the switch below, and the name drops the [CPU]
	/// prefix.
	/// </summary>
	public string getPlayer1Name (){
		if (getPlayer1Human ()){
			return player1Name.text;
		}
		switch (getPlayer1Difficulty()){
			case Enums.Difficulty.rookie:
				return "Rookie";
			case Enums.Difficulty.normal:
				return "Amateur";
			case Enums.Difficulty.hard:
				return "Professional";
			case Enums.Difficulty.insane:	/// Insane désactivé
				return "Insane";
			default:
				return "Error?";
		}
	}
	
	public string getPlayer2Name (){
		if (getPlayer2Human ()){
			return player2Name.text;
		}
		
		switch (getPlayer2Difficulty()){
			case Enums.Difficulty.rookie:
				return "Rookie";
			case Enums.Difficulty.normal:
				return "Amateur";
			case Enums.Difficulty.hard:
				return "Professional";
			case Enums.Difficulty.insane:	/// Insane désactivé
				return "Insane";
			default:
				return "Error?";
		}
	}
	
	/// <summary>
	/// Derived from the label text, not from currentDifficulty1. A label that matches no CPU entry
	/// yields easy, and in that case getPlayer1Human returns true.
	/// </summary>
	public Enums.Difficulty getPlayer1Difficulty (){
		if (this.player1Name.text == CpuDifficulty[0]){
			return Enums.Difficulty.rookie;
		}
		else if (this.player1Name.text == this.CpuDifficulty[1]){
			return Enums.Difficulty.normal;
		}
		else if (this.player1Name.text == this.CpuDifficulty[2]){
			return Enums.Difficulty.hard;
		}
		else{
			return Enums.Difficulty.easy;
		}
	}
	
	public Enums.Difficulty getPlayer2Difficulty (){
		if (this.player2Name.text == this.CpuDifficulty[0]){
			return Enums.Difficulty.rookie;
		}
		else if (this.player2Name.text == this.CpuDifficulty[1]){
			return Enums.Difficulty.normal;
		}
		else if (this.player2Name.text == this.CpuDifficulty[2]){
			return Enums.Difficulty.hard;
		}
		else{
			return Enums.Difficulty.easy;
		}
	}
	
	/// <summary>
	/// True exactly when the label matches none of the three CpuDifficulty strings, so any other
	/// text, including the plain player label, counts as human.
	/// </summary>
	public bool getPlayer1Human () {
		if (this.player1Name.text == this.CpuDifficulty[0] ){
			return false;
		}
		else if (this.player1Name.text == this.CpuDifficulty[1] ){
			return false;
		}
		else if (this.player1Name.text == this.CpuDifficulty[2] ){
			return false;
		}
		return true;
		
	}
	
	public bool getPlayer2Human (){
		if (this.player2Name.text == this.CpuDifficulty[0] ){
			return false;
		}
		else if (this.player2Name.text == this.CpuDifficulty[1] ){
			return false;
		}
		else if (this.player2Name.text == this.CpuDifficulty[2] ){
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Sets the index to the matching entry, and setPlayer then redraws the label at that index.
	/// For example, "[CPU] Professional" sets index 2 and the label shows that same string again.
	/// Any unmatched string, such as the default player label, makes the player human.
	/// </summary>
	public void setplayer1Difficulty (string cpuDifficulty){
		if (cpuDifficulty == CpuDifficulty[0]){
			currentDifficulty1 = 0;
			setPlayer(true, false);
		}
		else if (cpuDifficulty == CpuDifficulty[1]){
			currentDifficulty1 = 1;
			setPlayer(true, false);
		}
		else if (cpuDifficulty == CpuDifficulty[2]){
			currentDifficulty1 = 2;
			setPlayer(true, false);
		}
		else{
			setPlayer(true, true);
		}
	}
	
	public void setplayer2Difficulty (string cpuDifficulty){
		if (cpuDifficulty == CpuDifficulty[0]){
			currentDifficulty2 = 0;
			setPlayer(false, false);
		}
		else if (cpuDifficulty == CpuDifficulty[1]){
			currentDifficulty2 = 1;
			setPlayer(false, false);
		}
		else if (cpuDifficulty == CpuDifficulty[2]){
			currentDifficulty2 = 2;
			setPlayer(false, false);
		}
		else{
			setPlayer(false, true);
		}
	}
	
	/// <summary>
	/// Always reports ten-ball, whatever the game-type radio holds.
	/// </summary>
	public Enums.Rules getCurrentRules (){
		return Enums.Rules.TenBall;
			
	}
	
	
	
	
	/// <summary>
	/// In LITE mode only the third game-type button stays in the radio group, now at index 0 and
	/// selected, so buttons must hold at least three entries. gameTypeRadio is cached in Awake, so
	/// Awake has to run first.
	/// </summary>
	public void SET_LITE (bool lite){
		LITE = lite;
		if (lite){
			GameObject temp = this.gameTypeRadio.buttons[2];
			this.gameTypeRadio.buttons = new GameObject[1];
			this.gameTypeRadio.buttons[0] = temp;
			this.gameTypeRadio.currentRadio = 0;
			
			//inactif sprites
			UIImageButton b8ball = game8Ball.GetComponent<UIImageButton>();
			// The eight- and nine-ball buttons get their checkbox's inactive sprite for every
			// state and an icon at half alpha, so they look disabled.
			b8ball.normalSprite = game8Ball.GetComponent<ButtonCheckBox>().atlasSpriteName[game8Ball.GetComponent<ButtonCheckBox>().inActiveSprite];
			b8ball.hoverSprite = b8ball.normalSprite;
			b8ball.pressedSprite = b8ball.normalSprite;
			
			UISprite s8ball = game8Ball.GetComponentInChildren<UISprite>();
			s8ball.alpha = 0.5f;
			s8ball.spriteName = b8ball.normalSprite;
			s8ball.MakePixelPerfect();
			
			UIImageButton b9ball = game9Ball.GetComponent<UIImageButton>();
			b9ball.normalSprite = game9Ball.GetComponent<ButtonCheckBox>().atlasSpriteName[game9Ball.GetComponent<ButtonCheckBox>().inActiveSprite];
			b9ball.hoverSprite = b9ball.normalSprite;
			b9ball.pressedSprite = b9ball.normalSprite;
			
			UISprite s9Ball = game9Ball.GetComponentInChildren<UISprite>();
			s9Ball.alpha = 0.5f;
			s9Ball.spriteName = b9ball.normalSprite;
			s9Ball.MakePixelPerfect();
			
			//active sprites
			UIImageButton b10Ball = game10Ball.GetComponent<UIImageButton>();
			// The ten-ball button is fixed on its checkbox's active sprite for every state.
			b10Ball.normalSprite = game10Ball.GetComponent<ButtonCheckBox>().atlasSpriteName[game10Ball.GetComponent<ButtonCheckBox>().activeSprite];
			b10Ball.hoverSprite = b10Ball.normalSprite;
			b10Ball.pressedSprite = b10Ball.normalSprite;
			
			UISprite s10Ball = game10Ball.GetComponentInChildren<UISprite>();
			s10Ball.spriteName = b10Ball.normalSprite;
			s10Ball.MakePixelPerfect();
			
			// The checkbox components are removed only after their sprite names were read above;
			// without them the three buttons keep the look just set.
			Object.Destroy(game8Ball.GetComponent<ButtonCheckBox>());
			Object.Destroy(game9Ball.GetComponent<ButtonCheckBox>());
			Object.Destroy(game10Ball.GetComponent<ButtonCheckBox>());
					
					
					
		}
	}
	
	/// <summary>
	/// Each value keeps its default unless its key exists; the defaults name the 8-ball game type
	/// and human players with plain labels. In LITE mode the loaded values are ignored, so the
	/// single ten-ball radio and the current players stay as they are.
	/// </summary>
	public void loadUserPrefs (){
		string gameType = "GameSettings8Ball";
		string player1 = "Player1HUMAN";
		string player2 = "Player2HUMAN";
		string cpu1Difficulty = "Player  1";
		string cpu2Difficulty = "Player  2";
		
		if (PlayerPrefs.HasKey("GAME_SETTINGS_GameType")){
			gameType = PlayerPrefs.GetString("GAME_SETTINGS_GameType");
		}
		if (PlayerPrefs.HasKey("GAME_SETTINGS_Player1")){
			player1 = PlayerPrefs.GetString("GAME_SETTINGS_Player1");
		}
		if (PlayerPrefs.HasKey("GAME_SETTINGS_Player2")){
			player2 = PlayerPrefs.GetString("GAME_SETTINGS_Player2");
		}
		if (PlayerPrefs.HasKey("GAME_SETTINGS_Cpu1Difficulty")){
			cpu1Difficulty = PlayerPrefs.GetString("GAME_SETTINGS_Cpu1Difficulty");
		}
		if (PlayerPrefs.HasKey("GAME_SETTINGS_Cpu2Difficulty")){
			cpu2Difficulty = PlayerPrefs.GetString("GAME_SETTINGS_Cpu2Difficulty");
		}
		
		if (!LITE){
			this.gameTypeRadio.setCurrentRadio (gameType);
			this.player1Radio.setCurrentRadio(player1);
			this.setplayer1Difficulty(cpu1Difficulty);
			this.player2Radio.setCurrentRadio(player2);
			this.setplayer2Difficulty(cpu2Difficulty);
		}
	}
	
	/// <summary>
	/// The name labels are saved under the difficulty keys, so a human player's label is saved too.
	/// On load it matches no CPU string, and setplayer1Difficulty or setplayer2Difficulty restores
	/// that player as human.
	/// </summary>
	public void saveUserPrefs (){
		PlayerPrefs.SetString("GAME_SETTINGS_GameType",gameTypeRadio.getCurrentRadio());
		PlayerPrefs.SetString("GAME_SETTINGS_Player1",player1Radio.getCurrentRadio ());
		PlayerPrefs.SetString("GAME_SETTINGS_Player2",player2Radio.getCurrentRadio ());
		PlayerPrefs.SetString("GAME_SETTINGS_Cpu1Difficulty", player1Name.text);
		PlayerPrefs.SetString("GAME_SETTINGS_Cpu2Difficulty", player2Name.text);
		
	}

}
