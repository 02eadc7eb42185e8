/*
 * Shared base for the table cameras. It holds the Camera component, the main and active flags, a
 * cached transform and default position, rotation and size values that subclasses fill. Update and
 * makeMain are virtual so subclasses can override them.
 */
using UnityEngine;
using System;

public class BaseCamera : MonoBehaviour
{
	protected string type;
	protected bool main;
	protected bool isActive;
	protected bool isEnabled;
	public Camera thisCamera;
	protected Transform _transform;
	protected Vector3 defaultPosition;
	protected Quaternion defaultRotation;
	protected float defaultSize;
	protected float fullScreenSize;

	/// <summary>
	/// Caches the transform. A subclass declaring its own Awake must call base.Awake() itself for
	/// this to run.
	/// </summary>
	protected void Awake() {
	    _transform = base.transform;
	}

	private bool moveCamera() {
	    return true;
	}

	public virtual void Update() {
	}

	/// <summary>
	/// Keeps the component's enabled state and the active and main flags in step.
	/// </summary>
	public virtual void makeMain(bool isMain) {
		if(isMain) {
			thisCamera.enabled = true;
			isActive = true;
			main = true;
		}
		else {
			thisCamera.enabled = false;
			isActive = false;
			main = false;
		}
	}

	public bool IsActive {
		get { return isActive; }
		set { isActive = value; }
	}

	public bool IsEnabled {
		get { return isEnabled; }
		set { isEnabled = value; }
	}

	public string Type {
		get { return type; }
		set { type = value; }
	}

	public Vector3 DefaultPosition {
		get { return defaultPosition; }
		set { defaultPosition = value; }
	}

	public Quaternion DefaultRotation {
		get { return defaultRotation; }
		set { defaultRotation = value; }
	}

	public float DefaultSize {
		get { return defaultSize; }
		set { defaultSize = value; }
	}

	public float FullScreenSize {
		get { return fullScreenSize; }
		set { fullScreenSize = value; }
	}

	public bool Main {
		get { return main; }
		set { main = value; }
	}
}
