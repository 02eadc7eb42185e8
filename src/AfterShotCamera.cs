/*
 * Drives the camera that follows the balls after a shot, and can cut to a separate pocket camera.
 * runCamera runs first. It targets the white ball, finds the first ball the white ball struck and
 * picks the nearest non-Edge pocket for the move strategy. It then starts a one-second tween whose
 * finish calls performShot on TurnController. showCameraMove hands the camera, tween and look-at
 * component to the AfterShotCameraMove strategy, adopts what it returns and unlocks rotate, zoom
 * and speed-round input. While the game flow is M_MOVING, Update moves the follow point and
 * raycasts moving balls toward pockets to time pocket-camera cuts.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AfterShotCamera : BaseCamera
{
	public Camera pocketCamera;
	private TweenPosition tweenPosition;
	private LookAtTargetAdvanced lookAtTarget;
	private AfterShotCameraMove cameraMove;
	private GameObject whiteBall;
	private GameObject lastHitBall;
	private List<Pocket> pockets;
	private List<BallScript> balls;
	private GameObject afterShotBallTarget;
	private shooting shootingScript;
	private bool fishEye;
	private LookAtTargetAdvanced pocketCameraTarget;
	private PhysicsHelper physics;
	/// <summary>
	/// Seconds until the tracked ball reaches a pocket, taken from the latest pocket hit. Update
	/// counts it down to -0.5.
	/// </summary>
	private float timeToImpact;
	private float lastTimeToImpact;
	private bool pocketCameraEnabled;
	/// <summary>
	/// Set by showCameraMove. rotateObject, processZoom and speedRound do nothing until it is true.
	/// </summary>
	private bool secondMove;
	/// <summary>
	/// Set once the player rotates, zooms or asks for a speed round. It stops the fish-eye widening
	/// in Update.
	/// </summary>
	private bool freeCamera;
	private bool forceSpeedRound;
	/// <summary>
	/// Field-of-view limits in degrees: fish-eye widens to 100, normal zoom is capped at 60, and
	/// zooming in stops at 20.
	/// </summary>
	private static float FOV_MAX_FISHEYE = 100f;
	private static float FOV_MAX = 60f;
	private static float FOV_MIN = 20;
	private GameObject rotatingCamera;
	private Quaternion rotation;

	void Awake()
	{
		base.Awake();		
		tweenPosition = GetComponent<TweenPosition>();
		lookAtTarget = GetComponent<LookAtTargetAdvanced>();
		thisCamera = gameObject.GetComponent<Camera>();
		rotatingCamera = GameObject.Find("RotatingCamera");
		// Default move strategy, which the CameraMove property can replace before runCamera.
		cameraMove = new Pocket_Dynamic_Zero();

		whiteBall = GameObject.Find("WhiteBall");
		shootingScript = whiteBall.GetComponent<shooting>();
		GameObject gameCotroller = GameObject.Find("GameController");
		pockets = gameCotroller.GetComponent<GameController>().Pockets;
		balls = gameCotroller.GetComponent<GameController>().balls;
		afterShotBallTarget = GameObject.Find("afterShotBallTarget");
		pocketCameraTarget = pocketCamera.GetComponent<LookAtTargetAdvanced>();

		physics = new PhysicsHelper();
		fishEye = false;

		pocketCameraEnabled = true;
		_transform	= base.transform;
		secondMove = false;
		freeCamera = false;
		forceSpeedRound = false;
	}

	public override void Update() {
	    if(GameState.Instance.getCurrentGameFlowMode() == Enums.GameflowMode.M_MOVING) {
			if(lookAtTarget.target != null) {
		    	// Copies the followed ball's position onto the shared target object. If that ball
		    	// sits at the Enums sentinel position, the camera follows the white ball instead,
		    	// or nothing if the white ball is there too.
		    	afterShotBallTarget.transform.position = lookAtTarget.target.position;

				if(afterShotBallTarget.transform.position == Enums.GET_THE_FUCK_OUT) {
				    if(whiteBall.transform.position == Enums.GET_THE_FUCK_OUT) {
						lookAtTarget.target = null;
				    }
				    else {
				    	lookAtTarget.target = whiteBall.transform;
				    }
				}
			}

			if(pocketCameraEnabled) {
				ballCast();
				// Counts down once per frame. Only after it falls to -0.5 is an enabled pocket
				// camera switched off.
				if(timeToImpact > -0.5f) {
					timeToImpact -= Time.deltaTime;
				}
				else if(pocketCamera.enabled) {
					switchCameras();
				}
			}
	    }

	    // Fish-eye widens the view by one degree per frame up to 100, unless the player has taken
	    // control.
	    if(fishEye && thisCamera.fieldOfView < FOV_MAX_FISHEYE && !freeCamera) {
			thisCamera.fieldOfView++;
	    }
	}

	/// <summary>
	/// Unlike the base version, turning this camera off also disables the pocket camera.
	/// </summary>
	public override void makeMain(bool isMain) {
		if(isMain) {
			thisCamera.enabled = true;
			isActive = true;
			main = true;
		}
		else {
			thisCamera.enabled = false;
			isActive = false;
			main = false;
			pocketCamera.enabled = false;
		}
	}

	public void runCamera() {
	    lookAtTarget.ForceUpdate();
	    lookAtTarget.target = whiteBall.transform;
	    lastHitBall = null;

	    // The first collision target is matched by GameObject name. lastHitBall stays null if
	    // nothing matches, and then ballCast checks only the white ball.
	    string name = shootingScript.getFirstCollisionTargetName();
	    int size = balls.Count;
	    for(int i = 0; i < size; i++) {
			if(balls[i].name == name) {
				lastHitBall = balls[i].gameObject;
				break;
			}
	    }

	    size = pockets.Count;
	    // Both start at the Enums sentinel position, so a pocket is taken only if its camera
	    // position is nearer the white ball than that vector's magnitude. Edge pockets are
	    // skipped, and each nearer pocket overwrites the strategy's target.
	    Vector3 closestPocket = Enums.GET_THE_FUCK_OUT;
	    Vector3 distOfPocket = Enums.GET_THE_FUCK_OUT;
	    for(int i = 0; i < size; i++) {
			if(pockets[i].Type != Enums.PocketType.Edge) {
		    	if((pockets[i].CameraPosition - whiteBall.transform.position).magnitude < distOfPocket.magnitude) {
					distOfPocket = pockets[i].CameraPosition - whiteBall.transform.position;
					closestPocket = pockets[i].TargetPosition;

					cameraMove.setPocketPosition(closestPocket);
		    	}
			}
	    }

	    forceSpeedRound = false;
	    freeCamera = false;
	    secondMove = false;
	    thisCamera.fieldOfView = FOV_MAX;
	    tweenPosition.Reset();
	    tweenPosition.duration = 1f;
	    // From and to are the same point, so the tween moves nothing and acts as a one-second
	    // delay before performShot.
	    tweenPosition.from = rotatingCamera.transform.position;
	    tweenPosition.to = rotatingCamera.transform.position;
	    tweenPosition.method = UITweener.Method.EaseInOut;
	    tweenPosition.eventReceiver = GameObject.Find("TurnController");
	    tweenPosition.callWhenFinished = "performShot";
	    tweenPosition.Play(true);
	}

	public void showCameraMove() {
	    // The strategy may return different camera, tween and look-at objects, so the fields are
	    // replaced and later frames use the returned ones.
	    AfterCameraData afterCameraData = cameraMove.processCameraMove(thisCamera, tweenPosition, lookAtTarget, whiteBall, lastHitBall, afterShotBallTarget);
	    secondMove = true;
	    thisCamera = afterCameraData.ThisCamera;
	    tweenPosition = afterCameraData.TweenPosition;
	    lookAtTarget = afterCameraData.LookAtTarget;
	    fishEye = afterCameraData.FishEye;
	    pocketCameraEnabled = afterCameraData.PocketCameraEnabled;
	}

	private void switchCameras() {
		// Toggles rather than sets, so every caller checks the current state first.
		pocketCamera.enabled = !pocketCamera.enabled;
	}

	/// <summary>
	/// Clears the receiver and callback so a reused tween does not call performShot again.
	/// </summary>
	private void tweenBetweenCameras(Vector3 fromPosition, Vector3 toPosition, TweenPosition tween) {
	    tween.Reset();
	    tween.duration = 5f;
	    tween.from = fromPosition;
	    tween.to = toPosition;
	    tween.method = UITweener.Method.Linear;
	    tween.eventReceiver = null;
	    tween.callWhenFinished = null;
	    tween.Play(true);
	}

	private void ballCast() {
		int size = balls.Count;
		Vector3 velocity = Vector3.zero;
		// The white ball is always checked. Other balls are cast only once a first-hit ball is
		// known. Look-ahead distance comes from PhysicsHelper, given the speed and the constants 2
		// and 1.
		float distance = physics.getDistanceFromVelocity(whiteBall.rigidbody.velocity.magnitude, 2f, 1f);
		checkBallCast(whiteBall.GetComponent<WhiteBallScript>(), distance);
		if(lastHitBall == null) {
			return;
		}
		// Toggles the pocket camera when the first-hit ball is pocketed while this camera is
		// disabled.
		if(lastHitBall.GetComponent<BallScript>().Pocketed && !thisCamera.enabled) {
			switchCameras();
		}
		for(int index = 0; index < size; index++) {
	    	if(balls[index].rigidbody.velocity.magnitude > 0) {
				velocity = balls[index].rigidbody.velocity;
				distance = physics.getDistanceFromVelocity(velocity.magnitude, 2f, 1f);
				checkBallCast(balls[index], distance);
	    	}
		}
	}

	private void checkBallCast(BallScript ball, float distance) {
		RaycastHit hit;
		
		Vector3 velocity = ball.gameObject.rigidbody.velocity;
		// Casts along the ball's velocity up to the look-ahead distance. Only a collider tagged
		// pocket counts.
		if(Physics.Raycast(ball.gameObject.transform.position, velocity, out hit, distance) && hit.collider != null && hit.collider.gameObject != null && hit.collider.gameObject.tag == "pocket") {
	    	distance = (hit.point - ball.gameObject.transform.position).magnitude;

	    	lastTimeToImpact = timeToImpact;
	    	// The distance is narrowed to the hit point and time to impact is solved with -2 as
	    	// deceleration. The previous value is kept for the check below.
	    	physics.getTimeToImpact(velocity.magnitude, -2f, distance, out timeToImpact);
	    	// Only impacts more than half a second away cause a cut. For a ball other than the
	    	// first-hit one, the pocket camera moves only if the previous countdown was below 0.1.
	    	if(timeToImpact > 0.5f) {
				if(lastHitBall != ball.gameObject){
		    		if(lastTimeToImpact < 0.1) {
						pocketCamera.transform.position = hit.collider.gameObject.GetComponent<Pocket>().CameraPosition;
						pocketCameraTarget.target = hit.collider.gameObject.transform;
						if(!pocketCamera.enabled) {
			    			switchCameras();
						}
		    		}
				}
				else {
		    		// For the first-hit ball, being pocketed zeroes the timer and returns to this
		    		// camera. Otherwise the pocket camera is placed at that pocket's camera
		    		// position and aimed at the pocket.
		    		if(ball.pocketed) {
						timeToImpact = 0;
						if(!thisCamera.enabled) {
			    			switchCameras();
						}
		    		}
		    		else {
						pocketCamera.transform.position = hit.collider.gameObject.GetComponent<Pocket>().CameraPosition;
						pocketCameraTarget.target = hit.collider.gameObject.transform;
						if(!pocketCamera.enabled) {
			    			switchCameras();
						}
		    		}
		    	}
			}
	    } 
	}

	public void rotateObject(float deltaX, float deltaY, float xSpeed, float ySpeed, float invert) {
		if(!secondMove) {
			return;
		}
	    // The look-at target is cleared so the camera is no longer tied to a ball, and the
	    // rotation is applied in world space.
	    freeCamera = true;
	    if(lookAtTarget.target != null) {
	    	lookAtTarget.target = null;
	    }
	    _transform.Rotate(-1 * deltaY * ySpeed * invert, deltaX * xSpeed * invert, 0, Space.World);
	}

	public void processZoom(float zoom) {
	    if(!secondMove) {
			return;
	    }
	    freeCamera = true;
		// Values below 1 narrow the view by four times the value, and others widen it by twice the
		// value. For example, 0.5 gives -2 degrees and 1.5 gives +3. The result is clamped to 20
		// and to 100 with fish-eye, or 60 without.
		if(zoom < 1) {
			thisCamera.fieldOfView -= zoom * 4;
		}
		else {
			thisCamera.fieldOfView += zoom * 2;
		}
		if(thisCamera.fieldOfView < FOV_MIN) {
			thisCamera.fieldOfView = FOV_MIN;
		}
		else if(fishEye) {
		    if(thisCamera.fieldOfView > FOV_MAX_FISHEYE) {
				thisCamera.fieldOfView = FOV_MAX_FISHEYE;
		    }
		}
		else if(!fishEye && thisCamera.fieldOfView > FOV_MAX) {
		    thisCamera.fieldOfView = FOV_MAX;
		}
	}

	public void speedRound() {
	    if(!secondMove) {
			return;
	    }
	    // Free camera is set even when the request is refused. Spin is cleared only when
	    // canSpeedRound allows it.
	    freeCamera = true;
	    if(!canSpeedRound()) {
			return;
	    }
	    forceSpeedRound = true;
	    for(int index = 0; index < balls.Count; index++) {
			balls[index].rigidbody.angularVelocity = Vector3.zero;
	    }
	    whiteBall.rigidbody.angularVelocity = Vector3.zero;
	}

	public bool canSpeedRound() {
		bool notMoving = true;
		// True only when the white ball and every listed ball have a velocity magnitude of exactly
		// zero. Angular velocity is not checked.
		for(int index = 0; index < balls.Count; index++) {
			if(balls[index].rigidbody.velocity.magnitude != 0) {
				notMoving = false;
			}
		}
		if(whiteBall.rigidbody.velocity.magnitude == 0 && notMoving) {
			return true;
		}
		return false;
	}

	//Getters and Setters
	public bool ForceSpeedRound {
		get { return forceSpeedRound; }
		set { forceSpeedRound = value; }
	}

	public AfterShotCameraMove CameraMove {
		get { return cameraMove; }
		set { cameraMove = value; }
	}
	public bool FishEye {
		get { return fishEye; }
		set { fishEye = value; }
	}
}
