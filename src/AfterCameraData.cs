/*
 * Immutable result of a camera move: the camera, its tween, the look-at component and two flags.
 * AfterShotCameraMove.result builds it and takes fishEye from the camera's AfterShotCamera
 * component, so it is false when that component is absent.
 */
using UnityEngine;

// Wynik AfterShotCameraMove.processCameraMove: czym i jak AfterShotCamera ma patrzec po strzale
public class AfterCameraData
{
	private Camera thisCamera;
	private TweenPosition tweenPosition;
	private LookAtTargetAdvanced lookAtTarget;
	private bool fishEye;
	/// <summary>
	/// Pocket_Dynamic_Zero passes false here; the center and white-ball moves pass true.
	/// </summary>
	private bool pocketCameraEnabled;

	public AfterCameraData(Camera thisCamera, TweenPosition tweenPosition, LookAtTargetAdvanced lookAtTarget, bool fishEye, bool pocketCameraEnabled)
	{
		this.thisCamera = thisCamera;
		this.tweenPosition = tweenPosition;
		this.lookAtTarget = lookAtTarget;
		this.fishEye = fishEye;
		this.pocketCameraEnabled = pocketCameraEnabled;
	}

	public Camera ThisCamera
	{
		get { return thisCamera; }
	}

	public TweenPosition TweenPosition
	{
		get { return tweenPosition; }
	}

	public LookAtTargetAdvanced LookAtTarget
	{
		get { return lookAtTarget; }
	}

	public bool FishEye
	{
		get { return fishEye; }
	}

	public bool PocketCameraEnabled
	{
		get { return pocketCameraEnabled; }
	}
}
