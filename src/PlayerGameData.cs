/*
 * Unity component holding one player's per-game camera and shot state: which camera axes and the
 * free camera are enabled, the after-shot mode, the ball type, the active camera name, and the
 * last camera distance and rotation. setParamsFromPrefs sets everything at once. saveParams later
 * refreshes only the distances, rotation and camera name.
 */
using UnityEngine;

public class PlayerGameData : MonoBehaviour
{
	/// <summary>
	/// Public, unlike the other fields, so Unity serializes it and shows it in the Inspector; the
	/// BallType property reads this same field.
	/// </summary>
	public Enums.BallType ballType;
	private string activeCameraName;
	
	private bool cameraXEnabled;
	private bool cameraYEnabled;
	private bool cameraZEnabled;
	private bool cameraFreeEnabled;
	
	private Enums.AfterShotMode afterShotMode;
	
	private float lastDistance;
	private float lastActualDistance;
	private Quaternion lastRotation;
	
    public void setParamsFromPrefs(bool enabledX, bool enabledY, bool enabledZ, 
									bool enabledFree, Enums.AfterShotMode mode, 
									float distance, Quaternion rotation,
									Enums.BallType type, string camName)
	{
		cameraXEnabled = enabledX;
		cameraYEnabled = enabledY;
		cameraZEnabled = enabledZ;
		cameraFreeEnabled = enabledFree;
		
		afterShotMode = mode;
		
		lastDistance = distance;
		// Both distances start out equal; only saveParams or the setters let them differ.
		lastActualDistance = distance;
		lastRotation = rotation;

		ballType = type;
		activeCameraName = camName;
	}
	
	/// <summary>
	/// Camera toggles, after-shot mode and ball type keep their current values here.
	/// </summary>
	public void saveParams(float distance, float actDistance, Quaternion rotation, string camName)
	{		
		lastDistance = distance;
		lastActualDistance = actDistance;
		lastRotation = rotation;
		
		activeCameraName = camName;
	}
	
	public string ActiveCameraName
	{
		get { return activeCameraName; }
		set { activeCameraName = value; }
	}
	
	public Enums.AfterShotMode AfterShotMode
	{
		get { return afterShotMode; }
		set { afterShotMode = value; }
	}
	
	public Enums.BallType BallType
	{
		get { return ballType; }
		set { ballType = value; }
	}
	
	public bool CameraFreeEnabled
	{
		get { return cameraFreeEnabled; }
		set { cameraFreeEnabled = value; }
	}
	
	public bool CameraXEnabled
	{
		get { return cameraXEnabled; }
		set { cameraXEnabled = value; }
	}
	
	public bool CameraYEnabled
	{
		get { return cameraYEnabled; }
		set { cameraYEnabled = value; }
	}

	public bool CameraZEnabled
	{
		get { return cameraZEnabled; }
		set { cameraZEnabled = value; }
	}
	
	public float LastActualDistance
	{
		get { return lastActualDistance; }
		set { lastActualDistance = value; }
	}
	
	public float LastDistance
	{
		get { return lastDistance; }
		set { lastDistance = value; }
	}
	
	public Quaternion LastRotation
	{
		get { return lastRotation; }
		set { lastRotation = value; }
	}
}
