/*
 * Beam made of two planes and a cylinder sharing one tint color. While showRay is true, Update
 * shows them and blink pulses the alpha up and back down once, then clears showRay itself.
 */
using UnityEngine;

public class PocketRay : MonoBehaviour
{
	public GameObject plane1;
	public GameObject plane2;
	public GameObject cylinder;
	
	private Material mat1;
	private Material mat2;
	private Material mat3;
	
	private Color currentColor;
	private Color blinkColor;
	
	private bool upBlink;
	
	/// <summary>
	/// Static, so every ray pulses at the same per-frame step.
	/// </summary>
	private static float blinkFactor = 0.1f;
	private static float startBlink = 0;
	private static float endBlink = 1;
	
	public bool showRay;
	
	// Use this for initialization
	void Start ()
	{
		mat1 = plane1.renderer.material;
		mat2 = plane2.renderer.material;
		mat3 = cylinder.renderer.material;
		
		upBlink = true;
		currentColor = Color.green;
		blinkColor = currentColor;
		
		showRay = false;
	}
	
	// Update is called once per frame
	void Update ()
	{	
		if (showRay)
		{
			plane1.renderer.enabled = true;
			plane2.renderer.enabled = true;
			cylinder.renderer.enabled = true;
			
			blink();
		}
		else
		{
			plane1.renderer.enabled = false;
			plane2.renderer.enabled = false;
			cylinder.renderer.enabled = false;
			// Resets the pulse so the next turnOn(true) starts from transparent.
			blinkColor.a = 0;
			upBlink = true;
		}
	}
	
	public void setColor(Color color)
	{
		// An unchanged color keeps the current alpha, so repeated calls mid-pulse do not restart
		// the fade.
		if (currentColor == color)
			return;
		
		currentColor = color;
		blinkColor = color;
		blinkColor.a = 0;
	   	mat1.SetColor("_TintColor", color);
		mat2.SetColor("_TintColor", color);
		mat3.SetColor("_TintColor", color);
	}
	
	private void blink()
	{
		// Alpha rises 0.1 per frame from 0 until it passes 1, about 11 frames, then falls until it
		// drops below 0, which ends the pulse; its speed depends on frame rate.
		if (upBlink)
			blinkColor.a += blinkFactor;
		else
			blinkColor.a -= blinkFactor;
		
		if (blinkColor.a < startBlink)
			showRay = false;
		else if (blinkColor.a >endBlink)
			upBlink = false;
		   	
		mat1.SetColor("_TintColor", blinkColor);
		mat2.SetColor("_TintColor", blinkColor);
		mat3.SetColor("_TintColor", blinkColor);
	}
	
	public void turnOn(bool on)
	{
		showRay = on;
	}
}
