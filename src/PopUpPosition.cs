using UnityEngine;

// Miejsce na ekranie, w ktorym pojawia sie PopUp.
public enum PopUpPosition
{
	top,
	center,
	bottom
}
