using UnityEngine;

/// <summary>
/// Start and Update are empty, so this component only holds APP_ID.
/// </summary>
public class RaterScript : MonoBehaviour {
	
	static string APP_ID = "com.gartaro.horror";
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	
}
