/*
 * Orbits a camera around a target ball. The camera's pose comes from a yaw angle x, a pitch angle
 * y and a distance, and it is lifted by distance/distanceFactor. Rotation entry points
 * (rotateObject, correctDirection, setPositionForPlayer) update those angles. The move methods
 * place the target inside a box centred on the origin, spanning ±tableWidth/2 on x and y and
 * ±tableHeight/2 on z. Every path ends in correctDistance, which shortens the camera offset so the
 * camera stays inside that box. It then writes the transform and sets shouldCorrect, so LateUpdate
 * writes the same pose again. The box sizes stay 0 until setTableSize or the
 * TableWidth/TableHeight setters supply them.
 */
using UnityEngine;

public class RotatingCamera : BaseCamera {

	/// <summary>
	/// The ball being orbited and repositioned; almost every method reads target.position.
	/// </summary>
	public Transform target;
	public GameObject target2;
	float tableWidth;
	float tableHeight;
	
	private Quaternion rotationXYZ;
		
	/// <summary>
	/// x is yaw (Euler y) and y is pitch (Euler x), both in degrees; rotateObject builds
	/// Quaternion.Euler(y, x, 0) from them.
	/// </summary>
	public float x = 0.0f;
	public float y = 0.0f;
	
	Quaternion rotationOld;
	Vector3 positionUp;
	Vector3 positionOld;
	Vector3 posUpDiff;
	Vector3 posOldDiff;

	Quaternion rotation;
	public Vector3 position;
	Vector3 positionDiff;

	/// <summary>
	/// Half of this is the margin kept between the camera and each box face in correctDistance.
	/// </summary>
	float ballSize = 1.0f;
	/// <summary>
	/// distance is the requested zoom; actualDistance is what correctDistance allowed after
	/// clamping against the box.
	/// </summary>
	public float distance = 3.0f;
	public float actualDistance = 3.0f;
	float minDistance = 1.00f;
	float maxDistance = 10.00f;
	/// <summary>
	/// The height lift is distance/distanceFactor, so with the default 3 the camera rises one unit
	/// for every three units back.
	/// </summary>
	float distanceFactor = 3.0f;
	
	Vector3 currentDirection;
	Vector3 newDirection;
	
	float factor;
	float factor2;
	/// <summary>
	/// While true, ball placement is limited to the near quarter of the table along z (see
	/// moveObjectOnSetting and moveObjectOnSideCamera).
	/// </summary>
	bool isFirstSetting;
	Transform whiteBallGhost;
	/// <summary>
	/// Set by correctDistance so that LateUpdate reapplies the pose after the other updates in the
	/// frame.
	/// </summary>
	bool shouldCorrect = false;

	TweenRotation tweenRotation;
	public GameObject tweenController;

	PhysicsHelper physic;
	
	void Awake() {
		// base.Awake runs first; initializeVariables then reads _transform, which comes from
		// BaseCamera.
		base.Awake();
        initializeVariables();
	}

    public void initializeVariables()
    {
        main = true;
        type = "Rotating";
        thisCamera = gameObject.GetComponent<Camera>();

        // Two probe offsets that differ by one unit of height. rotateObject rotates both to tell
        // whether the camera has tipped upside down.
        posUpDiff = new Vector3(0f, 1f, -2f);
        posOldDiff = new Vector3(0f, 0f, -2f);
        positionOld = Vector3.zero;
        positionUp = Vector3.zero;

	    rotationOld = Quaternion.Euler(0,0,0);
	    rotation = _transform.rotation;
	    position = _transform.position;
	    positionDiff = Vector3.zero;
	    currentDirection = Vector3.Normalize(_transform.forward);

	    factor = 1f;
	    factor2 = 2f;
	
	    newDirection = Vector3.zero;
	    isFirstSetting = true;
	    // An object named WhiteBallGhost must exist in the scene, because GameObject.Find returns
	    // null and .transform would then throw.
	    whiteBallGhost = GameObject.Find("WhiteBallGhost").transform;
	    shouldCorrect = false;
	
	    gameObject.AddComponent<TweenRotation>();
	    // The tween that tweenCameraRotation drives is the TweenRotation on tweenController, which
	    // is a different object from this one unless tweenController points here.
	    tweenRotation = tweenController.GetComponent<TweenRotation>();
	    tweenRotation.ignoreTimeScale = false;
	    
	    physic = new PhysicsHelper();
    }

    void LateUpdate()
    {
    	if(shouldCorrect) {
			setActualPositionAndRotation(position, rotation);
		shouldCorrect = false;
		}
    }
    
    public float getX()
    {
    	return x;
    }
    
    public float getY()
    {
    	return y;
    }
    
    public void processZoom(float zoomFactor)
    {
		// Zoom scales the clamped actualDistance, not the requested distance; for example,
		// actualDistance 2 with zoomFactor 1.5 gives 3.
		distance = actualDistance;
		distance = distance*zoomFactor;
		
		// Zero multiplied by anything stays zero, so zooming out from the ball jumps to just past
		// minDistance: 1.03 with the defaults.
		if(distance == 0f && zoomFactor>1f) {
			distance = minDistance + 0.03f;
			
			if(GameState.Instance.GameRules == Enums.Rules.Tutorial && TutorialState.Instance.Step == 2) {
				TutorialState.Instance.acknowlageZoom(false);
			}
		}
		else if(distance < minDistance && zoomFactor < 1f) {
			distance = 0f;
		}
		
		// Any result under minDistance snaps to 0, which puts the camera on the ball; for example,
		// 1.2 × 0.8 = 0.96 becomes 0. The 1.03 set above clears this test.
		if(distance < minDistance)
		{
			if(GameState.Instance.GameRules == Enums.Rules.Tutorial && TutorialState.Instance.Step == 2) {
				TutorialState.Instance.acknowlageZoom(true);
			}
			
			distance = 0f;
		}
		
		if(distance > maxDistance)
		{
			distance = maxDistance;
		}
		
		// With zero deltas the angles stay the same, and only the position is rebuilt at the new
		// distance.
		rotateObject(0,0,0,0,0);
    }
	
	public bool rotateObject(float deltaX, float deltaY, float xSpeed, float ySpeed, float invert) {
		
		// Keeps distance/distanceFactor finite; a huge factor makes the height lift effectively
		// vanish.
		if(distanceFactor == 0) {
			distanceFactor = 100000000f;
		}
		
		if(!target)
		{
			
			return false;
		}
		
		rotationOld = Quaternion.Euler(y,x,0);
		
		positionUp = rotationOld * posUpDiff + target.position;
		positionOld = rotationOld * posOldDiff + target.position;

		// The up probe stays above the flat probe while the camera's up vector points skyward.
		// Once the pitch passes vertical, yaw is reversed so a drag keeps moving the view in the
		// same screen direction.
		if(positionUp.y >= positionOld.y)
		{
			x += deltaX * xSpeed * invert;
		}
		else
		{
			x -= deltaX * xSpeed * invert;
		}
		
		y -= deltaY * ySpeed * invert;
		
		rotation = Quaternion.Euler(y, x, 0);
		
		positionDiff.x = 0f;
		positionDiff.y = distance/distanceFactor;
		positionDiff.z = -distance;
		
		// The camera sits distance behind the target along the rotated -z and is lifted by
		// distance/distanceFactor. For example, with no rotation, distance 3 and factor 3, the
		// camera is at target + (0, 1, -3).
		position = rotation * positionDiff + target.position;
		
		correctDistance(rotation, position);
		
		// Only the x, y and z quaternion parts are compared; the result reports whether this drag
		// changed the orientation.
		if(rotation.x != rotationOld.x || rotation.y != rotationOld.y || rotation.z != rotationOld.z) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Keeps the forward component along the side camera's axis and spreads the remaining length,
	/// sqrt(1 - c²), over the other two components, aimed along the screen offset from the ball to
	/// the touch. The result stays a unit vector.
	/// </summary>
	public bool rotateObjectOnTheSide(Vector3 touchVector, OrthoCamera sideCam) {
		
		currentDirection = Vector3.Normalize(_transform.forward);
		
		Vector3 screenPoint = sideCam.thisCamera.WorldToScreenPoint(target.transform.position);
		Vector3 vectorForCheck = touchVector - screenPoint;
		
		float newX = 0;
		float newY = 0;
		float newZ = 0;
		
		
		if(sideCam.axis == "x") {
			newX = currentDirection.x;
			if(vectorForCheck.x == 0)
			{
				newY = 0;
				// A purely vertical offset puts all the remaining length into one component, with
				// the sign taken from the vertical offset.
				newZ = Mathf.Sqrt(1f - currentDirection.x*currentDirection.x);
				if(vectorForCheck.y < 0f) {
					newZ = -newZ;
				}
			}
			else if(vectorForCheck.y == 0)
			{
				newZ = 0;
				newY = Mathf.Sqrt(1f - currentDirection.x*currentDirection.x);
				if(vectorForCheck.x < 0f) {
					newY = -newY;
				}
			}
			else
			{
				// With m = -dy/dx, dividing by 1 + m² gives a² + (am)² = 1 - c². For example, with
				// c = 0, dx = 1 and dy = -1: m = 1 and both values are 0.707, then dx > 0 flips
				// both to -0.707.
				float m = (-vectorForCheck.y)/(vectorForCheck.x);
				newY = Mathf.Sqrt((1f - currentDirection.x*currentDirection.x)/(1 + m*m));
				
				newZ = newY*m;
				
				if(vectorForCheck.x > 0f) {
					newY = -newY;
					newZ = -newZ;
				}
			}
		}
		else if(sideCam.axis == "y") {
			newZ = currentDirection.y;
			
			if(vectorForCheck.x == 0)
			{
				newY = 0;
				newX = Mathf.Sqrt(1f - currentDirection.y*currentDirection.y);
				if(vectorForCheck.y < 0f) {
					newX = -newX;
				}
			}
			else if(vectorForCheck.y == 0)
			{
				newX = 0;
				newY = Mathf.Sqrt(1f - currentDirection.y*currentDirection.y);
				if(vectorForCheck.x < 0f) {
					newY = -newY;
				}
			}
			else
			{
				float m = (-vectorForCheck.y)/(vectorForCheck.x);
				newY = Mathf.Sqrt((1f - currentDirection.y*currentDirection.y)/(1 + m*m));
				
				newX = newY*m;
				
				if(vectorForCheck.x > 0f) {
					newY = -newY;
					newX = -newX;
				}
			}
		}
		else if(sideCam.axis == "z") {
			newY = currentDirection.z;
			
			if(vectorForCheck.x == 0)
			{
				newX = 0;
				newZ = Mathf.Sqrt(1f - currentDirection.z*currentDirection.z);
				if(vectorForCheck.y < 0f) {
					newZ = -newZ;
				}
			}
			else if(vectorForCheck.y == 0)
			{
				newZ = 0;
				newX = Mathf.Sqrt(1f - currentDirection.z*currentDirection.z);
				if(vectorForCheck.x < 0f) {
					newX = -newX;
				}
			}
			else
			{
				// This axis takes the absolute slope and sets each sign separately from the
				// matching offset component.
				float m = (vectorForCheck.y)/(vectorForCheck.x);
				if(m < 0) { m = -m;}
				newX = Mathf.Sqrt((1f - currentDirection.z*currentDirection.z)/(1 + m*m));
				
				newZ = newX*m;
				
				if(vectorForCheck.x < 0f) {
					newX = -newX;
				}
				if(vectorForCheck.y < 0f) {
					newZ = -newZ;
				}
			}
		}
		
		// newZ goes into y and newY into z. In every branch this leaves the preserved component on
		// the side camera's own axis.
		newDirection.x = newX;
		newDirection.y = newZ;
		newDirection.z = newY;
		
		correctDirection(newDirection);
		
		return true;
		
	}
	
	public void rotateAroundAxis(string axis, float angle) {
		currentDirection = Vector3.Normalize(_transform.forward);
		
		Vector3 direction = Vector3.zero;
		
		// The y axis uses -1, so a positive angle turns the opposite way to the x and z cases.
		if(axis == "x") {
			direction.x = 1;
		}
		else if(axis == "y") {
			direction.y = -1;
		}
		else if(axis == "z") {
			direction.z = 1;
		}
		
		newDirection = physic.RotatePointAroundVector(currentDirection, direction, angle);
		correctDirection(newDirection);
	}
	
	public void correctDirection(Vector3 newDirection) {
		
		// Backing off 3 units only serves LookAt, which yields the rotation; yaw and pitch are
		// then read back from it so x and y match the new direction.
		position = target.position - 3*newDirection;
		_transform.position = position;
		_transform.LookAt(target.position, Vector3.up);
		position = target.position - newDirection*distance;
		_transform.position = position;
		
		x = _transform.rotation.eulerAngles.y;
		y = _transform.rotation.eulerAngles.x;
		
		//save these values to centralize distance at the current position
		
		positionDiff.x = 0f;
		positionDiff.y = distance/distanceFactor;
		
		positionDiff.z = -distance;
		// Rebuilds the position with the same offset formula as rotateObject, height lift
		// included, before the wall clamp runs.
		position = _transform.rotation * positionDiff + target.position;
		
		_transform.position = position;
		
		correctDistance(_transform.rotation, position);
		
	}
	
	public void moveObjectOnSetting(float newX, float newY, float newZ, float radius) {
		
		// Slider values 0..1 map linearly into the box, shrunk by 1.1 ball radii on each side. For
		// example, with width 10 and radius 0.5: radiusMark is 0.55, rangeX is 8.9, and newX 0
		// gives -4.45 while 1 gives 4.45.
		float radiusMark = radius*1.1f;
		float rangeX = tableWidth - 2*radiusMark;
		float rangeY = tableWidth - 2*radiusMark;
		float rangeZ = tableHeight - 2*radiusMark;
		
		if(isFirstSetting && GameState.Instance.GameRules != Enums.Rules.Tutorial) {
			// With this range, z = 1 lands at -h/2 + r + (h/4 - r) = -h/4, so a first placement
			// stays in the near quarter.
			rangeZ = TableHeight / 4 - radiusMark;
		}
		
		float offsetX = -tableWidth / 2 + radiusMark + newX * rangeX;
		float offsetY = -tableWidth / 2 + radiusMark + newY * rangeY;
		float offsetZ = -tableHeight / 2 + radiusMark + newZ * rangeZ;
		
		target.position = new Vector3(offsetX, offsetY, offsetZ);
		
		positionDiff.x = 0f;
		positionDiff.y = distance/distanceFactor;
		
		positionDiff.z = -distance;
		position = rotation * positionDiff + target.position;
		
		correctPosition(true);
	}
	
	public Vector3 getSliderValuesFromBallPosition(float radius) {
		
		// This is the inverse of moveObjectOnSetting, clamped to 0..1. isFirstSetting must have
		// the same value as during placement, or the z slider reads a different range.
		float radiusMark = radius*1.1f;
		float rangeX = tableWidth - 2*radiusMark;
		float rangeY = tableWidth - 2*radiusMark;
		float rangeZ = tableHeight - 2*radiusMark;
		
		if(isFirstSetting && GameState.Instance.GameRules != Enums.Rules.Tutorial) {
			rangeZ = TableHeight / 4 - radiusMark;
		}
		
		float offsetX = (target.position.x + tableWidth / 2 - radiusMark) / rangeX;
		float offsetY = (target.position.y + tableWidth / 2 - radiusMark) / rangeY;
		float offsetZ = (target.position.z + tableHeight / 2 - radiusMark) / rangeZ;
		
		if(offsetX < 0) { offsetX = 0; }
		if(offsetY < 0) { offsetY = 0; }
		if(offsetZ < 0) { offsetZ = 0; }
		
		if(offsetX > 1) { offsetX = 1; }
		if(offsetY > 1) { offsetY = 1; }
		if(offsetZ > 1) { offsetZ = 1; }
		
		
		return new Vector3(offsetX, offsetY, offsetZ);
	
	}
	
	public void moveObjectOnSideCamera(string camAxis, Rect camRect, Vector3 touchVector) {
		
		float newX = target.position.x;
		float newY = target.position.y;
		float newZ = target.position.z;
	
		
		if(camAxis == "y") {
			// For the y-axis view, vertical touch position drives x and horizontal position drives
			// z in reverse; the results are then clamped to 0.5 inside each face.
			newX = -tableWidth/2 + 0.5f + (tableWidth)*(touchVector.y - camRect.y)/camRect.height;
			newZ = tableHeight/2 + 0.5f - (tableHeight)*(touchVector.x - camRect.x)/camRect.width;
			
			if(newX < -tableWidth/2 + 0.5f) {
				newX = -tableWidth/2 + 0.5f;
			}
			if(newX > tableWidth/2 - 0.5f) {
				newX = tableWidth/2 - 0.5f;
			}
			if(newZ < -tableHeight/2 + 0.5f) {
				newZ = -tableHeight/2 + 0.5f;
			}
			if(newZ > tableHeight/2 - 0.5f) {
				newZ = tableHeight/2 - 0.5f;
			}
			
			newY = target.position.y;
			
		} else if(camAxis == "z") {
			newX = -tableWidth/2 + 0.5f + (tableHeight*0.5f)*(touchVector.x - camRect.x)/camRect.width;
			newY = -tableWidth/2 + 0.5f + (tableHeight*0.5f)*(touchVector.y - camRect.y)/camRect.height;
			
			if(newX < -tableWidth/2 + 0.5f) {
				newX = -tableWidth/2 + 0.5f;
			}
			if(newX > tableWidth/2 - 0.5f) {
				newX = tableWidth/2 - 0.5f;
			}
			if(newY < -tableWidth/2 + 0.5f) {
				newY = -tableWidth/2 + 0.5f;
			}
			if(newY > tableWidth/2 - 0.5f) {
				newY = tableWidth/2 - 0.5f;
			}
			
			newZ = target.position.z;
		}
		
		// Matches the slider path: on first setting z may not pass -tableHeight/4.
		if(isFirstSetting && newZ > -0.25f * tableHeight) {
			newZ = -0.25f * tableHeight;
		}
		
		target.position = new Vector3(newX, newY, newZ);
		
		positionDiff.x = 0f;
		positionDiff.y = distance/distanceFactor;
		
		positionDiff.z = -distance;
		position = rotation * positionDiff + target.position;
		
		correctPosition(true);
	}
	
	public void correctDistance(Quaternion rot, Vector3 pos)
	{
		//how far can we go from ball position without crossing the table borders
		actualDistance = distance;
		factor = 1f;
		factor2 = 1f;
		
		// For each face that the unclamped pos crosses, minus the ballSize/2 margin, factor2 is
		// the fraction of the target-to-pos segment that reaches the face, and the smallest
		// fraction wins. For example, with width 10, ballSize 1, target.x 2 and pos.x 6: the limit
		// is 4.5, so factor2 = (2 - 4.5)/(2 - 6) = 0.625.
		if(pos.x < -tableWidth/2 + ballSize/2) {
			factor2 = (target.position.x - (-tableWidth/2 + ballSize/2))/(target.position.x - pos.x);
			if(factor2 < factor) {
				factor = factor2;
			}
		}
		if(pos.x > tableWidth/2 - ballSize/2) {
			factor2 = ( target.position.x - (tableWidth/2 - ballSize/2))/(target.position.x - pos.x);
			if(factor2 < factor) {
				factor = factor2;
			}
		}
		if(pos.y < -tableWidth/2 + ballSize/2) {
			factor2 = (target.position.y - (-tableWidth/2 + ballSize/2))/(target.position.y - pos.y);
			if(factor2 < factor) {
				factor = factor2;
			}
		}
		if(pos.y > tableWidth/2 - ballSize/2) {
			factor2 = ( target.position.y - (tableWidth/2 - ballSize/2))/(target.position.y - pos.y);
			if(factor2 < factor) {
				factor = factor2;
			}
		}
		if(pos.z < -tableHeight/2 + ballSize/2) {
			factor2 = (target.position.z - (-tableHeight/2 + ballSize/2))/(target.position.z - pos.z);
			if(factor2 < factor) {
				factor = factor2;
			}
		}
		if(pos.z > tableHeight/2 - ballSize/2) {
			factor2 = ( target.position.z - (tableHeight/2 - ballSize/2))/(target.position.z - pos.z);
			if(factor2 < factor) {
				factor = factor2;
			}
		}
		

		// A negative fraction means the target itself lies outside the margin; the camera then
		// collapses onto the target.
		if(factor < 0) {
			factor = 0;
		}
		
		actualDistance = factor * distance;
		// Matches processZoom: anything under minDistance becomes 0.
		if(actualDistance < minDistance) {
			actualDistance = 0;
		}
		
		positionDiff.x = 0f;
		positionDiff.y = actualDistance/distanceFactor;
		positionDiff.z = -actualDistance;
		
		pos = rot * positionDiff + target.position;
		
		// Stores the clamped pose so later moves and correctPosition start from it.
		Position = pos;
		Rotation = rot;
		setActualPositionAndRotation(pos, rot);
		shouldCorrect = true;
	}
	
	private void setActualPositionAndRotation(Vector3 newPos, Quaternion newRot) {
		
		_transform.position = newPos;
		_transform.rotation = newRot;
		
	}
	
	public void setPositionForPlayer(float rDistance, Quaternion rRotation) {
		
		// Yaw and pitch come from the given rotation; correctDirection then rebuilds the pose
		// along its forward vector at rDistance.
		x = rRotation.eulerAngles.y;
		y = rRotation.eulerAngles.x;
		
		Vector3 camDirection = Vector3.Normalize(rRotation * Vector3.forward);
		
		distance = rDistance;
		actualDistance = rDistance;
		
		correctDirection(camDirection);
	}
	
	public void correctPosition(bool relocateGhost)
	{
		// Reuses the stored rotation and position, so the current view angle is kept while the
		// target moves.
		correctDistance(rotation, position);
		if(relocateGhost) {
			whiteBallGhost.position = target.position;
		}
	}
	
	public bool isInsideTheTable(Vector3 checkPoint) {
		// The inequalities are strict with a 0.5 margin, so a point exactly on the margin counts
		// as outside.
		if(checkPoint.x < (tableWidth/2 - 0.5f) && 
		   checkPoint.x > (-tableWidth/2 + 0.5f) && 
			checkPoint.y < (tableWidth/2 - 0.5f) && 
		    checkPoint.y > (-tableWidth/2 + 0.5f) && 
			checkPoint.z < (tableHeight/2 - 0.5f) && 
		   checkPoint.z > (-tableHeight/2 + 0.5f)) {
			return true;
		}
		return false;
	}
	
	public void respawnWhiteBall(bool randomizeFirst) {
		
		/////////////for random position
		Vector3 randomDirection = Vector3.zero;
		if(randomizeFirst) {
			// Random.value lies in 0..1, so the offset spans -1..1 on x and y and -0.5..0.5 on z.
			randomDirection.x = 2 * UnityEngine.Random.value - 1;
			randomDirection.y = 2 * UnityEngine.Random.value - 1;
			
			randomDirection.z = UnityEngine.Random.value - 0.5f;
			target.position = target.position + randomDirection;
		}
		//just to be sure, that ball will spawn inside the table
		if(!isInsideTheTable(target.position)) {
			/////////////for random position
			Vector3 newPosition = new Vector3(0, 0, -TableHeight/4);
			// The fallback spot is not checked again, so the random offset can still shift it.
			target.position = newPosition + randomDirection;
		}
		target.GetComponent<WhiteBallScript>().Pocketed = false;
		target.collider.enabled = true; // PocketCollisionScript turned it off when the white was potted
		
		correctPosition(true);
	}
	
	public void setTargetPosition(Vector3 newPos) {
		target.position = newPos;
	}
	
	public void setTargetPositionPlus(Vector3 newPos) {
		target.position = newPos;
		target.GetComponent<WhiteBallScript>().Pocketed = false;
	}
	
	public void setTableSize(float tableWidth, float tableHeight) {
		
		this.tableWidth = tableWidth;
		this.tableHeight = tableHeight;
		
	}
	
	public void tweenCameraRotation(Vector3 finalDirection) {
		
		float angle = Vector3.Angle(transform.forward, finalDirection);
		
		Vector3 FROM = Quaternion.LookRotation(transform.forward).eulerAngles;
		Vector3 TO = Quaternion.LookRotation(finalDirection).eulerAngles;
		
		tweenRotation.Reset();
		tweenRotation.to = TO;
		tweenRotation.from = FROM;
		// Vector3.Angle returns degrees; a 81° turn takes 1 s and 9° takes about 0.33 s.
		tweenRotation.duration = (Mathf.Sqrt(angle))/9f;
		tweenRotation.method = UITweener.Method.Linear;
		
		tweenRotation.Play(true);
	}

	/// <summary>
	/// These accessors only read and write fields. Setting Distance, Rotation, TableWidth and the
	/// like does not move the camera until a rotate, move or correct method runs.
	/// </summary>
	public Transform Transform {
		get {
			return _transform;
		}
		set {
			_transform = value;
		}
	}

	public float ActualDistance {
		get {
			return this.actualDistance;
		}
		set {
			actualDistance = value;
		}
	}

	public float BallSize {
		get {
			return this.ballSize;
		}
		set {
			ballSize = value;
		}
	}

	public Vector3 CurrentDirection {
		get {
			return this.currentDirection;
		}
		set {
			currentDirection = value;
		}
	}

	public float Distance {
		get {
			return this.distance;
		}
		set {
			distance = value;
		}
	}

	public float DistanceFactor {
		get {
			return this.distanceFactor;
		}
		set {
			distanceFactor = value;
		}
	}

	public float Factor {
		get {
			return this.factor;
		}
		set {
			factor = value;
		}
	}

	public float Factor2 {
		get {
			return this.factor2;
		}
		set {
			factor2 = value;
		}
	}

	public bool IsFirstSetting {
		get {
			return this.isFirstSetting;
		}
		set {
			isFirstSetting = value;
		}
	}

	public float MaxDistance {
		get {
			return this.maxDistance;
		}
		set {
			maxDistance = value;
		}
	}

	public float MinDistance {
		get {
			return this.minDistance;
		}
		set {
			minDistance = value;
		}
	}

	public Vector3 NewDirection {
		get {
			return this.newDirection;
		}
		set {
			newDirection = value;
		}
	}

	public Vector3 Position {
		get {
			return this.position;
		}
		set {
			position = value;
		}
	}

	public Vector3 PositionDiff {
		get {
			return this.positionDiff;
		}
		set {
			positionDiff = value;
		}
	}

	public Vector3 PositionOld {
		get {
			return this.positionOld;
		}
		set {
			positionOld = value;
		}
	}

	public Vector3 PositionUp {
		get {
			return this.positionUp;
		}
		set {
			positionUp = value;
		}
	}

	public Vector3 PosOldDiff {
		get {
			return this.posOldDiff;
		}
		set {
			posOldDiff = value;
		}
	}

	public Vector3 PosUpDiff {
		get {
			return this.posUpDiff;
		}
		set {
			posUpDiff = value;
		}
	}

	public Quaternion Rotation {
		get {
			return this.rotation;
		}
		set {
			rotation = value;
		}
	}

	public Quaternion RotationOld {
		get {
			return this.rotationOld;
		}
		set {
			rotationOld = value;
		}
	}

	public Quaternion RotationXYZ {
		get {
			return this.rotationXYZ;
		}
		set {
			rotationXYZ = value;
		}
	}

	public float TableHeight {
		get {
			return this.tableHeight;
		}
		set {
			tableHeight = value;
		}
	}

	public float TableWidth {
		get {
			return this.tableWidth;
		}
		set {
			tableWidth = value;
		}
	}

	public Transform WhiteBallGhost {
		get {
			return this.whiteBallGhost;
		}
		set {
			whiteBallGhost = value;
		}
	}

	public float X {
		get {
			return this.x;
		}
		set {
			x = value;
		}
	}

	public float Y {
		get {
			return this.y;
		}
		set {
			y = value;
		}
	}




}
