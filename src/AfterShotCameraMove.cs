using UnityEngine;

// Strategia kamery po strzale. Nazwa podklasy: <gdzie stoi kamera>_<Static|Dynamic>_<na co patrzy>
// (Target - trafiona bila, White - biala, Zero - srodek stolu).
// Dynamic: kamera powoli przelatuje na swoje miejsce, sledzac akcje; Static: szybko sie ustawia i stoi.
public abstract class AfterShotCameraMove
{
	private static float DYNAMIC_TIME = 5.0f;
	private static float STATIC_TIME = 0.5f;
	private static float WALL_MARGIN = 0.5f;

	protected Vector3 pocketPosition;
	protected bool pocketPositionSet;

	// Luza (nie narozna) najblizsza bialej - ustawiana przez AfterShotCamera.runCamera
	public void setPocketPosition(Vector3 position)
	{
		pocketPosition = position;
		pocketPositionSet = true;
	}

	public abstract AfterCameraData processCameraMove(Camera thisCamera, TweenPosition tweenPosition, LookAtTargetAdvanced lookAtTarget, GameObject whiteBall, GameObject lastHitBall, GameObject afterShotBallTarget);

	protected void moveCamera(Camera thisCamera, TweenPosition tween, Vector3 to, bool dynamic)
	{
		Vector3 from = thisCamera.transform.position;
		tween.Reset();
		tween.duration = dynamic ? DYNAMIC_TIME : STATIC_TIME;
		tween.from = from;
		tween.to = insideTable(to);
		tween.method = dynamic ? UITweener.Method.Linear : UITweener.Method.EaseInOut;
		// Ten tween wlasnie odpalil strzal (TurnController.performShot) - nie moze go odpalic drugi raz.
		// AfterShotCamera.runCamera ustawia callback od nowa przed kazdym strzalem.
		tween.eventReceiver = null;
		tween.callWhenFinished = null;
		tween.Play(true);
	}

	// Patrzy na trafiona bile, a gdy jej nie ma - na biala
	protected void lookAtBall(LookAtTargetAdvanced lookAtTarget, GameObject ball, GameObject whiteBall)
	{
		lookAtTarget.target = ball != null ? ball.transform : whiteBall.transform;
	}

	// Patrzy na staly punkt: afterShotBallTarget stoi tam (AfterShotCamera.Update przepisuje mu jego wlasna pozycje)
	protected void lookAtPoint(LookAtTargetAdvanced lookAtTarget, GameObject afterShotBallTarget, Vector3 point)
	{
		afterShotBallTarget.transform.position = point;
		lookAtTarget.target = afterShotBallTarget.transform;
	}

	// Punkt nad srodkiem stolu
	protected Vector3 tableCenter()
	{
		return new Vector3(0.0f, tableHalfSize().y * 0.5f, 0.0f);
	}

	// Dane wyniku; fisheye zostaje taki, jaki wybral gracz (TurnController zapisal go w AfterShotCamera.FishEye)
	protected AfterCameraData result(Camera thisCamera, TweenPosition tweenPosition, LookAtTargetAdvanced lookAtTarget, bool pocketCameraEnabled)
	{
		AfterShotCamera afterShotCamera = thisCamera.GetComponent<AfterShotCamera>();
		bool fishEye = afterShotCamera != null && afterShotCamera.FishEye;
		return new AfterCameraData(thisCamera, tweenPosition, lookAtTarget, fishEye, pocketCameraEnabled);
	}

	private Vector3 insideTable(Vector3 position)
	{
		Vector3 half = tableHalfSize();
		position.x = Mathf.Clamp(position.x, -half.x + WALL_MARGIN, half.x - WALL_MARGIN);
		position.y = Mathf.Clamp(position.y, -half.y + WALL_MARGIN, half.y - WALL_MARGIN);
		position.z = Mathf.Clamp(position.z, -half.z + WALL_MARGIN, half.z - WALL_MARGIN);
		return position;
	}

	// Stol: x,y w +-szerokosc/2, z w +-glebokosc/2
	private Vector3 tableHalfSize()
	{
		GameController controller = GameObject.Find("GameController").GetComponent<GameController>();
		return new Vector3(controller.TableWidth / 2.0f, controller.TableWidth / 2.0f, controller.TableHeight / 2.0f);
	}
}
