/*
 * Shared enums for the game, plus one constant position.
 */
using UnityEngine;

public class Enums
{
	// Pozycja daleko poza kazdym stolem - tam odkladamy wbite bile
	public static readonly Vector3 GET_THE_FUCK_OUT = new Vector3(1000.0f, 1000.0f, 1000.0f);

	public enum AfterShotMode { StayInPlace }

	public enum AimingMode { Max, ObjectShort, ObjectHighlightBounceOff, CueShort, None }

	public enum BallType { None, Solid, Stripes, Black, Number, White }

	public enum CPUMode { NONE, CALCULATE, SET, AIM, READY, TWEEN }

	public enum Difficulty { rookie, easy, normal, hard, insane }

	/// <summary>
	/// GameState.startState begins in M_SET_FIRST, and BallScript runs its anti-tunnelling check
	/// only in M_MOVING.
	/// </summary>
	public enum GameflowMode { M_SET_FIRST, M_SET_FAUL, M_AIMING, M_MOVING }

	public enum PocketType { Edge, Side, Middle }

	public enum Rules { EightBall, NineBall, TenBall, Tutorial }

	public enum TableType { Normal, Normal_L, Cube_S_Corner, Cube_L_Corner, Cube_S_Center, Cube_L_Center }

	/// <summary>
	/// Error also marks that there is no result yet; startState sets it before any turn ends.
	/// </summary>
	public enum TurnResult { Error, Next, NextFoul, Same, Win, Loose }
}
