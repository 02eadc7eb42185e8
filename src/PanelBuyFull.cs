/*
 * Drives a purchase prompt panel. Start caches the GUIAnimation on the text, buy, cancel and
 * background objects, showGUI plays all four in or out together, and turnPanel switches every
 * child object on or off. setText writes to the label cached in Start, so it must not run before
 * Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelBuyFull : MonoBehaviour , PanelGUIInterface{

	
	public GameObject Background;
	public GameObject Buy;
	public GameObject Cancel;
	public GameObject Text;
	
	private UIButton buy;
	private UIButton cancel;
	private UILabel text;
	private UISprite background;

	List<GUIAnimation> animations;

	
	void Start(){
		animations = new List<GUIAnimation>();
		
		animations.Add (Text.GetComponent<GUIAnimation>());
		animations.Add (Buy.GetComponent<GUIAnimation>());
		animations.Add (Cancel.GetComponent<GUIAnimation>());
		animations.Add (Background.GetComponent<GUIAnimation>());
		
		text = Text.GetComponent<UILabel>();
		buy = Buy.GetComponent<UIButton>();
		cancel = Cancel.GetComponent<UIButton>();
		background = Background.GetComponent<UISprite>();
	}

	public void setText (string text){
		this.text.text = text;
	}
	
	public void showGUI (bool show){
		for (int i = 0; i < animations.Count; i ++){
			animations[i].showGUI (show);
		}
	}
	public void turnPanel (bool on){
		NGUITools.SetActiveChildren (this.gameObject, on);
	}
	
}
