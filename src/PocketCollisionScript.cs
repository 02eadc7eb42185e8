/*
 * Handles balls entering a pocket collider. A ball tagged "bila", or the ball tagged "biala" while
 * the flow mode is M_MOVING, has its motion stopped and its collider disabled, is moved off the
 * table, is marked pocketed and is reported to TurnController. The pocket's own PocketRay also
 * flashes in the ball's color. Start must run first, since it finds TurnController and creates the
 * beam.
 */
using UnityEngine;

public class PocketCollisionScript : MonoBehaviour
{	
	private AudioClip clip;
	private PocketRay pocketRay;
	private Pocket	  pocketScript;
	public  TurnController TC;
	
	
	private void Start()
	{	
		// Needs a scene object named TurnController; otherwise GetComponent is called on null and
		// throws.
		TC = GameObject.Find("TurnController").GetComponent<TurnController>();
		
		clip   = Resources.Load("Sounds/ball_pocketed") as AudioClip;
		
		GameObject ray = MonoBehaviour.Instantiate(Resources.Load("PocketRay"), transform.position, 
									   transform.rotation) as GameObject;
		pocketRay = ray.GetComponent<PocketRay>();
		pocketRay.turnOn(false);
	}
	
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "bila")
        {
			NGUITools.PlaySound(clip); 
		
			collision.gameObject.rigidbody.velocity = Vector3.zero;
			collision.gameObject.rigidbody.angularVelocity = Vector3.zero;
			
			// Disabling the collider keeps the moved ball from colliding again.
			collision.collider.enabled = false;
			
			// Move collided ball far away
           	BallScript bs = collision.gameObject.GetComponent<BallScript>();
			bs.PreviousPosition = Enums.GET_THE_FUCK_OUT;
			
			showBeam(bs.Color);
			
			collision.gameObject.transform.position = Enums.GET_THE_FUCK_OUT;

			
			// Make sound and register collision
			processBallToPocketCollision(collision);
        }
        else if (collision.gameObject.tag == "biala" && GameState.Instance.getCurrentGameFlowMode() == Enums.GameflowMode.M_MOVING) // not while in hand
        {
			NGUITools.PlaySound(clip);
		
			collision.gameObject.rigidbody.velocity = Vector3.zero;
			collision.gameObject.rigidbody.angularVelocity = Vector3.zero;
			
			collision.collider.enabled = false;
			
			// Move collided ball far away
           	WhiteBallScript bs = collision.gameObject.GetComponent<WhiteBallScript>();
			bs.PreviousPosition = Enums.GET_THE_FUCK_OUT;
			
			showBeam(bs.Color);
			
			collision.gameObject.transform.position = Enums.GET_THE_FUCK_OUT;

			// Make sound and register collision
			processBallToPocketCollision(collision);
        }
   }
	
	private void processBallToPocketCollision(Collision collision)
	{
		playSound(collision.transform.position);
		// Works for the cue ball too: WhiteBallScript is a BallScript, as the assignment in
		// processWhiteBallToPocketCollision shows.
		BallScript bs = collision.gameObject.GetComponent<BallScript>();
		bs.Pocketed = true;
		bs.rigidbody.velocity = Vector3.zero;
		bs.rigidbody.angularVelocity = Vector3.zero;
		
		// Reports the pocket's parent object, not this collider's object, together with the ball
		// and the time since the level loaded.
		TC.addCollision(transform.parent.gameObject, collision.gameObject, 
						Time.timeSinceLevelLoad);
	}
	
	private void processWhiteBallToPocketCollision(Collision collision)
	{
		playSound(collision.transform.position);
		BallScript bs = collision.gameObject.GetComponent<WhiteBallScript>();
		bs.Pocketed = true;
		bs.rigidbody.velocity = Vector3.zero;
		bs.rigidbody.angularVelocity = Vector3.zero;
		
		TC.addCollision(transform.parent.gameObject, collision.gameObject, 
						Time.timeSinceLevelLoad);
	}

	protected void playSound(Vector3 position)
	{  	
	}
	
	private void Update()
	{
		// Runs every frame, so a beam still pulsing is switched off as soon as the flow mode
		// leaves M_MOVING.
		if (GameState.Instance.getCurrentGameFlowMode() != Enums.GameflowMode.M_MOVING)
			pocketRay.turnOn(false);
	}
	
	private void showBeam(Color color)
	{
		// Done once, on the first pocketing: the ray is placed at MyPosition minus
		// PerfectDirection, and LookRotation receives that world position as a direction, so the
		// ray faces away from the world origin.
		if (pocketScript == null)
		{
			pocketScript = GetComponent<Pocket>();
			
			// Setup the ray
			pocketRay.transform.position = pocketScript.MyPosition - 
											pocketScript.PerfectDirection;
			pocketRay.transform.rotation = Quaternion.LookRotation(
											pocketRay.transform.position);
		}
		
		pocketRay.turnOn(true);
		pocketRay.setColor(color);
	}
}
