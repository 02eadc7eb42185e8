/*
 * Moves paired top and bottom box objects of a pocket by a numeric state. Awake gathers the
 * assigned boxes into two ordered lists. setPocketState turns difficulty, or the inherited close
 * flag, into a state. setState then closes one pair, fully closes the first pair, or leaves every
 * pair open.
 */
using System.Collections.Generic;
using UnityEngine;

public class middlePocketParent : pocketBaseClass {
	
	/// <summary>
	/// Filled in Awake with the non-null top boxes in the order TOP, large, medium, small, so a
	/// state number indexes this order.
	/// </summary>
	List<GameObject> boxesTOP;
	List<GameObject> boxesBOTTOM;

	public GameObject TOP;
	public GameObject TOP_large;
	public GameObject TOP_medium;
	public GameObject TOP_small;
	public GameObject BOTTOM;
	public GameObject BOTTOM_large;
	public GameObject BOTTOM_medium;
	public GameObject BOTTOM_small;

	Vector3 topOpen = new Vector3 (-0.25f, 0.4f, 0);
	Vector3 bottomOpen = new Vector3 (0.2f, -0.02499998f, 0);

	Vector3 topClose = new Vector3 (-0.25f, 0.275f, 0);
	Vector3 bottomClose = new Vector3 (0.0f, -0.02499998f, 0);

	Vector3 topClosePocket = new Vector3 (-0.25f, 0, 0);
	Vector3 bottomClosePocket = new Vector3 (-0.3f, -0.02499998f, 0);
	
	public int currentState = 0;
	public bool UPDATE = false;
	private static int maxState = 4;
	/// <summary>
	/// Without close, easy gives -1 (every pair open), normal 0, hard 1 and insane 2; with close
	/// set, state 4 shuts the pocket.
	/// </summary>
	public override void setPocketState(Enums.Difficulty difficulty){
		if (close)
			setState (maxState);
		else {
			int state = -1;
			switch (difficulty) {
			case Enums.Difficulty.easy:
				state = -1;
				break;
			case Enums.Difficulty.normal:
				state = maxState-4;
				break;
			case Enums.Difficulty.hard:
				state = (maxState-4)+1;
				break;
			case Enums.Difficulty.insane:
				state = (maxState-4)+2;
				break;
			}
			
			setState (state);
		}
	}

	public void setState(int state){
		currentState = state;
		// -1 is stored as is, so no index matches it in movePockets and every pair goes to its
		// open position.
		if (currentState == -1) {
			movePockets ();
			return;
		} 
		else if(currentState < 0) currentState = 0;
		else if(currentState > maxState) currentState = maxState;

		// Example: setState(7) clamps to 4 and closes the pocket; setState(2) closes only the
		// third pair.
		if (currentState == maxState)
			closePocket ();
		else
			movePockets ();
	}

	private void closePocket(){
		
		int size = boxesTOP.Count;

		boxesTOP[0].transform.localPosition = topClosePocket;
		boxesBOTTOM[0].transform.localPosition = bottomClosePocket;

		// Only the first pair takes the fully closed positions; every later pair is opened.
		for (int i = 1; i < size; i++) {
			boxesTOP [i].transform.localPosition = topOpen;
			boxesBOTTOM [i].transform.localPosition = bottomOpen;
		}
	}

	private void movePockets(){
		
		int size = boxesTOP.Count;

		for (int i = 0; i < size; i++) {
			if (i == currentState){
				boxesTOP [i].transform.localPosition = topClose;
				boxesBOTTOM [i].transform.localPosition = bottomClose;
			}
			else{
				boxesTOP [i].transform.localPosition = topOpen;
				boxesBOTTOM [i].transform.localPosition = bottomOpen;
			}
		}
	}

	// Use this for initialization
	void Awake () {
		
		boxesTOP = new List<GameObject> ();
		boxesBOTTOM = new List<GameObject> ();

		if (TOP != null)
			boxesTOP.Add (TOP);
		if (TOP_large != null)
			boxesTOP.Add (TOP_large);
		if (TOP_medium != null)
			boxesTOP.Add (TOP_medium);
		if (TOP_small != null)
			boxesTOP.Add (TOP_small);

		if (BOTTOM != null)
			boxesBOTTOM.Add (BOTTOM);
		if (BOTTOM_large != null)
			boxesBOTTOM.Add (BOTTOM_large);
		if (BOTTOM_medium != null)
			boxesBOTTOM.Add (BOTTOM_medium);
		if (BOTTOM_small != null)
			boxesBOTTOM.Add (BOTTOM_small);
		
	}
	
	// Update is called once per frame
	void Update () {
		// Re-applies currentState every frame while UPDATE is true, so a value changed from
		// outside takes effect.
		if (UPDATE)
			setState (currentState);
	}
}
