using System;
using UnityEngine;
using Xunit;

// The CPU opponent's turn (TurnController's CPU modes, AIController) on a 9-ball table started from the menu.
public class CpuTests
{
	// Player 1 (the breaker) is a Professional CPU; the break is skipped and, before the CPU thinks, ball 1 laid 4.85
	// from the side pocket at (7.5, 7.5, 0) and the white 5 before a 30-degree cut that pots it. The CPU turns
	// the camera with the tween to the direction AIController chose and shoots that way.
	[Fact]
	public void CpuTurnEndsInTheShotAIControllerChose()
	{
		// The difficulty taps cycle Rookie, Amateur, Professional, so two taps on the name give
		// Professional and a third would wrap back to Rookie.
		TurnController turn = Table("click Player1CPU", "click Player1Name", "click Player1Name");
		PlayerCPU cpu = Assert.IsType<PlayerCPU>(turn.ActivePlayerObject);
		Assert.Equal(Enums.Difficulty.hard, cpu.DifficultyAI);    // "[CPU] Professional" from the menu
		Assert.Equal(Enums.CPUMode.NONE, turn.ModeCPU);           // it has not thought yet
		// With the break flag cleared, the CPU plays an ordinary shot from where the white lies
		// instead of the break.
		GameState.Instance.IsFirstMove = false;
		BallScript ball1 = turn.GameContr.getBallWithNumber(1);
		ball1.transform.position = new Vector3(4.05f, 4.05f, -3.0f);
		turn.whiteBall.transform.position = new Vector3(-0.68f, 2.85f, -6.3f);

		TweenRotation tween = turn.mainCamera.tweenController.GetComponent<TweenRotation>();
		Vector3 before = turn.mainCamera.transform.forward;
		// TWEEN is the first mode in which tween.to holds the direction the CPU decided on;
		// earlier it may still be the old view.
		Assert.True(RunUntil(() => turn.ModeCPU == Enums.CPUMode.TWEEN, 5));
		Vector3 chosen = Quaternion.Euler(tween.to) * Vector3.forward;    // what AIController handed to the tween
		// Forcing a turn of more than 10 degrees means the later match with the white's velocity
		// cannot come from the starting view.
		Assert.True(Vector3.Angle(before, chosen) > 10);
		Assert.True(RunUntil(() => turn.BallsMoving, 5));                 // endMainCameraTween -> AIM -> shoot
		Assert.True(Vector3.Angle(chosen, turn.whiteBall.rigidbody.velocity) < 2);

		Assert.True(RunUntil(() => !turn.BallsMoving, 20));
		Assert.True(ball1.Pocketed);
		// A legal pot gives Same, so the CPU keeps the table; the next assert checks it is still
		// the active player.
		Assert.Equal(Enums.TurnResult.Same, GameState.Instance.getCurrentTurnResult());
		Assert.Same(cpu, turn.ActivePlayerObject);
	}

	// A human fouls (shoots into nothing); the CPU then has the ball in hand and, with no input, places the white and
	// shoots at the ball on: on the break (M_SET_FIRST) in the kitchen, later (M_SET_FAUL) where AIController found a
	// shot; in 8-ball on the black, 7 balls ahead of the player (its lead scales its aiming error, not to infinity).
	[Theory]
	[InlineData(true, 1)]
	[InlineData(false, 1)]
	[InlineData(false, 8)]
	public void CpuPlacesTheWhiteAfterAFoulAndShootsAtTheBallOn(bool onTheBreak, int ballOn)
	{
		// For the 8-ball case this tap switches the rules before Start.
		TurnController turn = Table("click Player2CPU", ballOn == 8 ? "click GameSettings8Ball" : "");
		GameState.Instance.IsFirstMove = onTheBreak;
		if (ballOn == 8)
		{
			// Giving the CPU (index 1) the Black group makes the 8 its ball on, so the final angle
			// is measured to the 8.
			turn.GameContr.getPlayerAtIndex(0).PlayerData.BallType = Enums.BallType.Solid;
			turn.GameContr.getPlayerAtIndex(1).PlayerData.BallType = Enums.BallType.Black;
		}
		Host host = new Host();
		// Swinging the aim this far leaves no ball in the line, so the human's shot hits nothing
		// and fouls.
		host.Execute("swipe 1500 0");
		host.Execute("slide PowerSlider 0.3");
		host.Execute("click Shoot");
		Assert.True(RunUntil(() => turn.ActivePlayer == 1, 20));
		Assert.Equal(Enums.TurnResult.NextFoul, GameState.Instance.getCurrentTurnResult());
		// Where the white came to rest after the foul; the CPU has to move it more than 1 from
		// here.
		Vector3 lying = turn.whiteBall.transform.position;

		Assert.True(RunUntil(() => turn.BallsMoving, 10));
		Vector3 white = turn.whiteBall.transform.position;
		Assert.True((white - lying).magnitude > 1);
		Vector3 toBallOn = turn.GameContr.getBallWithNumber(ballOn).transform.position - white;
		Assert.True(Vector3.Angle(toBallOn, turn.whiteBall.rigidbody.velocity) < 5);
	}

	// 9-ball (unless the taps choose other rules) from the menu with the given player choices; returns once the
	// table's first turn has begun.
	static TurnController Table(params string[] players)
	{
		Host host = TestGame.Boot();
		host.Execute("click Play");
		host.Execute("click GameSettings9Ball");
		foreach (string line in players) host.Execute(line);
		host.Execute("click Start");
		return TestGame.Find<TurnController>("TurnController");
	}

	/// <summary>
	/// Advances simulated frames of Engine.FrameStep until done or the time runs out. done is
	/// checked before each frame, so a condition already true runs no frame. The final call lets a
	/// condition met on the last frame still count.
	/// </summary>
	static bool RunUntil(Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done(); t += Engine.FrameStep) Engine.Frame();
		return done();
	}
}
