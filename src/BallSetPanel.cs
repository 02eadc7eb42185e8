/*
 * Slides three axis sliders, their optional coloured thumbs and the SET BALL button on and off
 * screen through their GUIAnimation components. Awake looks these up once, so showGUI, getSlider
 * and the thumb setters need it to have run first. On show, each thumb is first moved to its
 * slider's current value.
 */
using UnityEngine;
using System.Collections.Generic;

// Panel ustawiania bialej bili: trzy suwaki (x - zielony, y - czerwony, z - niebieski) z kolorowymi
// znacznikami (SliderThumb) oraz przycisk SET BALL.
public class BallSetPanel : MonoBehaviour
{
	public GameObject SliderX, SliderY, SliderZ, GreenThumb, RedThumb, BlueThumb, SetBall;

	/// <summary>
	/// Holds the three slider animations first, then one entry per thumb that exists, so
	/// PARTSHOW_Sliders moves thumbs together with the sliders.
	/// </summary>
	private List<GUIAnimation> sliders;
	private GUIAnimation setBall;
	private UISlider sliderX, sliderY, sliderZ;
	private SliderThumb greenThumb, redThumb, blueThumb;

	void Awake()
	{
		sliderX = SliderX.GetComponent<UISlider>();
		sliderY = SliderY.GetComponent<UISlider>();
		sliderZ = SliderZ.GetComponent<UISlider>();

		sliders = new List<GUIAnimation>();
		sliders.Add(SliderX.GetComponent<GUIAnimation>());
		sliders.Add(SliderY.GetComponent<GUIAnimation>());
		sliders.Add(SliderZ.GetComponent<GUIAnimation>());
		greenThumb = addThumb(GreenThumb);
		redThumb = addThumb(RedThumb);
		blueThumb = addThumb(BlueThumb);

		setBall = SetBall.GetComponent<GUIAnimation>();
	}

	// Znaczniki sa opcjonalne; kazdy ma SliderThumb i GUIAnimation.
	private SliderThumb addThumb(GameObject thumbObject)
	{
		// A missing thumb adds nothing to sliders and leaves its field null, which moveThumb then
		// skips.
		if (thumbObject == null)
		{
			return null;
		}
		sliders.Add(thumbObject.GetComponent<GUIAnimation>());
		return thumbObject.GetComponent<SliderThumb>();
	}

	public void showGUI(bool show)
	{
		if (show)
		{
			setGreenThumb();
			setRedThumb();
			setBlueThumb();
		}
		PARTSHOW_Sliders(show);
		PARTSHOW_SetBall(show);
	}

	public UISlider getSlider(string axis)
	{
		switch (axis)
		{
			case "x":
				return sliderX;
			case "y":
				return sliderY;
			case "z":
				return sliderZ;
			default:
				// Any axis other than "x", "y" or "z" yields null.
				return null;
		}
	}

	public void setGreenThumb()
	{
		moveThumb(greenThumb, sliderX);
	}

	public void setRedThumb()
	{
		moveThumb(redThumb, sliderY);
	}

	public void setBlueThumb()
	{
		moveThumb(blueThumb, sliderZ);
	}

	private void moveThumb(SliderThumb thumb, UISlider slider)
	{
		if (thumb != null)
		{
			thumb.setValue(slider.sliderValue);
		}
	}

	public void PARTSHOW_Sliders(bool show)
	{
		for (int i = 0; i < sliders.Count; ++i)
		{
			partShow(sliders[i], show);
		}
	}

	public void PARTSHOW_SetBall(bool show)
	{
		partShow(setBall, show);
	}

	private void partShow(GUIAnimation animation, bool show)
	{
		// Calling only on a change keeps repeated calls from restarting the slide, since showGUI
		// resets its timer.
		if (animation != null && animation.Show != show)
		{
			animation.showGUI(show);
		}
	}
}
