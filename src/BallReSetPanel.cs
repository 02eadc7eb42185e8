using UnityEngine;

// Panel z przyciskiem ponownego ustawienia bialej bili (PlayGUI.reSetBall), widoczny gdy ResetEnabled.
public class BallReSetPanel : MonoBehaviour
{
	public GameObject ReSetBall;

	private GUIAnimation reSetBall;

	void Awake()
	{
		reSetBall = ReSetBall.GetComponent<GUIAnimation>();
	}

	public void showGUI(bool show)
	{
		if (reSetBall.Show != show)
		{
			reSetBall.showGUI(show);
		}
	}
}
