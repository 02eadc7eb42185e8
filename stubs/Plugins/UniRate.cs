// Stands in for the UniRate plug-in (the "rate this app" prompt and store page). The rating service is not
// rebuilt: it only prints that the user was asked to rate.
using UnityEngine;

public class UniRate : MonoBehaviour
{
	/// <summary>The user chose to rate the app (public, as in the game's modified copy): printed only.</summary>
	public void UniRateUserWantToRate ()
	{
		print("UniRate: the user was asked to rate the app (rating service is not rebuilt)");
	}
}
