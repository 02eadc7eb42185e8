/*
 * Drives the menu screens through Host text commands ("click", "slide", "key", "swipe") and checks
 * the labels, popups, PlayerPrefs values and component state that follow. Seed writes a new
 * PlayerPrefs file after Engine.Reset and returns its path, so a test can boot TestGame twice on
 * the same file and check that saved choices survive a restart. Play requires each command to
 * answer with an empty string, and Printed wraps Play to capture what the game writes to Console,
 * where lines such as "OpenURL: ..." appear.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The menu screens, played as a user types them into example/, each checked again after a restart on the same
// PlayerPrefs file.
public class MenuTests
{
	// A PlayerPrefs file holding the given key/value pairs (int, float or string).
	internal static string Seed(params object[] pairs)
	{
		// The engine is reset before the path is set, so the pairs go into a new temp file on a
		// fresh engine.
		Engine.Reset();
		PlayerPrefs.FilePath = Path.GetTempFileName();
		// Pairs are read two at a time, key then value; with an odd count, pairs[i + 1] is out of
		// range for the last key.
		for (int i = 0; i < pairs.Length; i += 2)
		{
			string key = (string)pairs[i];
			// The value's type picks the setter: Seed("stats_time", 3725.5f) goes to SetFloat, and
			// anything that is neither int nor float is cast to string.
			if (pairs[i + 1] is int) PlayerPrefs.SetInt(key, (int)pairs[i + 1]);
			else if (pairs[i + 1] is float) PlayerPrefs.SetFloat(key, (float)pairs[i + 1]);
			else PlayerPrefs.SetString(key, (string)pairs[i + 1]);
		}
		return PlayerPrefs.FilePath;
	}

	internal static Host Play(Host host, params string[] lines)
	{
		// Any non-empty reply fails the test, so queries such as show go through Host's static
		// helpers instead.
		foreach (string line in lines) Assert.Equal("", host.Execute(line));
		return host;
	}

	// What the game printed while the lines were played.
	internal static string Printed(Host host, params string[] lines)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		// The finally restores the real console even when an assertion inside Play fails, so later
		// tests do not write into this StringWriter.
		try { Play(host, lines); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	static List<string> Labels() { return Host.VisibleLabels(); }

	[Fact]
	public void Boot_AppliesTheSavedQualityAndOpensTheMenu()
	{
		TestGame.Boot(Seed("MAIN_SETTINGS_GraphicsInt", 3));
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		Assert.Equal("scene2", Application.loadedLevelName);
		Assert.Contains("Play: PLAY", Labels());
	}

	[Fact]
	public void MainMenu_PanelsSlideInAndOutEscapeGoesBackAndAsksBeforeQuitting()
	{
		Host host = TestGame.Boot();
		// Each route is "buttons clicked, comma separated > a label that panel shows";
		// "Play,TableSettings>TableOk: OK" clicks Play, then TableSettings, and expects the table
		// panel's OK.
		string[] routes = { "Settings>SettingsOk: OK", "Statistics>StatisticsBack: Back", "Credits>CreditsBack: Back",
			"Play>Start: START", "Play,TableSettings>TableOk: OK", "Play,Player1Settings>PlayerOk: OK" };
		foreach (string route in routes)
		{
			string[] path = route.Split('>')[0].Split(',');
			string shown = route.Split('>')[1];
			foreach (string button in path) Play(host, "click " + button);
			Assert.Contains(shown, Labels());
			Assert.DoesNotContain("Play: PLAY", Labels());
			// One Escape per click backs out of one panel, so a two-click route needs two Escapes
			// to reach the main menu.
			for (int i = 0; i < path.Length; i++) Play(host, "key Escape");
			Assert.DoesNotContain(shown, Labels());
			Assert.Contains("Play: PLAY", Labels());
		}
		// On the main menu itself, Escape opens the quit question instead of going back.
		Play(host, "key Escape");
		Assert.Equal("popup: Quit Game | Are you sure you want to quit? [PopUpCancel: No] [PopUpOk: Yes]", Host.PopUpText());
		Play(host, "click PopUpCancel");
		Assert.Null(Host.PopUpText());
		Assert.False(host.Finished);
		Play(host, "key Escape", "click PopUpOk");
		Assert.True(host.Finished);
	}

	[Fact]
	public void MainSettings_OkSavesCancelRestoresAndTheMusicFollows()
	{
		string prefs = Seed();
		Host host = Play(TestGame.Boot(prefs), "click Settings", "slide MusicSlider 0.3", "slide BrightnessSlider 0.8",
			"slide SoundSlider 0.6", "click SoundOff", "click High");
		AudioSource music = TestGame.Find<AudioSource>("UserPreferences");
		Assert.Equal(0.3f, music.volume, 3);
		Assert.Equal(1f, TestGame.Find<UISprite>("SoundOff").alpha);
		// The second visit changes music to 0.9 and quality to Low, then cancels, so the music
		// must fall back to the 0.3 saved by OK.
		Play(host, "click SettingsOk", "click Settings", "slide MusicSlider 0.9", "click Low", "click SettingsCancel", "click Settings");
		Assert.Equal(0.3f, music.volume, 3);
		// Run 0 checks the panel reopened in the same session; run 1 boots again on the same file,
		// so the values must come from PlayerPrefs.
		for (int run = 0; run < 2; run++)
		{
			if (run == 1) Play(TestGame.Boot(prefs), "click Settings");
			// SoundSlider reads 0.00 although it was slid to 0.6, because SoundOff was clicked
			// after it.
			Assert.Contains("sliders: BrightnessSlider=0.80, MusicSlider=0.30, SoundSlider=0.00", Host.Show());
			Assert.Contains("High: High [x]", Labels());
		}
		// The High button is stored as quality level 3.
		Assert.Equal(3, PlayerPrefs.GetInt("MAIN_SETTINGS_GraphicsInt"));
	}

	[Fact]
	public void GameSettings_ChoicesAreSavedOnStartAndShownAfterARestart()
	{
		string prefs = Seed();
		Host host = Play(TestGame.Boot(prefs), "click Play", "click GameSettings10Ball", "click Player1CPU", "click Player2CPU", "click Player2Name");
		Assert.Contains("OpenURL: http://wikipedia.org/wiki/Eight-ball", Printed(host, "click Info3DBall", "click PopUpOk"));
		Assert.Equal(Enums.Rules.TenBall, TestGame.Find<MenuSettings>("UserPreferences").Rules);
		// Start is what saves the game choices, so the next boot on this file must show them.
		Play(host, "click Start");
		Play(TestGame.Boot(prefs), "click Play");
		Assert.Contains("GameSettings10Ball: 3D Ball [x]", Labels());
		Assert.Contains("Player1Name: [CPU] Rookie", Labels());
		// One click on Player2Name moves the CPU from Rookie, which player 1 keeps, to Amateur.
		Assert.Contains("Player2Name: [CPU] Amateur", Labels());
		Assert.Contains("Player2CPU: CPU [x]", Labels());
		Assert.Equal(Enums.Rules.TenBall, TestGame.Find<MenuSettings>("UserPreferences").Rules);
	}

	[Fact]
	public void TableSettings_OkSavesAndCancelRestores()
	{
		string prefs = Seed();
		// The first visit is confirmed with TableOk; the second swipes back and changes the ball
		// theme, and TableCancel must leave the first visit's values.
		Host host = Play(TestGame.Boot(prefs), "click Play", "click TableSettings", "swipe -400 0", "click TableTheme",
			"click TableTheme", "click BallTheme", "click PocketSize", "click TableOk",
			"click TableSettings", "swipe 400 0", "click BallTheme", "click TableCancel", "click TableSettings");
		string[] saved = { "TableName: Cubic   Corner   8'", "TableTheme: Green", "PocketSize: Small", "BallTheme: Damaged" };
		foreach (string label in saved) Assert.Contains(label, Labels());
		Play(TestGame.Boot(prefs), "click Play", "click TableSettings");
		foreach (string label in saved) Assert.Contains(label, Labels());
	}

	[Fact]
	public void PlayerSettings_OkSavesAndTheValuesReachMenuSettings()
	{
		string prefs = Seed();
		Play(TestGame.Boot(prefs), "click Play", "click Player1Settings", "slide SensitivitySlider 0.9", "click Invert",
			"click AimingMode", "click AimingMode", "click AimingMode", "click AfterShotCamera", "click PlayerOk");
		for (int run = 0; run < 2; run++)
		{
			if (run == 1) Play(TestGame.Boot(prefs), "click Play", "click Player1Settings");
			MyPlayerSettings player = TestGame.Find<MenuSettings>("UserPreferences").player1;
			Assert.Equal(0.9f, player.getSensitivityLevel(), 3);
			// A ticked Invert is read back as a -1 multiplier.
			Assert.Equal(-1f, player.getInvert());
			Assert.Equal(Enums.AimingMode.ObjectShort, player.getAimingMode());
			Assert.True(player.getGlow());
			Assert.IsType<Center_Dynamic_Target>(player.AfterShotCamera);
			Assert.True(player.Fisheye);
		}
		Assert.Contains("LinerLabel: Short object line + glow", Labels());
		Assert.Contains("AfterShotLabel: Center + fisheye", Labels());
		Assert.Contains("Invert: Invert [x]", Labels());
	}

	[Fact]
	public void Statistics_ShowWhatTheGamesSavedForEachRuleSet()
	{
		// Statistics keys carry a rule-set suffix; GAME_SETTINGS_GameType makes the screen open on
		// 9-ball.
		Host host = Play(TestGame.Boot(Seed("stats_started_9ball", 5, "stats_games_9ball", 4, "stats_won_9ball", 3,
			"stats_combo_9ball", 6, "stats_won_8ball", 1, "stats_ballHits", 40, "stats_ballsPocketed", 10, "stats_fauls", 7,
			"stats_time", 3725.5f, "GAME_SETTINGS_GameType", "GameSettings9Ball")), "click Statistics");
		// Accuracy is 10 pocketed / 40 hits = 25%; 3725.5 s is 3600 + 120 + 5, shown as 1 h 2 m 5
		// s with the half second dropped.
		string[] shown = { "GameSettings9Ball: 9-Ball [x]", "GamesStartedLabel: 5", "GamesEndedLabel: 4", "GamesWonLabel: 3",
			"ComboLabel: 6", "AccuracyLabel: 25%", "FaulsLabel: 7", "TimePlayedLabel: 1 h 2 m 5 s" };
		foreach (string label in shown) Assert.Contains(label, Labels());
		Play(host, "click GameSettings8Ball");
		Assert.Contains("GamesWonLabel: 1", Labels());
		// No stats_started_8ball was seeded, so switching to 8-ball shows 0.
		Assert.Contains("GamesStartedLabel: 0", Labels());
	}

	[Fact]
	public void Credits_OpenAndClose()
	{
		Host host = Play(TestGame.Boot(), "click Credits");
		Assert.Contains("CreditsText: 3D Pool - a pool game where the balls float in a box", Labels());
		Play(host, "click CreditsBack");
		Assert.DoesNotContain("CreditsBack: Back", Labels());
		Assert.Contains("Play: PLAY", Labels());
	}

	[Fact]
	public void Links_FacebookTwitterRateUsAndGameCenterOnTheIPhone()
	{
		// The boot is done by hand instead of through TestGame.Boot, so the platform is set to
		// iPhone before Host.Boot runs.
		Engine.Reset();
		PlayerPrefs.FilePath = Path.GetTempFileName();
		Application.SetPlatform(RuntimePlatform.IPhonePlayer);
		Host host = Host.Boot();
		Assert.Contains("GameCenter: Game Center", Labels());
		string printed = Printed(host, "click Facebook", "click Twitter", "click RateUs", "click GameCenter");
		Assert.Contains("OpenURL: https://www.facebook.com/examplepoolgame", printed);
		Assert.Contains("OpenURL: https://twitter.com/ExamplePoolGame", printed);
		Assert.Contains("UniRate: the user was asked to rate the app", printed);
		Assert.Contains("GameCenter: asked to open Game Center", printed);
	}
}
