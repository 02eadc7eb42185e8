/*
 * Orbits a camera around the RotatingCamera's target at a set distance while keeping it inside the
 * table box. setLocation seeds the angles and position, and setTableSize sets the box.
 * rotateObject then changes yaw and pitch and builds the orbit position, and correctDistance pulls
 * the camera in along that line until it fits before applying it. processZoom scales the distance
 * and reuses rotateObject with zero input to reposition.
 */
using UnityEngine;

public class FreezeCamera : BaseCamera
{
	public RotatingCamera rotCamera;
	private float ballSize = 1.0f;
	private float distance = 3.0f;
	private float actualDistance = 3.0f;
	private float minDistance = 1.0f;
	private float maxDistance = 10.0f;
	/// <summary>
	/// The orbit offset's height is distance divided by this, so 3 puts the camera one unit up for
	/// every three back.
	/// </summary>
	private float distanceFactor = 3.0f;
	private float tableWidth;
	private float tableHeight;
	/// <summary>
	/// Yaw and pitch in degrees, fed to Quaternion.Euler(y, x, 0).
	/// </summary>
	private float x = 0.0f;
	private float y = 0.0f;
	
	private Quaternion rotationOld;
	private Vector3 positionUp;
	private Vector3 positionOld;
	
	private Vector3 posUpDiff;
	private Vector3 posOldDiff;	
	
	private Quaternion rotation;
	private Vector3 position = new Vector3();
	private Vector3 positionDiff;
	
	private Vector3 newDirection;
	private float factor;
	private float factor2;
	
	private void Awake() {
		base.Awake();
		initializeVariables();
	}

	//Used to reset the values of the Freeze Camera and turn it off
	private void initializeVariables() {
		_transform = base.transform;
	    main = false;
	    type = "Freeze";
		thisCamera = gameObject.GetComponent<Camera>();
		
		posUpDiff = new Vector3(0, 1, -2);		
		posOldDiff = new Vector3(0, 0, -2);
		positionOld = Vector3.zero;
		positionUp = Vector3.zero;
		
		rotationOld = Quaternion.Euler(0, 0, 0); 
		
		rotation = _transform.rotation;
    	position = _transform.position;
    	positionDiff = Vector3.zero;
		
		factor = 1f;
		factor2 = 2f;
		
		// Starts disabled; setEnabled switches it.
		thisCamera.enabled = false;
	}
	
	public void setLocation(float xx, float yy, Vector3 pos, Quaternion rot, float dist, float actDist) {
		x = xx;
		y = yy;
		transform.position = pos;
		transform.rotation = rot;
		
		distance = dist;
		actualDistance = actDist;
	}
	
	public void setEnabled(bool isEnabled) {
		thisCamera.enabled = isEnabled;
	}
	
	public void rotateObject(float deltaX, float deltaY, float xSpeed, float ySpeed, float invert) {
		// Zero would divide by zero below. A huge value makes the height offset effectively zero.
		if(distanceFactor == 0) {
			distanceFactor = 100000000f;
		}
		
		if (!rotCamera.target) {
			return;
		}
		
		// Two probe points are compared at the current angles. If the upper one lies below the
		// level one, the view is upside down, so the yaw input is reversed.
		rotationOld = Quaternion.Euler(y, x, 0);
		positionUp = rotationOld * posUpDiff + rotCamera.target.position;
		positionOld = rotationOld * posOldDiff + rotCamera.target.position;
			
		if(positionUp.y >= positionOld.y) {
			x += deltaX * xSpeed * invert;
		}
		else {
			x -= deltaX * xSpeed * invert;
		}
		y -= deltaY * ySpeed * invert;
		
		rotation = Quaternion.Euler(y, x, 0);

		// Example: distance 3 with factor 3 gives the offset (0, 1, -3), rotated by the new angles
		// around the target.
		positionDiff.x = 0;
		positionDiff.y = distance / distanceFactor;
		positionDiff.z = -distance;
		
		position = rotation * positionDiff + rotCamera.target.position;
		correctDistance(rotation, position);
	}
	
	/// <summary>
	/// For each box face the camera crosses, the ratio of target-to-wall over target-to-camera
	/// along that axis is taken. The smallest ratio, at most 1, shrinks the distance. Example:
	/// target x 0, wall at -4.5 and camera x -9 give 0.5, so distance 6 becomes 3.
	/// </summary>
	public void correctDistance(Quaternion rotation, Vector3 position) {
		actualDistance = distance;
		factor = 1f;
		factor2 = 1f;
		
		if(position.x < -tableWidth/2 + ballSize/2) {
			factor2 = (rotCamera.target.transform.position.x - (-tableWidth/2 + ballSize/2)) / (rotCamera.target.transform.position.x - position.x);
			if(factor2 < factor) {
				factor = factor2;
			}
		}
		
		if(position.x > tableWidth/2 - ballSize/2) {
			factor2 = (rotCamera.target.transform.position.x - (tableWidth/2 - ballSize/2)) / (rotCamera.target.transform.position.x - position.x);	
			if(factor2 < factor) {
				factor = factor2;
			}
		}

		if(position.y < -tableWidth/2 + ballSize/2) {
			factor2 = (rotCamera.target.transform.position.y - (-tableWidth/2 + ballSize/2)) / (rotCamera.target.transform.position.y - position.y);
			if(factor2 < factor) {
				factor = factor2;
			}
		}
		
		if(position.y > tableWidth/2 - ballSize/2) {
			factor2 = (rotCamera.target.transform.position.y - (tableWidth/2 - ballSize/2)) / (rotCamera.target.transform.position.y - position.y);
			if(factor2 < factor) {
				factor = factor2;
			}
		}
		
		if(position.z < -tableHeight/2 + ballSize/2) {
			factor2 = (rotCamera.target.transform.position.z - (-tableHeight/2 + ballSize/2)) / (rotCamera.target.transform.position.z - position.z);
			if(factor2 < factor) {
				factor = factor2;
			}				
		}
		
		if(position.z > tableHeight/2 - ballSize/2) {
			factor2 = (rotCamera.target.transform.position.z - (tableHeight/2 - ballSize/2)) / (rotCamera.target.transform.position.z - position.z);
			if(factor2 < factor) {
				factor = factor2;
			}			
		}

		// A target already outside the box gives a negative ratio, which is clamped to zero.
		if(factor < 0) {
			factor = 0;
		}
		actualDistance = factor * distance;
		// Distances below minDistance snap to 0, putting the camera at the target itself.
		if(actualDistance < minDistance) {
			actualDistance = 0;
		}
		
		positionDiff.x = 0;
		positionDiff.y = actualDistance / distanceFactor;
		positionDiff.z = -actualDistance;
		position = rotation * positionDiff + rotCamera.target.position;
		
		setActualPositionAndRotation(position, rotation);
	}
	
	public void processZoom(float zoomFactor) {
		// Starts from the corrected distance, so zooming begins where the camera actually is.
		// Zooming out from 0 jumps to minDistance plus 0.03, because multiplying zero never leaves
		// zero. Results below minDistance become 0, and results above maxDistance are capped.
		distance = actualDistance;
		distance = distance * zoomFactor;
		if(distance == 0 && zoomFactor > 1) {
			distance = minDistance + 0.03f;
		}
		else if(distance < minDistance && zoomFactor < 1) {
			distance = 0;
		}

		if(distance < minDistance) {
			distance = 0;
		}
		if(distance > maxDistance) {
			distance = maxDistance;
		}
		
		// Zero input leaves the angles unchanged and only recomputes the clamped position.
		rotateObject(0, 0, 0, 0, 0);
	}
	
	private void setActualPositionAndRotation(Vector3 newPos, Quaternion newRot) {
		transform.position = newPos;
		transform.rotation = newRot;
	}
	
	/// <summary>
	/// Sets the box that correctDistance keeps the camera within; both sizes start at 0.
	/// </summary>
	public void setTableSize(float tableWidth, float tableHeight) {
		this.tableWidth = tableWidth;
		this.tableHeight = tableHeight;
	}

	//Getters and Setters		
 	public Transform Transform {
		get { return _transform; }
		set { _transform = value; }
	}

	public float ActualDistance {
		get { return actualDistance; }
		set { actualDistance = value; }
	}

	public float BallSize {
		get { return ballSize; }
		set { ballSize = value; }
	}

	public float Distance {
		get { return distance; }
		set { distance = value; }
	}

	public float DistanceFactor {
		get { return distanceFactor; }
		set { distanceFactor = value; }
	}

	public float Factor {
		get { return factor; }
		set { factor = value; }
	}

	public float Factor2 {
		get { return factor2; }
		set { factor2 = value; }
	}

	public float MaxDistance {
		get { return maxDistance; }
		set { maxDistance = value; }
	}

	public float MinDistance {
		get { return minDistance; }
		set { minDistance = value; }
	}

	public Vector3 NewDirection {
		get { return newDirection; }
		set { newDirection = value; }
	}

	public Vector3 Position {
		get { return position; }
		set { position = value; }
	}

	public float TableWidth {
		get { return tableWidth; }
		set { tableWidth = value; }
	}
}
