/*
 * A slow five-second linear flight to a point over the table center that follows the last hit
 * ball, or the white ball when none was hit, with the pocket camera enabled.
 */
using UnityEngine;

// Kamera przelatuje nad srodek stolu i sledzi trafiona bile
public class Center_Dynamic_Target : AfterShotCameraMove
{
	public override AfterCameraData processCameraMove(Camera thisCamera, TweenPosition tweenPosition, LookAtTargetAdvanced lookAtTarget, GameObject whiteBall, GameObject lastHitBall, GameObject afterShotBallTarget)
	{
		moveCamera(thisCamera, tweenPosition, tableCenter(), true);
		lookAtBall(lookAtTarget, lastHitBall, whiteBall);
		return result(thisCamera, tweenPosition, lookAtTarget, true);
	}
}
