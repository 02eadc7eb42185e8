using UnityEngine;

/*
 * Bila (object ball). Base of WhiteBallScript; the white ball ghost carries one too (no rigidbody there).
 * Rolling: constant deceleration of acceleration*100 = 2 units/s^2 through the drag (see FixedUpdate).
 */
public class BallScript : MonoBehaviour
{
	public bool pocketed;
	public Vector3 previousPosition;
	// layers checked by the anti-tunnelling cast; layer 11 is left out as in AIController (white ball's layer)
	public LayerMask layerMask = ~(1 << 11);

	protected Transform _transform;
	protected float radius = 0.5f;
	protected bool active = true;
	protected GameObject lastHitCorrectionObject;
	protected Enums.BallType type;
	protected Color color = Color.white;
	protected float angularDragBase = 0.6f;
	protected Vector3 currvv;
	protected float acceleration = 0.02f;
	protected RaycastHit hit;
	protected TurnController TC;

	private int number;
	private Texture ballTexture;

	private void Awake()
	{
		_transform = transform;
		previousPosition = _transform.position;
		active = true;
		lastHitCorrectionObject = gameObject;
		if (renderer != null)
			color = renderer.material.color;
	}

	protected void Start()
	{
		if (_transform == null)
			_transform = transform;
		GameObject tc = GameObject.Find("TurnController");
		if (tc != null)
			TC = tc.GetComponent<TurnController>();
		angularDragBase = 0.6f;
		// kolor mogl zostac ustawiony po Awake (ObjectInitializer)
		if (type != Enums.BallType.White && renderer != null)
			color = renderer.material.color;
	}

	private void FixedUpdate()
	{
		if (rigidbody == null)
			return;
		float vel = rigidbody.velocity.magnitude;
		currvv = rigidbody.velocity;
		float angularVel = rigidbody.angularVelocity.magnitude;

		// as slower the ball is, as bigger the linear drag: v*drag = acceleration*100 = constant deceleration
		rigidbody.drag = vel > 0.0f ? (acceleration * 100.0f) / vel : 0.0f;
		float angularDrag = 0.0f;
		if (angularVel > 0.0f)
		{
			angularDrag = angularDragBase / angularVel;
			if (vel == 0.0f)
				angularDrag = 3.5f * angularDrag;
		}
		rigidbody.angularDrag = angularDrag;

		if (active && GameState.Instance.getCurrentGameFlowMode() == Enums.GameflowMode.M_MOVING)
			checkMovementThisStep(_transform.position - previousPosition);
		previousPosition = _transform.position;
	}

	// Anti-tunnelling (as DontGoThroughThings / WhiteBallScript): a ball that went through something this step
	// is put back where it touched it. The own collider is switched off for the cast.
	private void checkMovementThisStep(Vector3 movementThisStep)
	{
		float length = movementThisStep.magnitude;
		Collider own = collider;
		if (length <= 0.0f || own == null || !own.enabled)
			return;
		own.enabled = false;
		bool found = Physics.SphereCast(previousPosition, radius - 0.0001f, movementThisStep / length, out hit, length, layerMask.value);
		own.enabled = true;
		if (!found || hit.distance <= 0.0f)
			return;
		GameObject collisionObject = hit.collider.gameObject;
		if (collisionObject == lastHitCorrectionObject)
			return;
		string hitTag = collisionObject.tag;
		if (hitTag == "wall" || hitTag == "pocket" || hitTag == "pocketRing" || hitTag == "bila" || hitTag == "biala")
		{
			lastHitCorrectionObject = collisionObject;
			_transform.position = hit.point + hit.normal * radius;
		}
	}

	private void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "wall")
			processWallCollision(collision);
	}

	private void OnCollisionStay(Collision collision)
	{
		if (collision.gameObject.tag == "wall")
			processWallCollision(collision);
	}

	// Odbicie od bandy: the velocity component along the wall's axis is turned away from the wall and scaled by
	// its BounceParam (only when the ball moves into the wall, so Stay/Enter twice do not damp it again).
	protected void processWallCollision(Collision collision)
	{
		if (rigidbody == null || rigidbody.isKinematic)
			return;
		WallScript wall = collision.gameObject.GetComponent<WallScript>();
		if (wall == null)
			return;
		Vector3 v = rigidbody.velocity;
		Vector3 side = transform.position - collision.gameObject.transform.position;
		float bounce = wall.BounceParam;
		if (wall.BounceAxis == "x")
			v.x = bounceOff(v.x, side.x, bounce);
		else if (wall.BounceAxis == "y")
			v.y = bounceOff(v.y, side.y, bounce);
		else if (wall.BounceAxis == "z")
			v.z = bounceOff(v.z, side.z, bounce);
		rigidbody.velocity = v;
	}

	private float bounceOff(float v, float side, float bounce)
	{
		if ((side > 0.0f && v < 0.0f) || (side < 0.0f && v > 0.0f) || side == 0.0f)
			return -v * bounce;
		return v;
	}

	public void setTransparency(float val)
	{
		if (renderer == null)
			return;
		Color c = renderer.material.color;
		c.a = val;
		renderer.material.color = c;
		renderer.material.SetFloat("_transparentAmount", val);
	}

	public Transform getTransform()
	{
		return _transform != null ? _transform : transform;
	}

	public bool Pocketed
	{
		get { return pocketed; }
		set { pocketed = value; }
	}

	public Vector3 PreviousPosition
	{
		get { return previousPosition; }
		set { previousPosition = value; }
	}

	public int Number
	{
		get { return number; }
		set { number = value; }
	}

	public Enums.BallType Type
	{
		get { return type; }
		set { type = value; }
	}

	public Texture BallTexture
	{
		get { return ballTexture; }
		set { ballTexture = value; }
	}

	public Color Color
	{
		get { return color; }
	}
}
