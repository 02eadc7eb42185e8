/*
 * Drives a computer billiards player that aims, chooses power and places the cue ball, depending
 * on the game flow mode read in doAIStuff. The shot search (findBestShot,
 * findFaulPositionAndBestShot) pairs each ball it may target with each pocket, scores candidates
 * with simulateShot or simulateNearShot, and keeps the winner in the shared bestShot field.
 * setAndRetardate then adds random error to that shot's direction and power and hands them to the
 * camera and power slider. Sphere casts only pass through balls whose colliders are switched off,
 * so those colliders are collected in disabledBallColliders and must be restored with
 * reenableBallColliders. Start must run before doAIStuff, because it creates the lists and the
 * random source.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIController : MonoBehaviour {
	
	public GameController GC = null;
	public TurnController TC = null;
	public CameraController CC = null;
	public PlayGUI GUIContr = null;
	public RotatingCamera mainCamera;
	public shooting shootingScript;
	public UnityRandom urand;
	
	/// <summary>
	/// Balls the CPU may aim at, refilled by getBalls on each search.
	/// </summary>
	private List<BallScript> activeBalls = null;
	private List<BallScript> unpocketedBalls = null;
	private List<Pocket> activePockets = null;
	
	/// <summary>
	/// Highest-scoring shot of the latest search. A shotValue of -5 means no candidate was scored;
	/// setShot and setDirectionAfterSet branch on this value.
	/// </summary>
	private AIShot bestShot = null;
	/// <summary>
	/// Colliders switched off so that sphere casts ignore them. reenableBallColliders turns them
	/// back on and empties the list.
	/// </summary>
	private List<Collider> disabledBallColliders = null;
	
	/// <summary>
	/// Unpocketed balls whose centre lies closer than 2*radius+margin to the search start position,
	/// as filled by getNearBalls.
	/// </summary>
	private List<BallScript> nearBalls = null;
	
	private PhysicsHelper physic;
	
	/// <summary>
	/// Set in the two placement modes so the next aiming call runs setDirectionAfterSet, which
	/// works from the bestShot found during placement; it is cleared again there.
	/// </summary>
	private bool lastModeSetting;
	private Vector3 nextMoveRotation;
	private float nextMovePower;
	
	private LayerMask layerMask;
	
	void Awake () {
		lastModeSetting = false;
		nextMovePower = 0.0f;
		nextMoveRotation = Vector3.left;
		// 1<<11 followed by ~ gives a mask of every layer except layer 11, so casts that pass this
		// mask ignore objects on that layer.
		layerMask = 1 << 11;
		layerMask = ~layerMask;
	}
	
	// Use this for initialization
	void Start () {
		// All lists are created here rather than in the field initialisers, so calling any search
		// before Start would dereference null.
		activeBalls = new List<BallScript>();
		unpocketedBalls = new List<BallScript>();
		nearBalls = new List<BallScript>();
		activePockets = new List<Pocket>();
		disabledBallColliders = new List<Collider>();
		physic = new PhysicsHelper();
		
		getPockets();
		urand = new UnityRandom();
		// Starts with the -5 "nothing found" value that the shot tiers test against.
		bestShot = new AIShot(Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, 0.0f, 0.0f, 0.0f, 0.0f, -5.0f, 0.0f);
	}
	
	public void doAIStuff(AILevel levelAI, int lead){
		float threshold = levelAI.Threshold;
		float powerS = levelAI.PowerS;
		float jump = levelAI.Jump;
		float constant = levelAI.Constant;
		float lowPowerFactor = levelAI.LowPowerFactor;
		bool considerResult = levelAI.ConsiderResult;
		
		float maxPower = GUIContr.VSliderMaxValue;
		// radius and a are fixed here and passed unchanged into every search and physics helper
		// call; the other tuning values come from levelAI.
		float radius = 0.5f;
		float a = 2.0f;
		float minPowerFactor = 1.25f;
		float maxPowerFactor = 2.75f;
		float minWeakFactor = 0.7f;
		float maxWeakFactor = 0.9f;
		
		if(GameState.Instance.getCurrentGameFlowMode() == Enums.GameflowMode.M_AIMING){
			// Runs once after a placement frame; the checks below still follow in the same call.
			if(lastModeSetting == true){
				setDirectionAfterSet(levelAI, lead);	
				lastModeSetting = false;
			}
			// On the first move the power is drawn uniformly: 55–85% of the slider maximum for
			// eight-ball and 75–100% otherwise. The aim is at the closest ball, with noise added.
			if(GameState.Instance.IsFirstMove){
				if(GameState.Instance.GameRules == Enums.Rules.EightBall){
					setFirstShot(mainCamera.target.position, maxPower * 0.55f, maxPower * 0.85f);
				}
				else{
					setFirstShot(mainCamera.target.position, maxPower * 0.75f, maxPower);
				}
			}else{
				setShot(maxPower, radius, a, threshold, minPowerFactor, maxPowerFactor, minWeakFactor, maxWeakFactor, constant, jump, powerS, lowPowerFactor);
			}
		}else if(GameState.Instance.getCurrentGameFlowMode() == Enums.GameflowMode.M_SET_FIRST){
			lastModeSetting = true;
			Vector3 newPosition = randomizeFirstShotPosition();
			// The camera target's collider is off only while it is moved to the new position.
			mainCamera.target.collider.enabled = false;
			mainCamera.setTargetPosition(newPosition);
			mainCamera.target.collider.enabled = true;
			GUIContr.setBall();
			mainCamera.correctDirection(mainCamera.transform.forward);
		}else if(GameState.Instance.getCurrentGameFlowMode() == Enums.GameflowMode.M_SET_FAUL){
			lastModeSetting = true;
			// The collider stays off for the rest of this branch; setDirectionAfterSet switches it
			// back on during the next aiming call when it is not the first move.
			mainCamera.target.collider.enabled = false;
			// maxDistance is the level's powerS, for example 10 on normal, and caps how far behind
			// the ball the cue ball may be set. A zero result means no position was found, and the
			// random search then gets up to 10 tries.
			Vector3 newPosition = findFaulPositionAndBestShot(radius, 4 * threshold, 2.1f, powerS, a);
			if(newPosition != Vector3.zero){
				mainCamera.setTargetPosition(newPosition);
			}
			else{
				mainCamera.setTargetPosition(findRandomPositionWithAcceptableShot(radius, 20 * threshold, a, 10));
			}
			GUIContr.setBall();
			mainCamera.correctDirection(mainCamera.transform.forward);
		}
		// Runs after every branch, so no collider disabled by a search stays off past this call.
		reenableBallColliders();
	}
	
	public void setDirectionAfterSet(AILevel levelAI, int lead)
	{
		float threshold = levelAI.Threshold;
		float powerS = levelAI.PowerS;
		float jump = levelAI.Jump;
		float constant = levelAI.Constant;
		float lowPowerFactor = levelAI.LowPowerFactor;
		bool considerResult = levelAI.ConsiderResult;
		
		float maxPower = GUIContr.VSliderMaxValue;
		float minPowerFactor = 1.25f;
		float maxPowerFactor = 2.75f;
		float minWeakFactor = 0.7f;
		float maxWeakFactor = 0.9f;
		
		if(considerResult){
			// With a lead of 2 on normal, powerS becomes 10*0.9^2=8.1 and jump becomes
			// 0.09*1.05^2≈0.0992. A negative lead inverts these factors.
			threshold = threshold * Mathf.Pow(0.88f, (float)lead);
			powerS = powerS * Mathf.Pow(0.9f, (float)lead);
			jump = jump * Mathf.Pow(1.05f, (float)lead);
			
		}
	
		if(GameState.Instance.IsFirstMove){
			if(GameState.Instance.GameRules == Enums.Rules.EightBall){
				setFirstShot(mainCamera.target.position, maxPower * 0.55f, maxPower * 0.85f);
			}
			else{
				setFirstShot(mainCamera.target.position, maxPower * 0.75f, maxPower);
			}
		}else{
			mainCamera.target.collider.enabled = true;
			// The tiers are: positive value, normal aim error; exactly 0, double powerS and no
			// random miss power; between -5 and 0, triple powerS. At -5, meaning nothing was
			// scored, the power is random between 50% and 100% and the direction is random.
			if(bestShot.shotValue > -5.0f){
				if(bestShot.shotValue > 0.0f){
					// The fifth to eighth arguments map to missPowerFactor, lowPowerFactor=1.25,
					// highPowerFactor=2.75 and the miss range 0.7–0.9 used by stupifyPower.
					setAndRetardate(powerS, jump, constant, lowPowerFactor, minPowerFactor, maxPowerFactor, minWeakFactor, maxWeakFactor);
				}else if(bestShot.shotValue == 0.0f){
					setAndRetardate(powerS * 2.0f, jump, constant, 0.0f, minPowerFactor, maxPowerFactor, minWeakFactor, maxWeakFactor);
				}else{
					setAndRetardate(powerS * 3.0f, jump, constant, lowPowerFactor, minPowerFactor, maxPowerFactor, minWeakFactor, maxWeakFactor);
				}
			}else{
				bestShot.minPower = randomizeFirstShotPower(maxPower * 0.5f, maxPower);
				bestShot.whiteToTarget = getRandomDirection();
			}
		}
	
		lastModeSetting = false;
	}
	
	public void setShot(float maxPower, float radius, float a, float threshold,
		float minPowerFactor, float maxPowerFactor, float minWeakFactor, float maxWeakFactor,
		float constant, float jump, float powerS, float weakShotFactor){
		
		// Searches fresh from the current cue-ball position, then applies the same value tiers as
		// setDirectionAfterSet.
		findBestShot(mainCamera.target.position, radius, threshold, a, maxPower);
		if(bestShot.shotValue > -5.0f){
			if(bestShot.shotValue > 0.0f){
				setAndRetardate(powerS, jump, constant, weakShotFactor, minPowerFactor, maxPowerFactor, minWeakFactor, maxWeakFactor);
			}else if(bestShot.shotValue == 0.0f){
				setAndRetardate(powerS * 2.0f, jump, constant, 0.0f, minPowerFactor, maxPowerFactor, minWeakFactor, maxWeakFactor);
			}else{
				setAndRetardate(powerS * 3.0f, jump, constant, weakShotFactor, minPowerFactor, maxPowerFactor, minWeakFactor, maxWeakFactor);
			}
		}else{
			bestShot.minPower = randomizeFirstShotPower(maxPower * 0.5f, maxPower);
			bestShot.whiteToTarget = getRandomDirection();
		}
	}
	
	public Vector3 getRandomDirection()
	{
		float xRand = urand.Value();
		float yRand = urand.Value();
		float zRand = urand.Value();
		
		// Each component gets an independent random sign before normalisation. If every draw is 0,
		// Vector3.Normalize returns the zero vector.
		if(urand.Value() < 0.5f){
			xRand = -xRand;
		}
		
		if(urand.Value() < 0.5f){
			yRand = -yRand;
		}
		
		if(urand.Value() < 0.5f){
			zRand = -zRand;
		}
		Vector3 rand = new Vector3(xRand, yRand, zRand);
		return Vector3.Normalize(rand);	
	}
	
	public float stupifyPower(float shotPower, float missFactor, float lowFactor, float highFactor,
		float maxPower, float missMinFactor, float missMaxFactor)
	{
		// Example with maxPower 100, shotPower 40, lowFactor 1.25, highFactor 2.75: epsilon is
		// 6.25 and the bounds are 50 and 110, capped to 100. A draw of 0.5 gives 75.
		float epsilon = maxPower / 16.0f;
		// A miss draws power from missMinFactor to missMaxFactor times shotPower, so with 0.7–0.9
		// and shotPower 40 it gives 28–36, below what the shot needs. A missFactor of 0 skips this
		// branch without consuming a draw.
		if(missFactor > 0.0f && urand.Value() < missFactor){
			float retVal = (missMinFactor + (missMaxFactor - missMinFactor) * urand.Value()) * shotPower;
			return retVal;
		}
		
		float lowerBound = lowFactor * shotPower;
		float higherBound = highFactor * shotPower;
		
		if(higherBound > maxPower)
			higherBound = maxPower;
		
		// Keeps a non-miss power at least maxPower/16 above the computed minimum whenever
		// lowFactor alone would leave less margin.
		if(lowerBound < shotPower + epsilon){
			lowerBound = shotPower + epsilon;
		}
		
		float randVal = lowerBound + (higherBound - lowerBound) * urand.Value();
		return randVal;
	}
	
	public float randomizeFirstShotPower(float minPower, float maxPower)
	{
		// Linear interpolation; a draw of 0.25 between 50 and 100 gives 62.5.
		float power = minPower + (maxPower - minPower) * urand.Value();
		return power;
	}
	
	public void setAndRetardate(float powerS, float jump, float constant,
		float missPowerFactor, float lowPowerFactor, float highPowerFactor,
		float missMinFactor, float missMaxFactor){
		
		// With ActiveCPU the rotation is tweened by CC and the CPU mode is switched to TWEEN.
		// Otherwise the camera is turned at once and the aiming display is refreshed.
		if(GameState.Instance.ActiveCPU){
			Vector3 stupifiedRotation = stupifyDirection(bestShot.whiteToTarget, powerS, constant, jump);		
			float stupifiedPower = stupifyPower(bestShot.minPower, missPowerFactor, lowPowerFactor, highPowerFactor,
				GUIContr.VSliderMaxValue, missMinFactor, missMaxFactor);
			
			GUIContr.setPower(stupifiedPower);
			CC.tweenMainCameraRotation(stupifiedRotation);
			TC.ModeCPU = Enums.CPUMode.TWEEN;
		}else{
			Vector3 stupifiedRotation = stupifyDirection(bestShot.whiteToTarget, powerS, constant, jump);
			mainCamera.correctDirection(stupifiedRotation);
			float stupifiedPower = stupifyPower(bestShot.minPower, missPowerFactor, lowPowerFactor, highPowerFactor,
				GUIContr.VSliderMaxValue, missMinFactor, missMaxFactor);
			GUIContr.setPower(stupifiedPower);
			mainCamera.rotateObject(0.0f, 0.0f, 0.0f, 0.0f, 0.0f);
			shootingScript.updateAiming();
		}
	}
	
	public Vector3 stupifyDirection(Vector3 originalDirection, float power, float constant, float factor){
		originalDirection = Vector3.Normalize(originalDirection);
		Vector3 newVector = originalDirection;
		
		// Shifting by constant before scaling means a zero component is still perturbed. Example
		// with constant 0.05 and factor 0.09 and an exponential draw of 0.1: 0.6 becomes
		// 0.65*1.009-0.05≈0.6059, and 0 becomes about 0.00045.
		newVector.x = (newVector.x + constant) * (1 + factor * urand.Exponential(power)) - constant;
		newVector.y = (newVector.y + constant) * (1 + factor * urand.Exponential(power)) - constant;
		newVector.z = (newVector.z + constant) * (1 + factor * urand.Exponential(power)) - constant;
		return Vector3.Normalize(newVector);
	}
	
	public void getBalls(Enums.BallType type)
	{
		// Under nine-ball only the ball returned by GC.getLowestBall may be targeted, whatever
		// type is passed.
		if(GameState.Instance.GameRules == Enums.Rules.NineBall){
			activeBalls = new List<BallScript>();
			activeBalls.Add(GC.getLowestBall());
		}else{
			activeBalls = GC.getBallsOfType(type, false);
		}
	}
	
	public float getSidePocketCorrectionDistance(float r, float R){
		// The r==2R case returns 0 because the denominator would be zero. Example: r=1, R=1 gives
		// 1/sqrt(3)≈0.577. The formula expects r below 2R, since larger r makes the square root
		// NaN.
		if(r == 2.0f * R){
			return 0.0f;
		}else{
			float correctionDistance = r * R / Mathf.Sqrt(4.0f * R * R - r * r);
			return correctionDistance;
		}
	}
	
	public float getSidePocketMaximumAngle(float r, float R){
		if(R == 0.0f){
			return 0.0f;
		}
		// This equals 90° minus asin(r/2R). Example: r=1, R=1 gives a cosine of 0.866, so 30°, and
		// the method returns 60.
		float cosAngle = Mathf.Sqrt(4.0f * R * R - r * r) / 2.0f / R;
		float angle = Mathf.Acos(cosAngle) * 180.0f / Mathf.PI;
		
		return 90.0f - angle;
	}
	
	public void reenableBallColliders()
	{
		int count = disabledBallColliders.Count;
		// Always takes index 0 while counting down the original size, so the list ends empty. A
		// collider listed twice is simply enabled twice.
		for(int i = 0; i < count; i++){
			disabledBallColliders[0].enabled = true;
			disabledBallColliders.RemoveAt(0);
		}
	}
	
	public void clearNearBalls(){
		while(nearBalls.Count > 0){
			nearBalls.RemoveAt(0);
		}
	}
	
	public List<BallScript> getNearBalls(Vector3 startPosition, float radius, float margin){
		List<BallScript> returnVal = new List<BallScript>();
		// Reads unpocketedBalls, so the searches refresh that list before calling this.
		foreach(BallScript ball in unpocketedBalls){
			if(isNear(startPosition, radius, margin, ball)){
				returnVal.Add(ball);
			}
		}
		return returnVal;
	}
	
	public void getPockets(){
		activePockets = GC.Pockets;
	}
	
	public bool isNear(Vector3 startPosition, float radius, float margin, BallScript ball){
		// The comparison is strict. With radius 0.5 and margin 0.01, a ball counts as near only
		// when its centre is closer than 1.01.
		if((startPosition - ball.transform.position).magnitude < 2 * radius + margin){
			return true;
		}else{
			return false;
		}
	}
	
	public void disableNearColliders(Vector3 startPosition, Vector3 direction){
		foreach (BallScript ball in nearBalls){
			// Only near balls for which physic.checkIfCollisionWillHappen returns false are
			// switched off, so the next cast from startPosition passes through them but still hits
			// one in the path.
			if(!physic.checkIfCollisionWillHappen(startPosition, ball.transform.position, direction)){
				ball.collider.enabled = false;
				disabledBallColliders.Add(ball.collider);
			}
		}
	}
	
	public Vector3 findFaulPositionAndBestShot(float radius, float thresholdHigh, float minDistance, float maxDistance, float a){
		// Rejections below lower bestShot.shotValue only to -1 or -2. The first candidate that
		// gets scored beats that and is returned at once, so this finds an acceptable position,
		// not the best one.
		bestShot.shotValue = -5.0f;
		float shotValue = -5.0f;
		AIShot shot = new AIShot(Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f);
		getBalls(TC.getActivePlayer().PlayerData.BallType);
		unpocketedBalls = GC.getBallsOfType(Enums.BallType.None, true);
		clearNearBalls();
		RaycastHit hit;
		foreach(BallScript ball in activeBalls){
			reenableBallColliders();
			// The target's own collider is off so the casts from its centre do not hit it.
			ball.collider.enabled = false;
			disabledBallColliders.Add(ball.collider);
			foreach (Pocket pocket in activePockets){
				shotValue = -1.0f;
				Vector3 targetPosition = ball.getTransform().position;
				Vector3 pocketPosition = pocket.TargetPosition;
				
				// When the ball is within 95% of the pocket size from the pocket's MyPosition,
				// that point is aimed at instead of TargetPosition.
				if((pocket.MyPosition - targetPosition).magnitude < 0.95*pocket.Size){
					pocketPosition = pocket.MyPosition;
				}
				
				Vector3 targetToPocket = pocketPosition - targetPosition;
				Vector3 normalizedTargetToPocket = Vector3.Normalize(targetToPocket);
				
				// The cue-ball centre at contact sits two radii behind the target on the pocket
				// line; with radius 0.5 that is 1.0 behind.
				Vector3 whitePositionInFinalPosition = targetPosition - normalizedTargetToPocket * 2 * radius;
				float angle = Vector3.Angle(pocket.PerfectDirection, normalizedTargetToPocket);
				
				
				// Lines arriving at the pocket more than pocket.MaxAngle away from its
				// PerfectDirection are rejected.
				if(angle > pocket.MaxAngle){
					bestShot.shotValue = -1.0f;
					continue;
				}
				
				// This cast uses no layer mask; its first hit must carry the "pocket" tag, which
				// means the path to the pocket is clear.
				if(Physics.SphereCast(targetPosition, radius + 0.00001f, normalizedTargetToPocket, out hit, 1000.0f)){
					if(hit.collider.gameObject.tag == "pocket"){
						float maxLength = maxDistance;
						// Casting backwards limits how far behind the ball the cue ball can go.
						// For example, an obstacle hit 3 units back gives hitPosition 2.5 back, so
						// maxLength becomes 2.5.
						if(Physics.SphereCast(targetPosition, radius + 0.00001f, -normalizedTargetToPocket, out hit, maxLength)){
							Vector3 hitPosition = hit.point + normalizedTargetToPocket * radius;
							maxLength = (hitPosition - targetPosition).magnitude;
						}
						
						if(maxLength < minDistance){
							bestShot.shotValue = -2.0f;
							continue;
						}
						
						// The offset behind the contact point runs from 0.1*radius to
						// 0.1*radius+(maxLength-2*radius). With maxLength 2.5, radius 0.5 and a
						// draw of 0.5, it is 0.8, placing the cue ball 1.8 from the target centre.
						Vector3 startPosition = whitePositionInFinalPosition - (0.1f * radius + (maxLength - 2 * radius) * urand.Value()) * normalizedTargetToPocket;
						
						//if startPosition out of range
						if(startPosition.z > GC.TableHeight/2 - radius - 0.2f || 
							startPosition.z < -(GC.TableHeight/2 - radius - 0.2f) ||
							startPosition.x > GC.TableWidth/2 - radius - 0.2f ||
							startPosition.x < -GC.TableWidth/2 + radius + 0.2f ||
							startPosition.y > GC.TableWidth/2 - radius - 0.2f ||
							startPosition.y < -GC.TableWidth/2 + radius + 0.2f){
							// A position is rejected within radius+0.2 of the half-extents:
							// TableHeight bounds z, and TableWidth bounds both x and y.
							bestShot.shotValue = -2.0f;
							continue;
						}
						Vector3 whiteToTargetVector = whitePositionInFinalPosition - startPosition;
						float lengthWhiteTarget = whiteToTargetVector.magnitude;
						Vector3 targetToPocketVector = pocketPosition - targetPosition;
						float lengthTargetPocket = targetToPocketVector.magnitude;
						float angle2 = 0.0f;
						
						// The target's velocity along the pocket line comes from
						// physic.getSpeedAfterDistance over the target-to-pocket length. The
						// helpers then work back to the cue ball's speed before contact and over
						// its own travel; 100 times that is compared with the slider maximum.
						Vector3 speedTarget = physic.getSpeedAfterDistance(lengthTargetPocket, a, 0.0f) * normalizedTargetToPocket;
						
						Vector3 whiteVelocity = physic.getWhiteVelocityBeforeCollision(whitePositionInFinalPosition, targetPosition, speedTarget, normalizedTargetToPocket, a, radius, 1.0f);
						float factor = physic.getSpeedAfterDistance(lengthWhiteTarget, a, whiteVelocity.magnitude);
						float power = factor * 100.0f;
						shot.minPower = power;
						
						// angle2 is fixed at 0, so the cosine term is 1. Example: l1 0.8, l2 4,
						// Size 1.5, radius 0.5 gives 1/0.8/4*1.0=0.3125.
						shotValue = Mathf.Cos(Mathf.PI * angle2 / 180.0f) / lengthWhiteTarget / lengthTargetPocket * (pocket.Size - radius);
						
						if(power > GUIContr.VSliderMaxValue)
							shotValue = 0.0f;
						
						if(pocket.Type == Enums.PocketType.Middle){
							// For middle pockets the entry angle weighs in through sqrt(cos), for
							// edge and side pockets through cos. At 60°, 0.3125 becomes about 2210
							// or 1562.5 after the ×10000.
							shotValue = shotValue * Mathf.Sqrt(Mathf.Cos(Mathf.PI * angle / 180.0f)) * 10000.0f;
						}
						else if(pocket.Type == Enums.PocketType.Edge || pocket.Type == Enums.PocketType.Side){
							shotValue = shotValue * Mathf.Cos(Mathf.PI * angle / 180.0f) * 10000.0f;
						}
						else{
							shotValue = 0.0f;
						}
						
						
						shot.angle = angle2;
						shot.l1 = lengthWhiteTarget;
						shot.l2 = lengthTargetPocket;
						shot.startPosition = startPosition;
						shot.pocketAngle = angle;
						// Records pocket.TargetPosition even when MyPosition was the point aimed
						// at.
						shot.pocketPosition = pocket.TargetPosition;
						shot.shotValue = shotValue;
						shot.targetToPocket = targetToPocket;
						shot.whiteToTarget = whiteToTargetVector;
						if(shot.shotValue > bestShot.shotValue){
							bestShot = shot;
							reenableBallColliders();
							return startPosition;
						}
					}
				}
			}
			reenableBallColliders();
		}
		// Zero is the "none found" signal that doAIStuff tests for.
		return Vector3.zero;
	}
	
	public Vector3 findRandomPositionWithAcceptableShot(float radius, float threshold, float a, int maxIterations)
	{
		float x, y, z;
		Vector3 newPosition = Vector3.zero;
		bool positionIntersects = true;
		
		for(int i = 0; i < maxIterations; i++){
			positionIntersects = true;
			while(positionIntersects){
				// x and y are both drawn from TableWidth and z from TableHeight, each inset by two
				// radii from the edges. The inner loop repeats with no limit until CheckSphere
				// finds no collider within 1.05 radii.
				x = -GC.TableWidth / 2 + 2 * radius + (GC.TableWidth - 4 * radius) * urand.Value();
				y = -GC.TableWidth / 2 + 2 * radius + (GC.TableWidth - 4 * radius) * urand.Value();
				z = -GC.TableHeight / 2 + 2 * radius + (GC.TableHeight - 4 * radius) * urand.Value();
				
				newPosition = new Vector3(x, y, z);
				if(Physics.CheckSphere(newPosition, radius * 1.05f) == false){
					positionIntersects = false;
				}
			}
			findBestShot(newPosition, radius, threshold, a, GUIContr.VSliderMaxValue);
			// Stops at the first position with a positive value; otherwise the last sampled
			// position is returned anyway.
			if(bestShot.shotValue > 0.0f){
				break;
			}
		}
		
		return newPosition;
	}
	
	public void findBestShot(Vector3 startPosition, float radius, float threshold, float a, float maxPower){
		float shotValue = -5.0f;
		
		// find shot values for every pocket and ball combination, e.g. shot with high value = fast, precise shot
		
		bestShot.shotValue = -5.0f;
		// Every search refreshes the target list, the unpocketed list and the near balls from the
		// current start position.
		getBalls(TC.getActivePlayer().PlayerData.BallType);
		unpocketedBalls = GC.getBallsOfType(Enums.BallType.None, true);
		clearNearBalls();
		nearBalls = getNearBalls(startPosition, radius, 0.01f);
		
		foreach (BallScript ball in activeBalls){
			reenableBallColliders();
			// A ball touching the start position is scored by simulateNearShot instead of the
			// pocket loop. Its collider is switched off without being recorded, and
			// simulateNearShot switches it back on.
			if(isNear(startPosition, radius, 0.01f, ball) == true){
				ball.collider.enabled = false;
				AIShot testShot = simulateNearShot(startPosition, ball, radius, a, 0.01f);
				if(testShot.shotValue > bestShot.shotValue){
					bestShot = testShot;
				}
				// Returning as soon as bestShot exceeds threshold means a harder level, with a
				// higher threshold, searches longer for a better shot.
				if(bestShot.shotValue > threshold)
					return;
			}
			else{
				Vector3 targetPosition = ball.getTransform().position;
				foreach (Pocket pocket in activePockets){
					
					// Restores colliders disabled for the previous pocket before
					// disableNearColliders runs for this one.
					reenableBallColliders();
					
					shotValue = -1.0f;
					
					Vector3 pocketPosition = pocket.TargetPosition;
				
					if((pocket.MyPosition - targetPosition).magnitude < 0.95*pocket.Size){
						pocketPosition = pocket.MyPosition;
					}
					
					//vector from target to pocket
					Vector3 targetToPocket = pocketPosition - targetPosition;
					Vector3 normalizedTargetToPocket = Vector3.Normalize(targetToPocket);

					//position of white ball when it hits
					Vector3 whitePositionInFinalPosition = targetPosition - normalizedTargetToPocket * 2 * radius;
		
					//vector from middle position to white position when the ball is hit
					Vector3 whiteToFinalPosition = whitePositionInFinalPosition - startPosition;
					Vector3 normalizedWhiteToFinalPosition = Vector3.Normalize(whiteToFinalPosition);
					
					//angle between ideal line from target to pocket and whiteball to target ball direction
					float angle = Vector3.Angle(normalizedWhiteToFinalPosition, normalizedTargetToPocket);
					AIShot testShot;
					
					// Cut angles of 87° or more are not simulated. They get a straight shot at the
					// ball with value 0 and a random power of 40–100% of maxPower, which still
					// beats a failed simulateShot at -1.
					if(angle < 87.0f){
						disableNearColliders(startPosition, normalizedWhiteToFinalPosition);
						testShot = simulateShot(startPosition,	targetPosition, normalizedTargetToPocket, whitePositionInFinalPosition, 
							whiteToFinalPosition, targetToPocket, angle, radius, a, ball, pocket, pocketPosition, 
							pocket.MyPosition);
					}else{
						testShot = new AIShot(Vector3.zero, targetPosition, startPosition, 
							Vector3.Normalize(targetPosition - startPosition), Vector3.zero,
							(targetPosition - startPosition).magnitude, 0, 0.0f, angle, 0.0f, (0.4f + 0.6f * urand.Value()) * maxPower);
					}
					
					
					if(testShot.shotValue > bestShot.shotValue){
						bestShot = testShot;
					}
					
					if(bestShot.shotValue > threshold){
						return;
					}
				}
			}
		}
	}
	
	public AIShot simulateNearShot(Vector3 startPosition, BallScript ball, float radius, float a, float margin)
	{
		float shotValue;
		RaycastHit hit;
		Vector3 targetPosition = ball.getTransform().position;
		Vector3 directionToBall = Vector3.Normalize(targetPosition - startPosition);
		float angle = 0.0f;
		float power = 0.0f;
		
		// Defaults to shotValue 0, which is kept when the cast does not reach a pocket.
		AIShot shot = new AIShot(Vector3.zero, targetPosition, startPosition, directionToBall * margin, Vector3.zero, 
							margin, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f);
							
		
	
		ball.collider.enabled = false;
			// Casts from the target ball along the start-to-ball direction, since a touching cue
			// ball can only push it that way.
			if(Physics.SphereCast(targetPosition, radius + 0.00001f, directionToBall, out hit, 1000.0f, layerMask)){
				if(hit.collider.gameObject.tag == "pocket"){
					// This is the target ball's centre where the cast meets the pocket.
					Vector3 whitePositionInFinalPosition = hit.point - directionToBall * radius;
					Vector3 whiteBallPathVector = whitePositionInFinalPosition - targetPosition;
					Pocket pocket = hit.collider.gameObject.GetComponent<Pocket>();
					float pocketAngle = Vector3.Angle(pocket.PerfectDirection, whiteBallPathVector);
					float x1 = margin;
					float x2 = whiteBallPathVector.magnitude;
					if(pocketAngle > pocket.MaxAngle){
						shotValue = 0.0f;
					}else{
						Vector3 speedTarget = physic.getSpeedAfterDistance(x2, a, 0.0f) * directionToBall;
						
						Vector3 whiteVelocity = physic.getWhiteVelocityBeforeCollision(targetPosition - directionToBall * radius, targetPosition, speedTarget, directionToBall, a, radius, 1.0f);
						
						// No travel loss is applied to the cue ball here, because it starts in
						// contact with the ball.
						power = whiteVelocity.magnitude * 100.0f;
						shot.minPower = power;		
						
						// x1 equals margin, 0.01, so near shots score very high. With x2 4, Size
						// minus radius 1, and 0° at an edge pocket, the value is
						// 1/0.01/4*1*10000=250000, far above any level threshold.
						shotValue = Mathf.Cos(Mathf.PI * angle / 180.0f) / x1 / x2 * (pocket.Size - radius);
	
						if(pocket.Type == Enums.PocketType.Middle){
							shotValue = shotValue * Mathf.Sqrt(Mathf.Cos(Mathf.PI * pocketAngle / 180.0f)) * 10000.0f;
						}
						else if(pocket.Type == Enums.PocketType.Edge || pocket.Type == Enums.PocketType.Side){
							shotValue = shotValue * Mathf.Cos(Mathf.PI * pocketAngle / 180.0f) * 10000.0f;
						}
						else{
							shotValue = 0.0f;
						}				
					}
					
					shot.l1 = x1;
					shot.l2 = x2;
					shot.pocketAngle = pocketAngle;
					shot.pocketPosition = pocket.TargetPosition;
					shot.shotValue = shotValue;
					shot.targetToPocket = whiteBallPathVector;
					shot.whiteToTarget = directionToBall * margin;
				}
			}
			
			ball.collider.enabled = true;
		return shot;
	}
	
	public void disableBallCollider(GameObject ballObject)
	{
		ballObject.collider.enabled = false;
		disabledBallColliders.Add(ballObject.collider);
	}
	
	// find shot value for specific white ball position, target ball and pocket
	public AIShot simulateShot(Vector3 startPosition, Vector3 targetPosition, Vector3 directionToPocket, Vector3 whitePositionOnHit, 
		Vector3 whiteToTargetHit, Vector3 targetToPocket, float angle, float radius,
		float a, BallScript ball, Pocket pocket, Vector3 pocketPos, Vector3 pocketInsidePos)
	{
		Vector3 normalizedWhiteToTargetVector = Vector3.Normalize(whiteToTargetHit);
		
		RaycastHit hit;
		float shotValue = -1.0f;
		// Starts at -1 with a random power of 40–100% of the slider maximum; l2 gets an extra 0.5.
		// It stays this way unless the first cast reaches this exact ball.
		AIShot shot = new AIShot(pocketPos, targetPosition, startPosition, whiteToTargetHit, targetToPocket, 
					(whitePositionOnHit - startPosition).magnitude, targetToPocket.magnitude + 0.5f, angle, 0, -1.0f, 
					(0.4f + 0.6f * urand.Value()) * GUIContr.VSliderMaxValue);
		
		// The first object hit from the start position must carry the "bila" tag and have the same
		// name as the target, so another ball in the way leaves the value at -1.
		if(Physics.SphereCast(startPosition, radius + 0.00001f, normalizedWhiteToTargetVector, out hit, 1000.0f, layerMask)){
			if(hit.collider.gameObject.tag == "bila"){
				if(ball.gameObject.name == hit.collider.gameObject.name){
					shot.shotValue = 0.0f;
					// A provisional power used when the pocket path check below fails, leaving the
					// value at 0.
					shot.minPower = physic.getSpeedAfterDistance(whiteToTargetHit.magnitude, a, 3) * 100;
					
					Vector3 normalizedTargetToPocket = Vector3.Normalize(targetToPocket);
					ball.collider.enabled = false;
					// The second cast runs from the target with its own collider off and accepts
					// either "pocket" or "pocketRing" as the first hit.
					if(Physics.SphereCast(targetPosition, radius + 0.00001f, normalizedTargetToPocket, out hit, 1000.0f, layerMask)){
						if(hit.collider.gameObject.tag == "pocket" || hit.collider.gameObject.tag == "pocketRing"){							
							float pocketAngle = Vector3.Angle(pocket.PerfectDirection, targetToPocket);
							
							float x1 = whiteToTargetHit.magnitude;
							// Adds the gap between the aimed pocket point and the pocket's
							// MyPosition; when those are the same point, this adds 0.
							float x2 = targetToPocket.magnitude + (pocketPos - pocketInsidePos).magnitude;
							
							if(pocketAngle > pocket.MaxAngle){
								shotValue = 0.0f;
							}else{
								Vector3 speedTarget = physic.getSpeedAfterDistance(x2, a, 0.0f) * directionToPocket;
								
								Vector3 whiteVelocity = physic.getWhiteVelocityBeforeCollision(whitePositionOnHit, targetPosition, speedTarget, normalizedWhiteToTargetVector, a, radius, 1);
								float factor = physic.getSpeedAfterDistance(x1, a, whiteVelocity.magnitude);
								float power = factor * 100.0f;
								shot.minPower = power;
								
								// Here angle is the cut angle, below 87°. At 60° the cosine halves
								// the value compared with a straight shot.
								shotValue = Mathf.Cos(Mathf.PI * angle / 180.0f) / x1 / x2 * (pocket.Size - radius);
								
								// A shot needing more than the slider maximum scores 0.
								if(power > GUIContr.VSliderMaxValue)
									shotValue = 0.0f;
								
								if(pocket.Type == Enums.PocketType.Middle){
									shotValue = shotValue * Mathf.Sqrt(Mathf.Cos(Mathf.PI * pocketAngle / 180.0f)) * 10000.0f;
								}
								else if(pocket.Type == Enums.PocketType.Edge || pocket.Type == Enums.PocketType.Side){
									shotValue = shotValue * Mathf.Cos(Mathf.PI * pocketAngle / 180.0f) * 10000.0f;
								}
								else{
									shotValue = 0.0f;
								}
							}
							shot.pocketAngle = pocketAngle;
							shot.l1 = x1;
							shot.l2 = x2;

							shot.shotValue = shotValue;
						}									
					}
					ball.collider.enabled = true;
				}
			}
		}
		return shot;
	}
	
	//returns position of ball closest to white ball
	public BallScript getClosestBallPosition(Vector3 whitePosition){
		BallScript returnBall = null;
		float minLength = 1000000;
		foreach(BallScript ball in activeBalls){
			Vector3 toBall = ball.getTransform().position - whitePosition;
			float length = toBall.magnitude;
			if(length < minLength){
				minLength = length;
				returnBall = ball;
			}
		}
		return returnBall;
	}
	
	public Vector3 randomizeFirstShotPosition()
	{
		float randX = 0.0f;
		float randY = 0.0f;
		// The base position is three-eighths of TableHeight toward negative z, centred in x and y.
		float randZ = -3 * GC.TableHeight / 8;
		
		float factorX = 1.0f;
		float factorY = 1.0f;
		float factorZ = 1.0f;
		
		if(urand.Value()< 0.5f)
			factorX = -1.0f;
		if(urand.Value()< 0.5f)
			factorY = -1.0f;
		if(urand.Value()< 0.5f)
			factorZ = -1.0f;
		
		// Each axis gets a random sign times an exponential draw. With TableWidth 8 and a draw of
		// 0.1, x moves by 8*0.1/2.5=0.32; z with TableHeight 16 moves by 16*0.1/9≈0.18.
		randX += factorX * GC.TableWidth * urand.Exponential(16.0f)/ 2.5f;
		randY += factorY * GC.TableWidth * urand.Exponential(16.0f) / 2.5f;
		randZ += factorZ * GC.TableHeight * urand.Exponential(16.0f) / 9.0f;
		
		Vector3 randPosition = new Vector3(randX, randY, randZ);
		return randPosition;
	}
	
	public void setFirstShot(Vector3 startPosition, float minpower, float maxpower)
	{
		// The type None is passed; under nine-ball this still yields only the lowest ball.
		getBalls(Enums.BallType.None);
		
		float power = randomizeFirstShotPower(minpower, maxpower);
		
		// Power is set even when no ball is found; the aim is then left unchanged.
		GUIContr.setPower(power);
		
		BallScript closestBall = getClosestBallPosition(startPosition);
		if(closestBall != null){
			Vector3 direction = Vector3.Normalize(closestBall.getTransform().position - startPosition);
			// Fixed noise parameters of 20, 0.05 and 0.1 are used here, independent of the level.
			direction = stupifyDirection(direction, 20.0f, 0.05f, 0.1f);
		
			mainCamera.correctDirection(direction);
			mainCamera.rotateObject(0.0f, 0.0f, 0.0f, 0.0f, 0.0f);
			shootingScript.updateAiming();
		}
	}
	
	public bool LastModeSetting {
		get {
			return this.lastModeSetting;
		}
		set {
			lastModeSetting = value;
		}
	}
}
