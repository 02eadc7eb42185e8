/*
 * Unity component holding one player's name, human flag, aim inversion, aiming mode, glow, fisheye
 * setting, after-shot camera and PlayerGameData. setParamsFromPrefs fills most of these in one
 * call, and the properties read or replace each one afterwards.
 */
using UnityEngine;

//--------------------
// BasePlayer
//
// Represent basic attributes of current player
//--------------------

public class BasePlayer : MonoBehaviour
{
	protected bool isHuman;
	public    float sensitivity;
	protected float sensitivityLevel;
	protected float invert;
	protected Enums.AimingMode aimingMode;
	protected bool glowEnabled;
	
	protected bool fisheye;
	
	protected AfterShotCameraMove afterShotCamera;
	
	protected string playerName = "Player";
	protected PlayerGameData playerData;
	
	public void setParamsFromPrefs(float sense, float inv, string name, bool human,
		Enums.AimingMode mode, bool glow)
	{
		playerName = name;
		
		invert = inv;
		
		if (sense < 0)
			sense = 0;
		else if (sense > 1)
			sense = 1;
		
		// Non-human players ignore the given value and always use the middle level.
		if (!human)
			sense = 0.5f;
		
		sensitivityLevel = sense;
		
		// The level maps to a power of two in half steps: 0 gives 2^-2 = 0.25, 0.5 gives 2^0.5 ≈
		// 1.41 and 1 gives 2^3 = 8. The result is then scaled by screen width, e.g. 1.41 × 1600 /
		// 16000 ≈ 0.14.
		sense = Mathf.Pow(2, ((Mathf.Floor(10*sense)-4)/2));
		
		sensitivity = sense * Screen.width/16000;
		
		if (Application.platform != RuntimePlatform.IPhonePlayer)
			sensitivity *= 2;
		
		isHuman = human;
		aimingMode = mode;
		glowEnabled = glow;
	}
	
	public float Invert
	{
		get { return invert; }
		set { invert = value; }
	}
	
	public bool IsHuman
	{
		get { return isHuman; }
		set { isHuman = value; }
	}
	
	public string PlayerName
	{
		get { return playerName; }
		set { playerName = value; }
	}

	public float Sensitivity
	{
		get { return sensitivity; }
		set { sensitivity = value; }
	}

	public PlayerGameData PlayerData
	{
		get { return playerData; }
		set { playerData = value; }
	}
	
	public Enums.AimingMode AimingMode
	{
		get { return aimingMode; }
		set { aimingMode = value; }
	}
	
	public bool GlowEnabled
	{
		get { return glowEnabled; }
		set { glowEnabled = value; }
	}

	public AfterShotCameraMove AfterShotCamera
	{
		get { return afterShotCamera; }
		set { afterShotCamera = value; }
	}

	public bool Fisheye
	{
		get { return fisheye; }
		set { fisheye = value; }
	}
}
