/*
 * Works with the child lights named "Point light", storing their average intensity and setting
 * each light to that average plus an offset taken from a brightness value.
 */
using UnityEngine;
using System.Collections.Generic;

public class WoodenBars : MonoBehaviour 
{
	private List<Light> lights;
	private float defaultBrightness;
	private float currentBrightness;
	
	private void Awake()
	{
		lights=new List<Light>();
		foreach(Transform child in gameObject.transform)
		{
			if(child.name=="Point light")
			{
				lights.Add(child.GetComponent<Light>());
			}
		}
		defaultBrightness=0.0f;
		int lcount=lights.Count;
		for(int a=0; a<lcount; a++)
		{
			defaultBrightness+=lights[a].intensity;
		}
		defaultBrightness=defaultBrightness/lcount;
		currentBrightness=defaultBrightness;
	}
	
	public void setBrightness(float brightness)
	{
		currentBrightness=brightness;
		// Brightness b becomes (b-0.5)*1.5, split across the lights. Example: b 0.5 keeps the
		// default, while b 1 with three lights adds 0.25 to each.
		brightness=(brightness-0.5f)*1.5f;
		int c=lights.Count;
		for(int a=0; a<c; a++)
		{
			lights[a].intensity=defaultBrightness+(brightness/c);
		}
	}
	
	public float CurrentBrightness{
		get{return currentBrightness;}
		set{currentBrightness=value;}
	}
}
