/*
 * Each test boots the game afresh with TestGame.Boot or Host.Boot, since the engine, PlayerPrefs
 * and QualitySettings hold static state that would otherwise carry over from earlier tests. The
 * tests then drive the menu through MenuTests.Play with text commands such as "click X" or "slide
 * X 0.4". They check the visible labels, sprites and sliders found by name, saved PlayerPrefs, or
 * the settings objects the menu builds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The rules the menu rests on: radio groups and check boxes, mute icons, the quality change, the
// CPU difficulty, what the player-settings choices mean, statistics figures and saved values out of range.
public class MenuRulesTests
{
	/// <summary>
	/// Entries read as "Name: text", with check boxes shown as [x] or [ ], as in "Player1HUMAN:
	/// Human [x]".
	/// </summary>
	static List<string> Labels() { return Host.VisibleLabels(); }

	[Fact]
	public void RadioButtons_KeepExactlyOneChoice()
	{
		// Ticking CPU and then Human must leave Human alone ticked, not both.
		MenuTests.Play(TestGame.Boot(), "click Play", "click Player1CPU", "click Player1HUMAN");
		Assert.Contains("Player1HUMAN: Human [x]", Labels());
		Assert.Contains("Player1CPU: CPU [ ]", Labels());
	}

	[Theory]
	[InlineData("Music")]
	[InlineData("Sound")]
	[InlineData("Brightness")]
	public void MuteIcon_MutesAndGivesBackTheLastValue(string slider)
	{
		Host host = MenuTests.Play(TestGame.Boot(), "click Settings");
		UISprite icon = TestGame.Find<UISprite>(slider + "Off");
		// Alpha 0 means the mute icon is hidden (sound up); alpha 1 means muted.
		Assert.Equal(0f, icon.alpha);    // a fresh start: up, not muted
		// The slider is set to 0.4 first, so the second click on the icon has a value to give
		// back.
		MenuTests.Play(host, "slide " + slider + "Slider 0.4", "click " + slider + "Off");
		Assert.Equal(0f, TestGame.Find<UISlider>(slider + "Slider").sliderValue);
		Assert.Equal(1f, icon.alpha);
		MenuTests.Play(host, "click " + slider + "Off");
		// Compared to 3 decimal places, so small rounding in the slider does not fail the test.
		Assert.Equal(0.4f, TestGame.Find<UISlider>(slider + "Slider").sliderValue, 3);
		Assert.Equal(0f, icon.alpha);
	}

	[Fact]
	public void Quality_ChosenOnTheDesktopIsAppliedWhenTheGameStarts()
	{
		Host host = MenuTests.Play(TestGame.Boot(), "click Settings", "click High", "click SettingsOk");
		// With High chosen on the desktop, the level stays 1 in the menu and only becomes 3 once
		// Start begins the game.
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		MenuTests.Play(host, "click Play", "click Start");
		Assert.Equal(3, QualitySettings.GetQualityLevel());
	}

	[Theory]
	[InlineData("PopUpOk", true, 3, "High")]
	[InlineData("PopUpCancel", false, 2, "Medium")]
	public void Quality_OnAndroidAsksToRestart(string answer, bool quits, int saved, string shown)
	{
		// The reset and the fresh prefs file come before the platform is set, so that Host.Boot
		// starts the menu as on Android with no saved settings.
		Engine.Reset();
		PlayerPrefs.FilePath = System.IO.Path.GetTempFileName();
		Application.SetPlatform(RuntimePlatform.Android);
		Host host = MenuTests.Play(Host.Boot(), "click Settings", "click High", "click SettingsOk");
		Assert.StartsWith("popup: Quality change", Host.PopUpText());
		MenuTests.Play(host, "click " + answer);
		// OK quits and saves 3 (High); Cancel keeps the game running with 2 (Medium), and the
		// panel reopened by the next click shows Medium.
		Assert.Equal(quits, host.Finished);
		Assert.Equal(saved, PlayerPrefs.GetInt("MAIN_SETTINGS_GraphicsInt"));
		if (!quits) MenuTests.Play(host, "click Settings");
		Assert.Equal(shown, TestGame.Find<PanelMainSettings>("MainSettingsPanel").getQualityString());
	}

	[Theory]
	[InlineData("Player2Name", 0, "[CPU] Rookie", Enums.Difficulty.rookie)]
	[InlineData("Player2Name", 3, "[CPU] Rookie", Enums.Difficulty.rookie)]
	[InlineData("Player2Settings", 2, "[CPU] Professional", Enums.Difficulty.hard)]
	public void CpuDifficulty_TapsGoRoundAndAreWhatTheGameGets(string button, int taps, string name, Enums.Difficulty difficulty)
	{
		Host host = MenuTests.Play(TestGame.Boot(), "click Play", "click Player2CPU");
		// Both buttons step the difficulty and three steps go round: 3 taps on Player2Name come
		// back to Rookie, and 2 taps on Player2Settings reach Professional.
		for (int i = 0; i < taps; i++) MenuTests.Play(host, "click " + button);
		Assert.Contains("Player2Name: " + name, Labels());
		// If PlayerOk does not show, the taps changed the difficulty instead of opening the
		// player-settings panel.
		Assert.DoesNotContain("PlayerOk: OK", Labels());
		// Switching to Human and back to CPU must keep the chosen difficulty.
		MenuTests.Play(host, "click Player2HUMAN", "click Player2CPU");
		Assert.Contains("Player2Name: " + name, Labels());
		PanelGameSettings game = TestGame.Find<PanelGameSettings>("GameSettingsPanel");    // what Start hands to MenuSettings
		Assert.False(game.getPlayer2Human());
		Assert.Equal(difficulty, game.getPlayer2Difficulty());
	}

	[Theory]
	[InlineData(7, 2, Enums.AimingMode.None, false, typeof(WhiteBall_Static_Target), false)]
	[InlineData(5, 5, Enums.AimingMode.ObjectHighlightBounceOff, true, typeof(Pocket_Dynamic_Zero), true)]
	[InlineData(8, 6, Enums.AimingMode.Max, false, typeof(Center_Dynamic_Target), false)]
	public void PlayerSettings_ChoicesMeanTheirLineAndCamera(int liner, int afterShot, Enums.AimingMode mode, bool glow, Type camera, bool fisheye)
	{
		Host host = MenuTests.Play(TestGame.Boot(), "click Play", "click Player2Settings");
		// The tap counts are steps from the menu's starting choices; each case pairs them with the
		// aiming mode, glow, camera type and fisheye that the saved player2 settings report.
		for (int i = 0; i < liner; i++) MenuTests.Play(host, "click AimingMode");
		for (int i = 0; i < afterShot; i++) MenuTests.Play(host, "click AfterShotCamera");
		MenuTests.Play(host, "click PlayerOk");
		MyPlayerSettings player = TestGame.Find<MenuSettings>("UserPreferences").player2;
		Assert.Equal(mode, player.getAimingMode());
		Assert.Equal(glow, player.getGlow());
		Assert.IsType(camera, player.AfterShotCamera);
		Assert.Equal(fisheye, player.Fisheye);
	}

	[Fact]
	public void Statistics_AccuracyWithNoShotsAndTimeUnderAMinute()
	{
		// With 0 hits, accuracy must show 0% instead of dividing by zero, and 59.9 seconds must be
		// cut down to 59 s, not rounded up to a minute.
		MenuTests.Play(TestGame.Boot(MenuTests.Seed("stats_ballHits", 0, "stats_ballsPocketed", 2, "stats_time", 59.9f)), "click Statistics");
		Assert.Contains("AccuracyLabel: 0%", Labels());
		Assert.Contains("TimePlayedLabel: 0 h 0 m 59 s", Labels());
	}

	[Theory]
	[InlineData("TABLE_SETTINGS_Theme", -2, "Play,TableSettings", "TableTheme: Classic")]
	[InlineData("TABLE_SETTINGS_BallTheme", -3, "Play,TableSettings", "BallTheme: Classic")]
	[InlineData("TABLE_SETTINGS_PocketSize", 7, "Play,TableSettings", "PocketSize: Large")]
	[InlineData("PLAYER_SETTINGS_Player1AfterShot", 42, "Play,Player1Settings", "AfterShotLabel: Center")]
	public void SavedValuesOutOfRange_ShowTheDefault(string key, int value, string buttons, string shown)
	{
		// Saved indexes below or above the options' range, such as -2 or 42, must fall back to the
		// default label instead of failing.
		Host host = TestGame.Boot(MenuTests.Seed(key, value));
		foreach (string button in buttons.Split(',')) MenuTests.Play(host, "click " + button);
		Assert.Contains(shown, Labels());
	}
}
