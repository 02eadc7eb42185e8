/*
 * Places the thumb on the line from its starting local position (value 0) to maxValuePosition
 * (value 1), first passing the old position to GUIAnimation.
 */
using UnityEngine;

public class SliderThumb : MonoBehaviour {
	public Vector3 maxValuePosition;
	
	private Vector3 startPosition;
	private GUIAnimation GUIanimation;
	
	private void Awake()
	{
		startPosition=transform.localPosition;
		GUIanimation=this.GetComponent<GUIAnimation>();
	}
	
	public void setValue(float value)
	{
		GUIanimation.setNewShowPosition(transform.localPosition);
		transform.localPosition=startPosition+(maxValuePosition-startPosition)*value;
	}
}
