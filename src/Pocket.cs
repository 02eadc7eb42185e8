/*
 * Describes one table pocket: its position, a target point, an ideal entry direction, a pocket
 * type, a size and a maximum angle. Camera and raycast positions are assigned later through
 * properties. PocketCollisionScript reads MyPosition and PerfectDirection to place the pocket's
 * beam.
 */
using UnityEngine;

public class Pocket : MonoBehaviour
{
	private Vector3 myPosition;
	private Vector3 targetPosition;
	private Vector3 cameraPosition;
	
	private Vector3 perfectDirection;
	
	private Enums.PocketType type;
	
	private float size;
	private float maxAngle;
	
	private Vector3 raycastPositon;
		
	/// <summary>
	/// Sets every field except cameraPosition and raycastPositon, which stay at Vector3.zero until
	/// assigned.
	/// </summary>
	public Pocket(Vector3 pocketPosition, Vector3 targetPos, Vector3 dir, 
					Enums.PocketType type, float size, float angle)
	{
		this.myPosition = pocketPosition;
		this.targetPosition = targetPos;
		
		this.perfectDirection = dir;
		this.type = type;
		
		this.size = size;
		this.maxAngle = angle;
	}
	
	public Vector3 MyPosition
	{
		get { return myPosition; }
		set { myPosition = value; }
	}
	
	public Vector3 TargetPosition
	{
		get { return targetPosition; }
		set { targetPosition = value; }
	}
	
	public Vector3 CameraPosition
	{
		get { return cameraPosition; }
		set { cameraPosition = value; }
	}
	
	public Vector3 PerfectDirection
	{
		get {return perfectDirection; }
		set {perfectDirection = value;}
	}

	public Enums.PocketType Type
	{
		get {return type; }
		set {type = value;}
	}
	
	public float MaxAngle
	{
		get {return maxAngle;}
		set {maxAngle = value;}
	}
	
	public float Size
	{
		get { return size; }
		set { size = value; }
	}

	public Vector3 RaycastPositon
	{
		get { return raycastPositon; }
		set { raycastPositon = value; }
	}
}
