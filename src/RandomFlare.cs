/*
 * Gives the flare to one randomly chosen child, but only if that child is named Point light.
 */
using UnityEngine;

public class RandomFlare : MonoBehaviour {
	public Flare flare;
	// Use this for initialization
	void Start () {
		int i = Random.Range(0, transform.childCount);
		Transform t = transform.GetChild(i);

		if(t.name == "Point light")
		{
			t.GetComponent<Light>().flare = flare;
		}
	}
}
