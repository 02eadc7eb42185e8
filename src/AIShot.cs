using UnityEngine;

/// <summary>
/// Part of virtual CPU player aiming code. Contains initial parameters of desired shot, as well as path length of
/// white ball, target path length, angle between them, angle between target and pocket (target to pocket vector),
/// and minimal power required.
/// </summary>
public class AIShot{

	/// <summary>
	/// Sign convention used by AIController: -5 means nothing was evaluated, below 0 means rejected
	/// or not reaching the target, 0 means it reaches the target without a scored pot, and above 0
	/// is a scored pot where larger is easier.
	/// </summary>
	public float shotValue;
	public Vector3 startPosition;
	public Vector3 pocketPosition;
	public Vector3 targetPosition;
	/// <summary>
	/// Only its direction matters for aiming, since it is normalised before use.
	/// </summary>
	public Vector3 whiteToTarget;
	public Vector3 targetToPocket;
	public float l1;
	public float l2;
	public float angle;
	public float pocketAngle;
	/// <summary>
	/// In the same units as VSliderMaxValue.
	/// </summary>
	public float minPower;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="AIShot"/> class.
	/// </summary>
	/// <param name='pocketPos'>Position of pocket</param>
	/// <param name='targetPos'>Position of object ball</param>
	/// <param name='startPos'>Initial position of white ball</param>
	/// <param name='WhiteToT'>First vector</param>
	/// <param name='TargetToP'>Second vector</param>
	/// <param name='x1'>First path length</param>
	/// <param name='x2'>Second path length</param>
	/// <param name='tAngle'>Angle between vectors</param>
	/// <param name='pAngle'>Pocket angle (angle between perfect direction vector and target to pocket vector)</param>
	/// <param name='shotVal'>Value of this shot (high value means easier shot)</param>
	/// <param name='minPower'>Minimum required power to succesfully execute this shot</param>
	public AIShot(Vector3 pocketPos, Vector3 targetPos, Vector3 startPos, Vector3 WhiteToT, Vector3 TargetToP,
		float x1, float x2, float tAngle, float pAngle, float shotVal, float minPower){
		
		shotValue = shotVal;
		startPosition = startPos;
		targetPosition = targetPos;
		pocketPosition = pocketPos;
		whiteToTarget = WhiteToT;
		targetToPocket = TargetToP;
		l1 = x1;
		l2 = x2;
		angle = tAngle;
		pocketAngle = pAngle;	
		this.minPower = minPower;
	}
}
