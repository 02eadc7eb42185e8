using UnityEngine;

public class TutorialInfoPanel : MonoBehaviour 
{
	public GameObject Label;

	private static string labelStart = "Step : ";
	private static string labelEnd = " / 9";
	
	private UILabel label;

	private int currentLevel;
	
	void Start () 
	{
		label = Label.GetComponent<UILabel>();
		currentLevel = 1;
	}
	
	public void setCurrentStep(int currentStep)
	{
		currentLevel = currentStep;
		label.text = labelStart + currentLevel + labelEnd;
	}
}
