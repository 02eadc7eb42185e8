using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The game on the table, each case played from the menu as a player types it (example/Host commands).
public class TableTests
{
	internal static GameController Game { get { return TestGame.Find<GameController>("GameController"); } }
	internal static Vector3 White { get { return GameObject.Find("WhiteBall").transform.position; } }

	// Menu -> Play, the taps given, START. firstBreaks: player 1 breaks, as after a rematch of a game player 2 broke.
	internal static Host Start(bool firstBreaks, params string[] taps)
	{
		Host host = TestGame.Boot();
		host.Execute("click Play");
		foreach (string tap in taps) host.Execute(tap);
		MenuSettings menu = TestGame.Find<MenuSettings>("UserPreferences");
		// Both are set after the taps and before Start.
		menu.ShouldChangeBreakingPlayer = firstBreaks;
		menu.LastBreakingPlayer = 1;
		host.Execute("click Start");
		// One second lets the table come up before the first command on it.
		host.Execute("wait 1");
		return host;
	}

	// Ball in hand to the +x,+y rail of the kitchen (6.95, 6.95, -7.5), aiming down the table (+z) at the side
	// pocket (7.5, 7.5, 0); the balls given are put in line ahead of it, 1.5 apart, as the tutorial places balls.
	internal static void InLine(Host host, params int[] balls)
	{
		foreach (string line in new[] { "click ReSetBall", "slide SliderX 1", "slide SliderY 1", "click SetBall" }) host.Execute(line);
		for (int i = 0; i < balls.Length; i++)
			Game.getBallWithNumber(balls[i]).transform.position = new Vector3(6.95f, 6.95f, -5.5f + 1.5f * i);
	}

	// Power, SHOOT, and the turn's end (10 s at least) with its popup still up
	internal static void Shoot(Host host, float power)
	{
		// The invariant culture keeps a decimal point in the command under any locale.
		host.Execute("slide PowerSlider " + power.ToString(System.Globalization.CultureInfo.InvariantCulture));
		host.Execute("click Shoot");
		host.Execute("wait 10.5");
	}

	internal static string ActiveBar()
	{
		// Only Player1Bar is looked at; any other sprite name there counts as Player2Bar being
		// active.
		return GameObject.Find("Player1Bar").GetComponent<UISprite>().spriteName == "ACTIVE PLAYER" ? "Player1Bar" : "Player2Bar";
	}

	[Fact]
	public void StartsTheRulesTableAndPlayersChosenInTheMenu()
	{
		Start(false, "click GameSettings10Ball", "click Player2CPU", "click Player2Name", "click TableSettings", "swipe -400 0", "click TableOk");

		Assert.Equal(Enums.Rules.TenBall, Game.rules);
		// 3D Ball (TenBall) racks balls 1 to 19.
		Assert.Equal(Enumerable.Range(1, 19), Game.balls.Select(b => b.Number));
		// On this 15-long table the 8 sits at 15 / 4 = 3.75 along z.
		Assert.Equal(new Vector3(0, 0, 15 / 4f), Game.getBallWithNumber(8).transform.position);
		Assert.Equal(15f, Game.TableHeight);
		// Cube table with corner and edge pockets: 8 corners + 12 edges = 20.
		Assert.Equal(20, Game.Pockets.Count);
		Assert.Contains("Player1Name: Player  1", Host.VisibleLabels());
		Assert.Contains("Player2Name: Amateur", Host.VisibleLabels());
		Assert.True(Game.getPlayerAtIndex(0).IsHuman);
		PlayerCPU cpu = Game.getPlayerAtIndex(1) as PlayerCPU;
		Assert.Equal(Enums.Difficulty.normal, cpu.DifficultyAI);
		Assert.Equal(1, PlayerPrefs.GetInt("stats_started_10ball"));
		// every pocket's aim point as far in front of its mouth, on a corner and an edge as on a face
		Assert.Single(Game.Pockets.Select(p => System.Math.Round(Vector3.Distance(p.MyPosition, p.TargetPosition), 3)).Distinct());
	}

	[Fact]
	public void PlacesTheCueBallInTheKitchenWithTheSliders()
	{
		Host host = Start(true);
		host.Execute("click ReSetBall");
		Assert.Contains("sliders: SliderX=", host.Execute("show"));
		foreach (string line in new[] { "slide SliderX 0", "slide SliderY 1", "slide SliderZ 0" }) host.Execute(line);
		Assert.Equal(new Vector3(-6.95f, 6.95f, -14.45f), White);
		host.Execute("slide SliderZ 1");
		Assert.Equal(-7.5f, White.z, 3);    // the break: no further than a quarter of the table

		host.Execute("click SetBall");
		Assert.Equal(Enums.GameflowMode.M_AIMING, GameState.Instance.getCurrentGameFlowMode());
		// ReSetBall is still offered after placing, so the ball in hand can be taken up again on
		// the break.
		Assert.Contains("buttons: SettingsButton, SwitchCamera, FreezeCamera, ArrowLeft, ArrowRight, ArrowUp, ArrowDown, Shoot, ReSetBall", host.Execute("show"));
	}

	// Ball in hand after a foul (the 4 hit first in 9-ball), put down on ball 5 of the rack: the white ends clear of it.
	[Fact]
	public void TheCueBallPutOnABallEndsClearOfIt()
	{
		Host host = Start(true, "click GameSettings9Ball");
		host.Execute("swipe 60 0");
		Shoot(host, 0.2f);
		Assert.Equal(Enums.GameflowMode.M_SET_FAUL, GameState.Instance.getCurrentGameFlowMode());
		foreach (string line in new[] { "slide SliderX 0.39622", "slide SliderY 0.5", "slide SliderZ 0.75952", "click SetBall" })
			host.Execute(line);
		Assert.True(Vector3.Distance(White, Game.getBallWithNumber(5).transform.position) >= 1f);
	}

	// On a phone the camera follows one finger's drag and a two-finger pinch.
	[Fact]
	public void AimsByTouchOnAPhone()
	{
		Host host = TestGame.Boot();
		Application.SetPlatform(RuntimePlatform.IPhonePlayer);
		foreach (string line in new[] { "click Play", "click Start", "wait 1", "swipe 100 0", "zoom 1" }) host.Execute(line);
		RotatingCamera view = TestGame.Find<RotatingCamera>("RotatingCamera");
		Assert.True(view.transform.forward.x > 0.1f);
		// The pinch has to bring the camera under 1 from the ball.
		Assert.True(view.ActualDistance < 1f);

		// the ball in hand, on the top view: a tap there turns the aim towards it
		host.Execute("click SwitchCamera");
		host.Execute("click ReSetBall");
		Vector3 aim = view.transform.forward;
		foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Ended })
		{
			// Began then Ended on consecutive frames is one tap; the touches are cleared after so
			// none is left for the next frame.
			Input.SetTouches(new Touch(new Vector2(200, 600), Vector2.zero, phase, 1));
			Engine.Frame();
		}
		Input.SetTouches();
		Assert.True(Vector3.Angle(aim, view.transform.forward) > 10);
	}

	[Fact]
	public void AimsWithSwipeArrowsZoomAndTheCameras()
	{
		Host host = Start(true);
		CameraController cameras = TestGame.Find<CameraController>("CameraController");
		RotatingCamera view = cameras.mainCameraScript;
		GameObject ghost = GameObject.Find("WhiteBallGhost");
		shooting shot = GameObject.Find("WhiteBall").GetComponent<shooting>();
		BallScript target = Game.balls.Single(b => b.name == shot.getFirstCollisionTargetName());
		// A ghost resting against the target has the centres 1 apart, one ball diameter.
		Assert.Equal(1f, Vector3.Distance(ghost.transform.position, target.transform.position), 2);    // ghost touches it
		Assert.Same(target.BallTexture, GameObject.Find("BallTarget").renderer.material.mainTexture);

		Vector3 line = GameObject.Find("FirstLine").transform.position;
		host.Execute("swipe 100 0");
		Assert.True(view.transform.forward.x > 0.2f);
		Assert.True(GameObject.Find("FirstLine").transform.position.x > line.x + 0.5f);    // the aiming line turns with it
		Vector3 aim = view.transform.forward;
		host.Execute("click ArrowLeft");
		Assert.True(view.transform.forward.x < aim.x);
		host.Execute("zoom 1");
		Assert.True(view.ActualDistance < 3f);

		host.Execute("click SwitchCamera");
		Assert.True(cameras.CameraY.thisCamera.enabled && !view.thisCamera.enabled);
		// The switch cycles four views: one tap gives CameraY, three more come back to the
		// rotating camera.
		for (int i = 0; i < 3; i++) host.Execute("click SwitchCamera");
		Assert.Same(view, cameras.activeCamera);

		host.Execute("click FreezeCamera");
		aim = view.transform.forward;
		host.Execute("swipe 100 0");    // looks around, the shot stays
		Assert.True(cameras.freezeCameraScript.thisCamera.enabled);
		// While frozen, the swipe turns only the freeze camera; the aiming camera's direction must
		// stay put.
		Assert.True(Vector3.Distance(aim, view.transform.forward) < 1e-4f);
		host.Execute("click FreezeCamera");
		Assert.False(cameras.FreezeCameraActive);
	}

	// The break: half power straight up the table meets the 9-ball rack's lone front ball, the 1, first: no foul,
	// the turn passes (a shot that pots nothing).
	[Fact]
	public void BreaksTheRackOnBallOne()
	{
		Host host = Start(true, "click GameSettings9Ball");
		Assert.Equal("Ball1", GameObject.Find("WhiteBall").GetComponent<shooting>().getFirstCollisionTargetName());
		Shoot(host, 0.5f);

		Assert.Null(Host.PopUpText());
		Assert.Equal(0, PlayerPrefs.GetInt("stats_fauls"));
		Assert.Equal("Player2Bar", ActiveBar());
		Assert.Equal(Enums.GameflowMode.M_AIMING, GameState.Instance.getCurrentGameFlowMode());
		// The 9 must have left its rack spot at (0, 0, 7.5), proving the break spread the rack.
		Assert.True(Vector3.Distance(Game.getBallWithNumber(9).transform.position, new Vector3(0, 0, 7.5f)) > 0.1f);
	}

	// The 10' standard table is the 8' one scaled up (as the cube tables' 10' to their 8'), with its twelve pockets
	// (the box's corners and the middles of its long edges).
	[Fact]
	public void TheStandardTenFootTableIsLarger()
	{
		Start(true, "click TableSettings", "swipe -200 0", "click TableOk");
		Assert.Equal(18.75f, Game.TableWidth);
		Assert.Equal(37.5f, Game.TableHeight);
		// 8 corners + the middles of the 4 long edges = 12.
		Assert.Equal(12, Game.Pockets.Count);
	}

	// The aiming lines as the player set them: all three (Max), the cue's short line alone, none.
	[Theory]
	[InlineData(0, true, true)]
	[InlineData(6, true, false)]
	[InlineData(7, false, false)]
	public void AimingLinesFollowTheAimingModeChosen(int taps, bool first, bool after)
	{
		List<string> lines = new List<string> { "click Player1Settings" };
		for (int i = 0; i < taps; i++) lines.Add("click AimingMode");
		lines.Add("click PlayerOk");
		Start(true, lines.ToArray());
		Assert.Equal(first, GameObject.Find("FirstLine").renderer.enabled);
		Assert.Equal(after, GameObject.Find("WhiteLine").renderer.enabled);
		Assert.Equal(after, GameObject.Find("TargetLine").renderer.enabled);
	}

	[Fact]
	public void ShootsAndALegalPotKeepsTheTurn()
	{
		Host host = Start(true);
		InLine(host);
		Game.getBallWithNumber(3).transform.position = new Vector3(6.95f, 6.95f, -2.5f);
		Game.GUIContr.setPower(2600f);    // as the CPU sets it: the bar at 0.5, read back as the same power
		Assert.Equal(2600f, Game.GUIContr.getPower(), 1);
		// The same map read the other way: 200 + 0.5 * 4800 = 2600.
		host.Execute("slide PowerSlider 0.1");    // 200 + 0.1 * 4800 = 680: 6.8 a second
		host.Execute("click Shoot");
		host.Execute("wait 0.8");    // the after-shot camera's tween (1 s), then the white rolls
		Transform camera = GameObject.Find("AfterShotCamera").transform;
		Assert.True(camera.camera.enabled && Vector3.Distance(camera.position, GameObject.Find("RotatingCamera").transform.position) > 0.3f);
		// The white can be at most the shot's 6.8 a second; the lower bound allows for slowing
		// since the shot.
		Assert.InRange(GameObject.Find("WhiteBall").rigidbody.velocity.z, 5.5f, 6.8f);
		// 0.8 + 9.7 = 10.5, the same total wait as Shoot.
		host.Execute("wait 9.7");

		Assert.Equal("popup: Well done!", Host.PopUpText());
		Assert.Equal("Player1Bar", ActiveBar());
		Assert.True(Game.getBallWithNumber(3).Pocketed);
		Assert.Contains("Shoot", host.Execute("show"));
		Assert.Equal(1, PlayerPrefs.GetInt("stats_ballHits"));
		Assert.Equal(1, PlayerPrefs.GetInt("stats_ballsPocketed"));
		// Default rules are 8-ball, so the combo lands under the 8ball key.
		Assert.Equal(1, PlayerPrefs.GetInt("stats_combo_8ball"));
		Assert.True(PlayerPrefs.GetFloat("stats_time") > 0f);
	}

	[Fact]
	public void WinningShowsThePopupSavesTheGameAndRematchSwapsTheBreak()
	{
		Host host = Start(true, "click GameSettings9Ball", "click Player2CPU");
		InLine(host, 1, 9);    // 1 then 9 into the side pocket
		Shoot(host, 0.1f);

		// About 10 s of play, so the game time reads 00 : 1x.
		Assert.StartsWith("popup: Player  1 WIN! | Game time: 00 : 1", Host.PopUpText());
		Assert.EndsWith("[PopUpCancel: Main Menu] [PopUpOk: Rematch]", Host.PopUpText());
		foreach (string key in new[] { "stats_games_9ball", "stats_won_9ball", "stats_games_CPU_9ball", "stats_won_CPU_9ball" })
			Assert.Equal(1, PlayerPrefs.GetInt(key));

		host.Execute("click PopUpOk");
		Assert.Null(Host.PopUpText());
		// The rematch hands the break to player 2 and counts as a second game started.
		Assert.Equal("Player2Bar", ActiveBar());
		Assert.Equal(2, PlayerPrefs.GetInt("stats_started_9ball"));
	}

	[Fact]
	public void InGameSettingsPauseAndResumeSavesOrCancelRestores()
	{
		Host host = Start(true);
		Assert.Equal(1f, TestGame.Find<AudioSource>("UserPreferences").volume);    // the music at its volume (first start: 1)
		host.Execute("click SettingsButton");
		Assert.True(GameState.Instance.GamePaused);
		foreach (string line in new[] { "slide BrightnessSlider 0.2", "slide SoundSlider 0.3", "slide MusicSlider 0.4", "click TableTheme", "click BallTheme" })
			host.Execute(line);
		Assert.Contains("TableTheme: Blue", Host.VisibleLabels());
		host.Execute("click Resume");
		Assert.Equal(1f, Time.timeScale);
		// Resume saves the changes made while paused; no OK is needed.
		Assert.Equal(0.2f, PlayerPrefs.GetFloat("MAIN_SETTINGS_Brightness"));
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("MAIN_SETTINGS_Sounds"));
		Assert.Equal(0.4f, PlayerPrefs.GetFloat("MAIN_SETTINGS_Music"));
		Assert.Equal(1, PlayerPrefs.GetInt("TABLE_SETTINGS_Theme"));
		Assert.Equal(1, PlayerPrefs.GetInt("TABLE_SETTINGS_BallTheme"));

		host.Execute("key Escape");    // playing: the settings
		foreach (string line in new[] { "slide BrightnessSlider 0.9", "slide MusicSlider 0.8", "click TableTheme", "click SettingsCancel", "click SettingsButton" })
			host.Execute(line);
		string shown = host.Execute("show");
		Assert.Contains("TableTheme: Blue", shown);
		Assert.Contains("sliders: BrightnessSlider=0.20, MusicSlider=0.40, SoundSlider=0.30", shown);
		// Cancel restores the brightness applied to the table, not only the slider shown.
		Assert.Equal(0.2f, Game.getBrightness());

		host.Execute("key Escape");    // paused: the exit question
		Assert.StartsWith("popup: Exit game", Host.PopUpText());
		host.Execute("click PopUpCancel");
		host.Execute("click MainMenu");
		Assert.Equal("scene2", Application.loadedLevelName);
		// Leaving for the menu from the pause must give back normal time.
		Assert.Equal(1f, Time.timeScale);
	}

	// The free version has one ball theme: Cancel in its settings restores it.
	[Fact]
	public void InGameSettingsCancelInTheFreeVersion()
	{
		MenuGUIController.LITE = true;
		try
		{
			Host host = Start(true);
			host.Execute("click SettingsButton");
			host.Execute("click SettingsCancel");
			Assert.False(GameState.Instance.GamePaused);
			Assert.Equal(TestGame.Find<MenuSettings>("UserPreferences").BallThemes[0], Game.getBallThemeTexture());
		}
		finally
		{
			// LITE is static; resetting it here keeps the free version from leaking into other
			// tests.
			MenuGUIController.LITE = false;
		}
	}

	// A ball slowing down at a constant rate: the distance it covers in a time slice, and in all until it stops.
	[Fact]
	public void ABallCoversWhatItsSpeedAllowsUntilItStops()
	{
		PhysicsHelper physic = new PhysicsHelper();
		Assert.Equal(3f, physic.getDistanceFromVelocity(4f, -2f, 1f), 4);    // 4 * 1 - 2 * 1 * 1 / 2
		Assert.Equal(4f, physic.getDistanceFromVelocity(4f, 2f, 5f), 4);     // stops after 2 s: 4 * 4 / (2 * 2)
	}

	[Fact]
	public void PKeyPausesAndResumesGameTime()
	{
		Host host = Start(true);
		host.Execute("key P");
		float paused = Time.time;
		host.Execute("wait 1");
		// Game time stands still while paused, not just the shot.
		Assert.Equal(paused, Time.time);
		host.Execute("key P");
		Assert.True(Time.time > paused);
	}
}
