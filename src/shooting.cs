using UnityEngine;

/*
 * Strzal bialej bili (on "WhiteBall"). The shot goes along the view of the main RotatingCamera.
 * updateAiming predicts the first ball hit and both velocities after the impact; WhiteBallScript applies
 * them on the first contact (getFirstCollision...). Power is the PlayGUI slider value, speed = power/100.
 */
public class shooting : MonoBehaviour
{
	public BallScript ballScript;       // white ball's script
	public GameObject whiteBallGhost;
	public RotatingCamera mainCamera;
	public PlayGUI gui;
	// optional aiming line objects (blank art): renderer toggled, placed at the middle, local z scaled to length
	public GameObject firstLine;        // white -> impact
	public GameObject whiteLine;        // white after the impact
	public GameObject targetLine;       // target ball after the impact

	/// <summary>
	/// Equal to the ball radius in ObjectInitializer, so the cast sweeps the white ball's size.
	/// </summary>
	private static float RADIUS = 0.5f;
	private static float DECELERATION = 2.0f;
	private static float SHORT_LINE = 2.0f;
	private static float MAX_DISTANCE = 1000.0f;

	private PhysicsHelper physic;

	private Enums.GameflowMode mode = Enums.GameflowMode.M_SET_FIRST;
	private Enums.AimingMode aimingMode = Enums.AimingMode.Max;
	private bool glow;
	private bool firstLineVisible = true;
	private bool ballSetting;
	private bool shotTaken;

	// result of the last prediction
	private Vector3 direction;
	private Vector3 impactPosition;
	private float impactSpeed;
	private GameObject target;
	private GameObject glowingBall;
	private bool firstCollision;
	private string firstCollisionTargetName = "";
	private Vector3 firstCollisionVelocity1;
	private Vector3 firstCollisionVelocity2;

	private void Awake()
	{
		physic = new PhysicsHelper();
	}

	// the prediction of a shot already taken stays until performStop (WhiteBallScript still uses it)
	public void updateAiming()
	{
		if (!shotTaken)
			aim(gui.getPower());
	}

	// First ball on the shot line (sphere cast, the white's and the ghost's colliders off), its impact speed after
	// rolling there, and the two velocities after the impact.
	private void aim(float power)
	{
		Vector3 start = transform.position;
		direction = Vector3.Normalize(mainCamera.transform.forward);
		// Example: power 50 gives a speed of 0.5.
		float v0 = power / 100.0f;
		target = null;
		impactSpeed = 0.0f;
		firstCollisionTargetName = "";
		firstCollisionVelocity1 = Vector3.zero;
		firstCollisionVelocity2 = Vector3.zero;

		// Without this the cast from the white's centre would hit its own collider or the ghost.
		// Earlier enabled states are restored, not forced on.
		Collider own = collider;
		Collider ghost = whiteBallGhost != null ? whiteBallGhost.collider : null;
		bool ownEnabled = own != null && own.enabled;
		bool ghostEnabled = ghost != null && ghost.enabled;
		if (own != null) own.enabled = false;
		if (ghost != null) ghost.enabled = false;
		RaycastHit hit;
		bool found = Physics.SphereCast(start, RADIUS, direction, out hit, MAX_DISTANCE);
		if (own != null) own.enabled = ownEnabled;
		if (ghost != null) ghost.enabled = ghostEnabled;

		// With nothing hit, the line ends where the ball stops, after time v0 / DECELERATION.
		float distance = found ? hit.distance : physic.getDistanceFromVelocity(v0, DECELERATION, v0 / DECELERATION);
		impactPosition = start + direction * distance;
		// Only objects tagged "bila" count as targets. Walls or pockets just end the first line.
		if (found && hit.collider.gameObject.tag == "bila")
		{
			target = hit.collider.gameObject;
			firstCollisionTargetName = target.name;
			// This helper takes the deceleration negated, unlike getDistanceFromVelocity; keep
			// each sign as passed.
			impactSpeed = physic.getSpeedAfterDistance(distance, -DECELERATION, v0);
			// A ball that stops short leaves both velocities zero, so no after-impact lines are
			// drawn and no first collision is set.
			if (impactSpeed > 0.0f)
			{
				Vector3 impactVelocity = direction * impactSpeed;
				Vector3 targetPosition = target.transform.position;
				// false gives the white's velocity after impact (Velocity1), true gives the
				// target's (Velocity2).
				firstCollisionVelocity1 = finite(physic.getBallVelocityAfterCollision(impactPosition, targetPosition, impactVelocity, 1.0f, RADIUS, 1.0f, false));
				firstCollisionVelocity2 = finite(physic.getBallVelocityAfterCollision(impactPosition, targetPosition, impactVelocity, 1.0f, RADIUS, 1.0f, true));
			}
		}
		// while setting the ball the ghost marks the white's place (RotatingCamera moves it)
		if (mode == Enums.GameflowMode.M_AIMING && whiteBallGhost != null)
			whiteBallGhost.transform.position = impactPosition;
		refreshVisuals();
	}

	private Vector3 finite(Vector3 v)
	{
		// A NaN in any component makes the sum NaN. The zero result then hides the line in
		// placeLine.
		return float.IsNaN(v.x + v.y + v.z) ? Vector3.zero : v;
	}

	private void refreshVisuals()
	{
		// Lines show only while aiming. CueShort caps the first line and drops both after-impact
		// lines. ObjectShort keeps only the target line. Only Max draws full rolled lengths.
		bool linesShown = mode == Enums.GameflowMode.M_AIMING && aimingMode != Enums.AimingMode.None;
		bool full = aimingMode == Enums.AimingMode.Max;
		Vector3 start = transform.position;
		float firstLength = (impactPosition - start).magnitude;
		if (aimingMode == Enums.AimingMode.CueShort)
			firstLength = Mathf.Min(firstLength, SHORT_LINE);
		placeLine(firstLine, linesShown && firstLineVisible, start, direction, firstLength);

		bool targetShown = linesShown && target != null && aimingMode != Enums.AimingMode.CueShort;
		bool whiteShown = targetShown && aimingMode != Enums.AimingMode.ObjectShort;
		// The target line starts at the target's centre; the white line starts at the white's
		// centre at contact.
		Vector3 targetStart = target != null ? target.transform.position : impactPosition;
		placeLine(targetLine, targetShown, targetStart, firstCollisionVelocity2, lineLength(firstCollisionVelocity2, full));
		placeLine(whiteLine, whiteShown, impactPosition, firstCollisionVelocity1, lineLength(firstCollisionVelocity1, full));

		if (whiteBallGhost != null && whiteBallGhost.renderer != null)
			whiteBallGhost.renderer.enabled = mode != Enums.GameflowMode.M_MOVING;

		GameObject glowTarget = glow && mode == Enums.GameflowMode.M_AIMING ? target : null;
		// Materials change only when the glowing target changes, and the previous ball is reset to
		// 0.
		if (glowingBall != glowTarget)
		{
			if (glowingBall != null && glowingBall.renderer != null)
				glowingBall.renderer.material.SetFloat("_Glow", 0.0f);
			if (glowTarget != null && glowTarget.renderer != null)
				glowTarget.renderer.material.SetFloat("_Glow", 1.0f);
			glowingBall = glowTarget;
		}
	}

	// distance the ball rolls with this velocity (short modes: at most SHORT_LINE)
	private float lineLength(Vector3 velocity, bool full)
	{
		float rolled = physic.getDistanceFromVelocity(velocity.magnitude, DECELERATION, velocity.magnitude / DECELERATION);
		return full ? rolled : Mathf.Min(rolled, SHORT_LINE);
	}

	private void placeLine(GameObject line, bool visible, Vector3 from, Vector3 dir, float length)
	{
		if (line == null)
			return;
		// A zero length or direction hides the line, so Normalize and LookRotation never get a
		// zero vector.
		visible = visible && length > 0.0f && dir.magnitude > 0.0f;
		if (line.renderer != null)
			line.renderer.enabled = visible;
		if (!visible)
			return;
		Vector3 d = Vector3.Normalize(dir);
		Transform t = line.transform;
		// The line object is centred, so midpoint placement with z scale = length spans from →
		// from + d * length.
		t.position = from + d * (length / 2.0f);
		t.rotation = Quaternion.LookRotation(d);
		t.localScale = new Vector3(t.localScale.x, t.localScale.y, length);
	}

	public bool performShot(float power)
	{
		Rigidbody body = rigidbody;
		// Refused while a shot is in flight, while the ball is being set, at power ≤ 0, or without
		// a non-kinematic body.
		if (shotTaken || ballSetting || power <= 0.0f || body == null || body.isKinematic)
			return false;
		// Re-aims with the power actually used, so the stored prediction matches this shot before
		// shotTaken freezes it.
		aim(power);
		firstCollision = target != null && impactSpeed > 0.0f;
		// Same speed as v0 in aim.
		body.velocity = direction * power / 100.0f;
		shotTaken = true;
		return true;
	}

	public void performStop()
	{
		shotTaken = false;
		firstCollision = false;
		firstCollisionVelocity1 = Vector3.zero;
		firstCollisionVelocity2 = Vector3.zero;
	}

	public void switchMode(Enums.GameflowMode newMode)
	{
		mode = newMode;
		ballSetting = newMode == Enums.GameflowMode.M_SET_FIRST || newMode == Enums.GameflowMode.M_SET_FAUL;
		// Entering M_MOVING keeps shotTaken, so the prediction survives for WhiteBallScript until
		// another mode or performStop.
		if (newMode != Enums.GameflowMode.M_MOVING)
		{
			shotTaken = false;
			firstCollision = false;
		}
		if (ballSetting && whiteBallGhost != null)
			whiteBallGhost.transform.position = transform.position;
		refreshVisuals();
	}

	public bool getBallSetting()
	{
		return ballSetting;
	}

	public void setAimingMode(Enums.AimingMode newMode)
	{
		aimingMode = newMode;
		refreshVisuals();
	}

	public void setGlow(bool isEnabled)
	{
		glow = isEnabled;
		refreshVisuals();
	}

	public void toggleFirstLineVisibility(bool visible)
	{
		firstLineVisible = visible;
		refreshVisuals();
	}

	public bool getFirstCollision()
	{
		return firstCollision;
	}

	public void setFirstCollision(bool value)
	{
		firstCollision = value;
	}

	public string getFirstCollisionTargetName()
	{
		return firstCollisionTargetName;
	}

	public Vector3 getFirstCollisionVelocity1()
	{
		return firstCollisionVelocity1;
	}

	public Vector3 getFirstCollisionVelocity2()
	{
		return firstCollisionVelocity2;
	}
}
