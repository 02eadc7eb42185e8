/*
 * Picks one of six UI panel roots, and a matching popup, from the screen's width-to-height ratio,
 * or takes the iPad variants when forceIpad is set. getCurrentPanel logs the screen size and
 * enables the UIPanel on every direct child of the chosen root. Outside the iPad cases it also
 * moves SetBall's local x. getPopup repeats the same ratio bands and returns the PopUp component
 * of the matching popup object, so both calls agree for the same screen size.
 */
using UnityEngine;

public class ChoosePanelForDevice : MonoBehaviour {

    /// <summary>
    /// Panel roots; each direct child must carry a UIPanel, because the enable loops call
    /// GetComponent&lt;UIPanel&gt;() on every child and set enabled directly.
    /// </summary>
    public GameObject Panel_IPad;
    public GameObject Panel_IPhone;
    public GameObject Panel_IPhone5;
    public GameObject Panel_TabletSmall;
    public GameObject Panel_Other;
    public GameObject Panel_Tablet;
    
    /// <summary>
    /// Popup objects pair with the panels through the same ratio bands, and each one needs a PopUp
    /// component for getPopup to return.
    /// </summary>
    public GameObject Popup_Ipad;
    public GameObject Popup_IPhone;
    public GameObject Popup_IPhone5;
    public GameObject Popup_TabletSmall;
    public GameObject Popup_Other;
    public GameObject Popup_Tablet;
    
    /// <summary>
    /// Only its local x is changed, by a different amount per band; the iPad branches leave it
    /// untouched.
    /// </summary>
    public GameObject SetBall;
        
    /// <summary>
    /// When true, both methods skip the ratio test entirely and return the iPad variants.
    /// </summary>
    public bool forceIpad = false;

    public GameObject getCurrentPanel()
    {
        // The float casts avoid integer division, which would floor 1024/768 to 1. Landscape
        // screens give values above 1.
        float ratio = (float)Screen.width / (float)Screen.height;
        print("ChoosePanelForDevice, Width : "+Screen.width);
        print("ChoosePanelForDevice, Height : "+Screen.height);
        print("ChoosePanelForDevice, AspectRatio : "+ratio);
        
        if(forceIpad) {
            foreach(Transform child in Panel_IPad.transform) {
            	child.GetComponent<UIPanel>().enabled = true;
            }
            
            return Panel_IPad;
        }
        
        // Bands are tested in ascending order, so each branch covers the range from the previous
        // bound to its own. For example, 1024x768 gives about 1.333 and lands here, while 960x640
        // gives 1.5 and falls to the next band.
        if (ratio <= 1.34) 				//1024x768 = 1.34
        {
            foreach(Transform child in Panel_IPad.transform) {
                child.GetComponent<UIPanel>().enabled = true;
            }
            
            return Panel_IPad;
        }
        else if(ratio <= 1.59)				//960x640 = 1.5
        {
            //it's an iphone
            foreach(Transform child in Panel_IPhone.transform) {
                child.GetComponent<UIPanel>().enabled = true;
            }
            
            // y and z are copied back from the current local position, so only the horizontal
            // offset changes.
            SetBall.transform.localPosition = new Vector3(-53f, SetBall.transform.localPosition.y, SetBall.transform.localPosition.z);
            
            return Panel_IPhone;
        }
        else if(ratio <= 1.64)				//1136x768 = 1.48(?), 1024x625 = 1.638 - small tablets
        {
            foreach(Transform child in Panel_TabletSmall.transform) {
                child.GetComponent<UIPanel>().enabled = true;
            }
            
            SetBall.transform.localPosition = new Vector3(-120f, SetBall.transform.localPosition.y, SetBall.transform.localPosition.z);
            
            return Panel_TabletSmall;
        }
		else if(ratio <= 1.695)
		{
			foreach(Transform child in Panel_Other.transform) {
				child.GetComponent<UIPanel>().enabled = true;
			}
			SetBall.transform.localPosition = new Vector3(-125f, SetBall.transform.localPosition.y, SetBall.transform.localPosition.z);
			return Panel_Other;
		}
		else if(ratio <= 1.758)				//1280x728 = 1.758	- tablets
		{
			foreach(Transform child in Panel_Tablet.transform) {
				child.GetComponent<UIPanel>().enabled = true;
			}
			SetBall.transform.localPosition = new Vector3(-150f, SetBall.transform.localPosition.y, SetBall.transform.localPosition.z);
			return Panel_Tablet;
		}
        
        // Any ratio above 1.758 ends here; for example, 1136x640 gives 1.775.
        foreach(Transform child in Panel_IPhone5.transform) {
            child.GetComponent<UIPanel>().enabled = true;
        }
        
        SetBall.transform.localPosition = new Vector3(-180f, SetBall.transform.localPosition.y, SetBall.transform.localPosition.z);
        
        return Panel_IPhone5;
    }
    
    public PopUp getPopup()
    {
        // These thresholds mirror getCurrentPanel. Both methods must be edited together, or the
        // popup and the panel will come from different bands.
        float ratio = (float)Screen.width / (float)Screen.height;
        
        if(forceIpad) {
            return Popup_Ipad.GetComponent<PopUp>();
        }
        
        if (ratio <= 1.34) 				//1024x768 = 1.34
        {
            return Popup_Ipad.GetComponent<PopUp>();
        }
        else if(ratio <= 1.59)				//960x640 = 1.5
        {
            return Popup_IPhone.GetComponent<PopUp>();
        }
		else if(ratio <= 1.64)				//1136x768 = 1.48(?), 1024x625 = 1.638 - small tablets
		{
			return Popup_TabletSmall.GetComponent<PopUp>();
		}
		else if(ratio <= 1.695)
		{
			return Popup_Other.GetComponent<PopUp>();
		}
		else if(ratio <= 1.758)				//1280x728 = 1.758	- tablets
		{
			return Popup_Tablet.GetComponent<PopUp>();
		}
		
		
        return Popup_IPhone5.GetComponent<PopUp>();
	}
    
    private bool isTablet()
    {
        return false;
    }
    

}
