/*
 * The same five-second flight over the table center as Center_Dynamic_Target, but null is passed
 * as the hit ball, so the camera always follows the white ball.
 */
using UnityEngine;

// Kamera przelatuje nad srodek stolu i sledzi biala
public class Center_Dynamic_White : AfterShotCameraMove
{
	public override AfterCameraData processCameraMove(Camera thisCamera, TweenPosition tweenPosition, LookAtTargetAdvanced lookAtTarget, GameObject whiteBall, GameObject lastHitBall, GameObject afterShotBallTarget)
	{
		moveCamera(thisCamera, tweenPosition, tableCenter(), true);
		lookAtBall(lookAtTarget, null, whiteBall);
		return result(thisCamera, tweenPosition, lookAtTarget, true);
	}
}
