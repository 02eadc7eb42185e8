/*
 * Updates the cue ball's drag every fixed step, with drag growing as speed falls. While balls are
 * moving, it casts the ball's sphere along the step's movement to catch contacts passed through in
 * one step and snaps the ball onto them. The first contact with the target named by
 * shootingScript, whether the cast or a collision callback finds it, gives both balls precomputed
 * velocities and clears the first-collision flag. Ball contacts are passed to TC with the time
 * since the level loaded.
 */
using UnityEngine;

public class WhiteBallScript : BallScript
{
	public shooting shootingScript;
	
	private void Awake()
	{
		_transform=transform;
		previousPosition=transform.position;
		radius=0.5f;
		active=true;
		lastHitCorrectionObject=this.gameObject;
		type=Enums.BallType.White;
		color=renderer.material.color;
	}
    
	private void Start()
	{
		base.Start();
		angularDragBase=0.8f;
	}
	
	private void FixedUpdate()
	{
		float vel=rigidbody.velocity.magnitude;
		currvv=rigidbody.velocity;
		Vector3 angularVelocity=rigidbody.angularVelocity;
		float linearDrag;
		float angularDrag=angularDragBase;
		
		//rules: as slower velocity is the, as bigger linear drag is
		if(vel>0.0f)
		{
			// Drag is inversely proportional to speed. Example: if acceleration*100 is 2, speed 4
			// gives drag 0.5 and speed 1 gives 2.
			linearDrag=(acceleration*100.0f)/vel;
		}
		else
		{
			linearDrag=0.0f;
		}
		
		if(angularVelocity.magnitude>0.0f){
			// Example: spin of 3 gives 0.2, and 0.7 when the ball has no linear speed, so spin
			// fades faster at rest.
			angularDrag=0.6f/angularVelocity.magnitude;
			if(vel==0.0f)
				angularDrag=3.5f*angularDrag;
		}
		else
			angularDrag=0.0f;
		rigidbody.drag=linearDrag;
		rigidbody.angularDrag=angularDrag;
		
		
		if(GameState.Instance.getCurrentGameFlowMode()==Enums.GameflowMode.M_MOVING)
		{
			Vector3 movementThisStep=transform.position-previousPosition;
			Vector3 direction=Vector3.Normalize(movementThisStep);
			checkMovementThisStep(direction, movementThisStep);
		}
		// Updated on every step, even outside moving mode, so the next cast starts from the last
		// fixed-step position.
		previousPosition=transform.position;
	}
	
	private void checkMovementThisStep(Vector3 direction, Vector3 movementThisStep)
	{
		if(movementThisStep.magnitude>0.0f && Physics.SphereCast(previousPosition, radius-0.0001f, direction, out hit, movementThisStep.magnitude, layerMask.value))
		{
			Vector3 replacement=hit.point+hit.normal*radius;//hit point is on object/ball surface, normal*radius gets us to the center position of ball on correct places
			GameObject collisionObject=hit.collider.gameObject;
			// Skipping the object of the last correction stops the ball from being snapped onto
			// the same contact again on each step.
			if(collisionObject==lastHitCorrectionObject)
			{
				return;
			}
			// Only the first-collision target gets the precomputed velocities. Walls, pockets,
			// pocket rings and other balls only have the ball's position corrected, and any other
			// tag is ignored.
			if(hit.collider.gameObject.tag=="bila" && hit.collider.gameObject.name==shootingScript.getFirstCollisionTargetName() && shootingScript.getFirstCollision()){
				lastHitCorrectionObject=collisionObject;
				transform.position=replacement;
				
				processFirstCollision(hit.collider.gameObject);
				processWhiteBallToBallCollision(gameObject, hit.collider.gameObject);
			}
			else{
				string hitTag=hit.collider.gameObject.tag;
				if(hitTag=="wall" || hitTag=="pocket" || hitTag=="pocketRing" || hitTag=="bila")
				{
					lastHitCorrectionObject=collisionObject;
					transform.position=replacement;
				}
			}
		}
	}
	
	
	private void OnCollisionEnter(Collision collision)
    {
		if(collision.gameObject.tag=="wall"){
			processWallCollision(collision);
		}
		else if(collision.gameObject.tag=="bila"){
			if(shootingScript.getFirstCollision()){
				if(collision.gameObject.name==shootingScript.getFirstCollisionTargetName()){
					processFirstCollision(collision.gameObject);
					processWhiteBallToBallCollision(gameObject, collision.gameObject);
				}
			}
			else{
				processWhiteBallToBallCollision(gameObject, collision.gameObject);
			}
		}
    }
	
	
	private void OnCollisionStay(Collision collision)
    {	
		// Handles a ball already resting against the target with zero velocity, where no new
		// contact would start.
		if(shootingScript.getFirstCollision()==true && shootingScript.getFirstCollisionTargetName()==collision.gameObject.name){
			if(rigidbody.velocity.magnitude==0.0f){
				processFirstCollision(collision.gameObject);
				processWhiteBallToBallCollision(gameObject, collision.gameObject);
			}
		}
    }
	
	private void OnCollisionExit(Collision collision)
	{
		// While the ball is being placed, the end of any contact stops it dead so it stays where
		// it was set.
		if(shootingScript.getBallSetting()==true){
			rigidbody.velocity=Vector3.zero;
			rigidbody.angularVelocity=Vector3.zero;
		}
		
		if(shootingScript.getFirstCollision()==true && shootingScript.getFirstCollisionTargetName()==collision.gameObject.name){
			processFirstCollision(collision.gameObject);
			processWhiteBallToBallCollision(gameObject, collision.gameObject);
		}
	}
	
	
	private void processWhiteBallToBallCollision(GameObject object1, GameObject object2)
	{
		TC.addCollision(object1, object2, Time.timeSinceLevelLoad);
	}
	
	private void processFirstCollision(GameObject targetObject)
	{
		// Clearing the flag first means the other callbacks in the same step no longer apply the
		// velocities again.
		shootingScript.setFirstCollision(false);
		gameObject.rigidbody.velocity=shootingScript.getFirstCollisionVelocity1();
		targetObject.rigidbody.velocity=shootingScript.getFirstCollisionVelocity2();
	}
}
