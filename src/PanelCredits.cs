/*
 * Shows or hides a credits panel by forwarding showGUI to the GUIAnimation components of its
 * label, background and back button, which Start caches; turnPanel switches the child objects on
 * or off.
 */
using UnityEngine;

public class PanelCredits : MonoBehaviour , PanelGUIInterface{
	
	public GameObject Label;
	public GameObject Background;
	public GameObject BackButton;

	private GUIAnimation label;
	private GUIAnimation background;
	private GUIAnimation backButton;
	
	
	void Start(){
		label = Label.GetComponent<GUIAnimation>();
		background = Background.GetComponent<GUIAnimation>();
		backButton = BackButton.GetComponent<GUIAnimation>();
	}
	
	public void showGUI (bool show){
		label.showGUI (show);
		background.showGUI (show);
		backButton.showGUI (show);
	}
	public void turnPanel (bool on){
		NGUITools.SetActiveChildren (this.gameObject, on);
	}
}
