/*
 * Plain data holder, not a Unity component, for one player's settings. Its fields match what
 * BasePlayer.setParamsFromPrefs and PlayerGameData.setParamsFromPrefs take, plus a difficulty
 * level. Each value has its own getter and setter, which store and return it as given with no
 * clamping or conversion.
 */
using UnityEngine;

public class MyPlayerSettings
{
	//--------------------
	// Settings
	//--------------------

	private bool isHuman;
	private string name;
	/// <summary>
	/// Stored as given; nothing here derives it from sensitivityLevel, so the two must be set
	/// separately to stay consistent.
	/// </summary>
	private float sensitivity;
	private float sensitivityLevel;

	/// <summary>
	/// A float, like BasePlayer.invert, not a flag.
	/// </summary>
	private float invert;
	private bool cameraXEnabled;
	private bool cameraYEnabled;
	private bool cameraZEnabled;
	private bool cameraFreeEnabled;
	private Enums.AfterShotMode afterShotMode;
	private Enums.AimingMode aimingMode;
	private bool glowEnabled;
	
	private bool fisheye;
	
	private Enums.Difficulty difficultyLevel;
	
	/// <summary>
	/// Holds a reference, so the getter returns the same AfterShotCameraMove instance that was set.
	/// </summary>
	private AfterShotCameraMove afterShotCamera;
	
	public string getName()
	{
		return this.name;
	}
	
	public void setName(string name)
	{
		this.name = name;
	}
	
	public bool getHuman()
	{
		return this.isHuman;
	}
	
	public void setHuman(bool isHuman)
	{
		this.isHuman = isHuman;
	}
	
	public bool getCameraEnabledX()
	{
		return this.cameraXEnabled;
	}
	
	public void setCameraEnabledX(bool cameraXEnabled)
	{
		this.cameraXEnabled = cameraXEnabled;
	}
	
	public bool getCameraEnabledY()
	{
		return this.cameraYEnabled;
	}
	
	public void setCameraEnabledY(bool cameraYEnabled)
	{
		this.cameraYEnabled = cameraYEnabled;
	}

	public bool getCameraEnabledZ()
	{
		return this.cameraZEnabled;
	}
	
	public void setCameraEnabledZ(bool cameraZEnabled)
	{
		this.cameraZEnabled = cameraZEnabled;
	}

	public bool getFreeCameraEnabled()
	{
		return this.cameraFreeEnabled;
	}
	
	public void setFreeCameraEnabled(bool cameraFreeEnabled)
	{
		this.cameraFreeEnabled = cameraFreeEnabled;
	}
	
	public float getSensitivity()
	{
		return this.sensitivity;
	}
	
	/// <summary>
	/// Unlike BasePlayer.setParamsFromPrefs, no 0..1 clamp or screen scaling happens here.
	/// </summary>
	public void setSensitivity(float sensitivity)
	{
		this.sensitivity = sensitivity;
	}

	public float getSensitivityLevel()
	{
		return this.sensitivityLevel;
	}
	
	/// <summary>
	/// Writes sensitivityLevel despite the parameter name; the sensitivity field is left untouched.
	/// </summary>
	public void setSensitivityLevel(float sensitivity)
	{
		this.sensitivityLevel = sensitivity;
	}
	
	
	public float getInvert()
	{
		return this.invert;
	}
	
	public void setInvert(float invert)
	{
		this.invert = invert;
	}
	
	public Enums.AfterShotMode getAfterShotMode()
	{
		return this.afterShotMode;
	}
	
	public void setAfterShotMode(Enums.AfterShotMode afterShotMode)
	{
		this.afterShotMode = afterShotMode;
	}
	
	public Enums.AimingMode getAimingMode()
	{
		return this.aimingMode;
	}
	
	public void setAimingMode(Enums.AimingMode aMode)
	{
		this.aimingMode = aMode;
	}

	public Enums.Difficulty getDifficulty()
	{
		return this.difficultyLevel;
	}
	
	public void setDifficulty(Enums.Difficulty dif)
	{
		this.difficultyLevel = dif;
	}
	
	public bool getGlow()
	{
		return this.glowEnabled;
	}
	
	public void setGlow(bool isEnabled)
	{
		this.glowEnabled = isEnabled;
	}
	
	/// <summary>
	/// These last two values use C# properties instead of get/set method pairs, so callers use
	/// property syntax for them.
	/// </summary>
	public bool Fisheye
	{
		get { return fisheye; }
		set { fisheye = value; }
	}
	
	public AfterShotCameraMove AfterShotCamera
	{
		get { return afterShotCamera; }
		set { afterShotCamera = value; }
	}
}
