using UnityEngine;

// Kamera przelatuje do luzy najblizszej bialej i patrzy na srodek stolu (bez przelaczania na kamere luzy)
public class Pocket_Dynamic_Zero : AfterShotCameraMove
{
	private static float POCKET_OFFSET = 1.0f;

	public override AfterCameraData processCameraMove(Camera thisCamera, TweenPosition tweenPosition, LookAtTargetAdvanced lookAtTarget, GameObject whiteBall, GameObject lastHitBall, GameObject afterShotBallTarget)
	{
		Vector3 destination = thisCamera.transform.position;
		if(pocketPositionSet)
		{
			// troche od luzy w strone srodka, zeby kamera byla w stole
			destination = pocketPosition - pocketPosition.normalized * POCKET_OFFSET;
		}

		moveCamera(thisCamera, tweenPosition, destination, true);
		lookAtPoint(lookAtTarget, afterShotBallTarget, Vector3.zero);
		return result(thisCamera, tweenPosition, lookAtTarget, false);
	}
}
