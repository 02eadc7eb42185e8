/*
 * Shows the tutorial progress as "Step : n / 9" in a UILabel.
 */
using UnityEngine;

public class TutorialInfoPanel : MonoBehaviour 
{
	public GameObject Label;

	private static string labelStart = "Step : ";
	private static string labelEnd = " / 9";
	
	private UILabel label;

	private int currentStep;
	
	void Start () 
	{
		label = Label.GetComponent<UILabel>();
		currentStep = 1;
	}
	
	/// <summary>
	/// Needs Start to have fetched the label; step 3 shows "Step : 3 / 9".
	/// </summary>
	public void setCurrentStep(int step)
	{
		currentStep = step;
		label.text = labelStart + currentStep + labelEnd;
	}
}
