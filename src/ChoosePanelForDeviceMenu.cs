/*
 * Chooses one of four menu panels from the screen's width-to-height ratio and returns that panel's
 * MenuPanels component.
 */
using UnityEngine;

public class ChoosePanelForDeviceMenu : MonoBehaviour {
	
	public GameObject Panel_IPad;
	public GameObject Panel_IPhone;
	public GameObject Panel_IPhone5;
	public GameObject Panel_Other;
	
	public bool forceIpad = true;
	
	public MenuPanels getCurrentPanel (){
		float ratio = (float)Screen.width/(float)Screen.height;
		
		if (forceIpad){
			return Panel_IPad.GetComponent<MenuPanels>();
		}
		
		
		// The bounds rise in order, so 1024x768 (1.333) takes the first branch and 1136x640
		// (1.775) falls through to the last.
		if (ratio <= 1.34){
			return Panel_IPad.GetComponent<MenuPanels>();
		}
		else if (ratio <= 1.5){
			return Panel_IPhone.GetComponent<MenuPanels>();
		}
		else if (ratio <= 1.67){
			return Panel_Other.GetComponent<MenuPanels>();
		}
		else{
			return Panel_IPhone5.GetComponent<MenuPanels>();
		}
		
	}
	
}
