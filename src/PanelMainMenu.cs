using UnityEngine;
using System.Collections.Generic;

public class PanelMainMenu : MonoBehaviour , PanelGUIInterface {
	
	private bool LITE;
	
	
	public GameObject facebook;
	public GameObject tweeter;
	public GameObject rateUs;
	
	public GameObject tutorial;
	public GameObject labelTutorial;
	public GameObject settings;
	public GameObject labelSettings;
	public GameObject statistic;
	public GameObject labelStatistic;
	public GameObject credits;
	public GameObject labelCredits;
	public GameObject play;
	
	public GameObject bar;
	
	public GameObject Title;
	public GameObject SubTitle;
	
	public GameObject BuyFull;
	
	public GameObject GameCenter;
	
	List<GUIAnimation> animations;
	private GUIAnimation gameCenter;

	/// <summary>
	/// gameCenter is kept out of animations, so it is shown only through showGameCenter and
	/// turnColliders never touches it.
	/// </summary>
	void Start(){
		animations = new List<GUIAnimation>();
		
		animations.Add (facebook.GetComponent<GUIAnimation>());
		animations.Add (tweeter.GetComponent<GUIAnimation>());
		animations.Add (rateUs.GetComponent<GUIAnimation>());
		
		animations.Add (tutorial.GetComponent<GUIAnimation>());
		animations.Add (settings.GetComponent<GUIAnimation>());
		animations.Add (statistic.GetComponent<GUIAnimation>());
		animations.Add (credits.GetComponent<GUIAnimation>());
		
		animations.Add (play.GetComponent<GUIAnimation>());
		
		animations.Add (bar.GetComponent<GUIAnimation>());
		
		animations.Add (Title.GetComponent<GUIAnimation>());
		animations.Add (SubTitle.GetComponent<GUIAnimation>());
		
		animations.Add (labelTutorial.GetComponent<GUIAnimation>());
		animations.Add (labelCredits.GetComponent<GUIAnimation>());
		animations.Add (labelSettings.GetComponent<GUIAnimation>());
		animations.Add (labelStatistic.GetComponent<GUIAnimation>());
		
		animations.Add (BuyFull.GetComponent<GUIAnimation>());
		
		gameCenter = GameCenter.GetComponent<GUIAnimation>();
	}
	
	public void showGUI (bool show){
		for (int i = 0; i < animations.Count; i ++){
			if (!LITE){
				// Matches on the GameObject name. Outside LITE the object named "BuyFull" is
				// skipped, and renaming it in the scene would make it show.
				if (animations[i].name == "BuyFull"){
					continue;
				}
				else{
					animations[i].showGUI (show);
				}
			}
			else{
				animations[i].showGUI (show);
			}
		}
		
		// The game center entry is shown only on the iOS player.
		if (Application.platform == RuntimePlatform.IPhonePlayer){
			showGameCenter (show);
		}
	}
	
	public void SET_LITE (bool lite){
		LITE = lite;
	}
	
	public void showGameCenter (bool show){
		// A repeated request for the current state does not call showGUI again.
		if (gameCenter.Show != show){
			gameCenter.showGUI (show);
		}
	}
	
	public void turnPanel (bool on){
		NGUITools.SetActiveChildren (this.gameObject, on);
	}
	public void turnColliders (bool on){
		for (int i = 0; i < animations.Count; i ++){
			// Entries without a collider are skipped.
			if (animations[i].gameObject.collider != null)
				animations[i].gameObject.collider.enabled = on;
		}
	}
	
}
