// Stands in for the game's Game Center plug-in wrapper (Apple sign-in, leaderboards). Game Center is not
// rebuilt: it only prints that it was asked to open.
using UnityEngine;

public class GameCenter : MonoBehaviour
{
	/// <summary>Open the Game Center UI: printed only.</summary>
	public void showGameCenter ()
	{
		print("GameCenter: asked to open Game Center (sign-in is not rebuilt)");
	}
}
