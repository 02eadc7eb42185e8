using UnityEngine;

// Biala z bliska: kamera staje tuz za biala (na linii strzalu), nie rusza sie i patrzy na trafiona bile
public class WhiteBall_Static_Target : AfterShotCameraMove
{
	private static float DISTANCE = 2.0f;
	private static float HEIGHT = 0.75f;

	public override AfterCameraData processCameraMove(Camera thisCamera, TweenPosition tweenPosition, LookAtTargetAdvanced lookAtTarget, GameObject whiteBall, GameObject lastHitBall, GameObject afterShotBallTarget)
	{
		Vector3 white = whiteBall.transform.position;
		Vector3 direction = lastHitBall != null ? lastHitBall.transform.position - white : white - thisCamera.transform.position;
		if(direction.magnitude < 0.001f)
		{
			direction = thisCamera.transform.forward;
		}
		direction.Normalize();

		moveCamera(thisCamera, tweenPosition, white - direction * DISTANCE + Vector3.up * HEIGHT, false);
		lookAtBall(lookAtTarget, lastHitBall, whiteBall);
		return result(thisCamera, tweenPosition, lookAtTarget, true);
	}
}
