// What Unity does from the game's scene files: one builder a level and the prefabs the game loads. Each builder
// makes the objects the game finds by name or reads from public fields, with their components and the inspector
// wiring (button messages, slider receivers, tween callbacks). Looks and layout are not rebuilt; the game's classes
// decide what shows. Only the panel variant for the default 1024x768 screen (the iPad one) is built.
using System.Reflection;
using UnityEngine;

public static class Levels
{
	/// <summary>The table themes and ball themes the menu offers (PanelTableSettings.themeNames / ballNames).</summary>
	public static readonly string[] TableThemes = { "Classic", "Blue", "Green", "Red", "Purple", "Black" };
	public static readonly string[] BallThemes = { "Classic", "Damaged", "Neon", "Marble" };

	/// <summary>Registers every level and prefab with the engine stand-in.</summary>
	public static void Register()
	{
		Engine.RegisterLevel("boot", Boot);
		Engine.RegisterLevel("scene2", Menu);
		Engine.RegisterLevel("LoadGame", LoadGame);
		Engine.RegisterLevel("poolTable", PoolTable);
		Engine.RegisterPrefab("PocketRay", PocketRay);
		// Both prefabs are the same bare UniRate object under different names.
		Engine.RegisterPrefab("UniRateManager", () => Make("UniRateManager").AddComponent<UniRate>().gameObject);
		Engine.RegisterPrefab("UniRateManagerLite", () => Make("UniRateManagerLite").AddComponent<UniRate>().gameObject);
		Engine.RegisterPrefab("ChartboostController", () => Make("ChartboostController"));
	}

	// ---------------------------------------------------------------- levels

	/// <summary>The boot level: the saved graphics quality, then the menu.</summary>
	public static void Boot()
	{
		Make("StartGame").AddComponent<StartGameController>();
	}

	/// <summary>"scene2": the menu.</summary>
	public static void Menu()
	{
		GameObject prefs = UserPreferences("UserPreferences");
		// The preferences object survives the level load, so the choices made in the menu reach
		// the table.
		Object.DontDestroyOnLoad(prefs);

		MenuGUIController menu = Make("MenuGUIController").AddComponent<MenuGUIController>();
		GameObject c = menu.gameObject;
		menu.UserPreferences = prefs;

		ChoosePanelForDeviceMenu choose = Make("ChoosePanelForDevice").AddComponent<ChoosePanelForDeviceMenu>();
		menu.ChoosePanelForDevice = choose.gameObject;
		MenuPanels panels = Make("Panel_IPad").AddComponent<MenuPanels>();
		choose.Panel_IPad = panels.gameObject;
		GameObject ui = UIRoot(panels.gameObject, "Camera");
		ui.GetComponent<Camera>().enabled = false;
		GameObject anchor = Make("Anchor", ui);

		panels.MenuBackground = Panel<UIPanel>(anchor, "MenuBackground").gameObject;

		PanelMainMenu main = Panel<PanelMainMenu>(anchor, "MainMenuPanel");
		panels.MainMenu = main.gameObject;
		main.Title = Label(main, "Title", "3D POOL");
		main.SubTitle = Label(main, "SubTitle", "Pool in three dimensions");
		main.play = Button(main, "Play", c, "mainMenuStart", "PLAY");
		// The button and its label field are the same object, since the button carries its own
		// caption.
		main.tutorial = main.labelTutorial = Button(main, "Tutorial", c, "openTutorial", "Tutorial");
		main.settings = main.labelSettings = Button(main, "Settings", c, "openMainSettings", "Settings");
		main.statistic = main.labelStatistic = Button(main, "Statistics", c, "statisticsStart", "Statistics");
		main.credits = main.labelCredits = Button(main, "Credits", c, "creditsStart", "Credits");
		main.facebook = Button(main, "Facebook", c, "faceBookMessage", "Facebook");
		main.tweeter = Button(main, "Twitter", c, "twitterMessage", "Twitter");
		main.rateUs = Button(main, "RateUs", c, "rateUsMessage", "Rate us");
		main.BuyFull = Button(main, "BuyFull", c, "buyFullFromMenu", "Buy the full version");
		main.GameCenter = Button(main, "GameCenter", c, "gameCenterMessage", "Game Center");
		main.GameCenter.AddComponent<GameCenter>();    // the plug-in sits on its button (MenuGUIController.Start)
		Fill(main);

		PanelGameSettings game = Panel<PanelGameSettings>(anchor, "GameSettingsPanel");
		panels.GameSettings = game.gameObject;
		game.back = Button(game, "GameSettingsBack", c, "gameSettingsBack", "Back");
		game.game8Ball = CheckBox(game, "GameSettings8Ball", c, "choose8Ball", "8-Ball");
		game.game9Ball = CheckBox(game, "GameSettings9Ball", c, "choose9Ball", "9-Ball");
		game.game10Ball = CheckBox(game, "GameSettings10Ball", c, "choose10Ball", "3D Ball");
		game.GameTypeRadio = Radio(game, "GameTypeRadio", game.game8Ball, game.game9Ball, game.game10Ball);
		game.Info8Ball = Button(game, "Info8Ball", c, "info8Ball", "?");
		game.Info9Ball = Button(game, "Info9Ball", c, "info9Ball", "?");
		game.Info3DBall = Button(game, "Info3DBall", c, "info3DBall", "?");
		// The empty caption keeps the name button out of `show` until a name is written into it.
		game.Player1Name = Button(game, "Player1Name", c, "player1NameTap", "");
		game.Player1Human = CheckBox(game, "Player1HUMAN", c, "player1HUMAN", "Human");
		game.Player1CPU = CheckBox(game, "Player1CPU", c, "player1CPU", "CPU");
		game.Player1Radio = Radio(game, "Player1Radio", game.Player1Human, game.Player1CPU);
		game.Player1Settings = ImageButton(game, "Player1Settings", c, "showPlayer1Settings", "SETTINGS ON");
		game.Player2Name = Button(game, "Player2Name", c, "player2NameTap", "");
		game.Player2Human = CheckBox(game, "Player2HUMAN", c, "player2HUMAN", "Human");
		game.Player2CPU = CheckBox(game, "Player2CPU", c, "player2CPU", "CPU");
		game.Player2Radio = Radio(game, "Player2Radio", game.Player2Human, game.Player2CPU);
		game.Player2Settings = ImageButton(game, "Player2Settings", c, "showPlayer2Settings", "SETTINGS ON");
		game.TableSettings = Button(game, "TableSettings", c, "tableSettingsStart", "Table settings");
		game.Play = Button(game, "Start", c, "startGameLoad", "START");
		Fill(game);

		PanelTableSettings table = Panel<PanelTableSettings>(anchor, "TableSettingsPanel");
		panels.TableSettings = table.gameObject;
		GameObject t = table.gameObject;
		table.themeNames = TableThemes;
		table.ballNames = BallThemes;
		table.TableCamera = Make("TableCamera", t);
		table.TableCamera.AddComponent<Camera>().enabled = false;
		table.TableGridPanel = Make("TableGridPanel", t);
		table.TableGridPanel.AddComponent<UIPanel>();
		table.Grid = Make("Grid", table.TableGridPanel);
		string[] tables = { "TableNormal", "TableNormal_Large", "TableCube_Corner", "TableCube_Corner_Large", "TableCube_Side", "TableCube_Side_Large" };
		for (int i = 0; i < tables.Length; i++)
		{
			// previews 200 apart in the scrolled grid; hidden ones move away in depth only, so the one nearest to the
			// clip centre stays the same while the panel is out
			GameObject preview = Part(table.Grid, tables[i], new Vector3(200 * i, 0, 0));
			preview.GetComponent<GUIAnimation>().hideOffset = new Vector3(0, 0, 2000);
			Make("Locked", preview).AddComponent<UILabel>().text = "Locked";
			// The field name is the preview's name, so each entry must be a public field of
			// PanelTableSettings.
			Set(table, tables[i], preview);
		}
		table.Grid.AddComponent<UICenterOnChild>();
		table.TableNameLabel = Label(table, "TableName", "");
		// These three send to the table panel itself, not to the menu controller.
		table.tableThemeButton = Button(table, "TableTheme", t, "changeTheme", "");
		table.pocketSizeButton = Button(table, "PocketSize", t, "changeSize", "");
		table.ballTypeButton = Button(table, "BallTheme", t, "changeBalls", "");
		table.Theme = Part(table, "Theme");
		Make("Preview", table.Theme).AddComponent<UITexture>();
		table.ButtonOK = Button(table, "TableOk", c, "tableSettingsOk", "OK");
		table.ButtonCANCEL = Button(table, "TableCancel", c, "tableSettingsCancel", "Cancel");
		Fill(table);

		PanelPlayerSettings player = Panel<PanelPlayerSettings>(anchor, "PlayerSettingsPanel");
		panels.PlayerSettingsPanel = player.gameObject;
		GameObject p = player.gameObject;
		player.PlayerName = Label(player, "PlayerName", "");
		player.SensitivityBar = Label(player, "SensitivityBar", "Sensitivity");
		// With no receiver, moving this slider sends no message.
		player.SensitivitySlider = Slider(player, "SensitivitySlider", null, null);
		player.invert = CheckBox(player, "Invert", null, null, "Invert", 0, 0, "INVERT ON", "INVERT OFF");
		player.invert.GetComponent<ButtonCheckBox>().activeSprite = 0;    // sprite 0 = inverted (PanelPlayerSettings.getInvert)
		player.invert.GetComponent<ButtonCheckBox>().inActiveSprite = 1;
		player.QuestionMark = Button(player, "InvertInfo", c, "showInvertInfo", "?");
		player.AimingModeBar = Label(player, "AimingModeBar", "Aiming line");
		player.AimingMode = TextureBox(player, "AimingMode", p, "switchLinerLabel", "Liner/",
			"Max", "Max + glow", "Short object line", "Short object line + glow", "In and out", "In and out + glow", "Short cue line", "None");
		player.LinerLabel = Label(player, "LinerLabel", "");
		player.AfterShotCameraBar = Label(player, "AfterShotCameraBar", "After-shot camera");
		player.AfterShotCamera = TextureBox(player, "AfterShotCamera", p, "switchAfterShotLabel", "AfterShot/",
			"Center", "Center + fisheye", "Cue ball", "Cue ball + fisheye", "Pocket", "Pocket + fisheye");
		player.AfterShotLabel = Label(player, "AfterShotLabel", "");
		player.Ok = Button(player, "PlayerOk", c, "playerSettingsOk", "OK");
		player.Cancel = Button(player, "PlayerCancel", c, "playerSettingsCancel", "Cancel");
		Fill(player);

		PanelMainSettings settings = Panel<PanelMainSettings>(anchor, "MainSettingsPanel");
		panels.MainSettings = settings.gameObject;
		settings.MenuSettings = prefs;
		settings.SettingsName = Label(settings, "SettingsName", "Settings");
		settings.GraphicsBar = Label(settings, "GraphicsBar", "Graphics");
		settings.GraphicsLow = CheckBox(settings, "Low", null, null, "Low");
		settings.GraphicsMedium = CheckBox(settings, "Medium", null, null, "Medium");
		settings.GraphicsHeight = CheckBox(settings, "High", null, null, "High");
		settings.GraphicsRadio = Radio(settings, "GraphicsRadio", settings.GraphicsLow, settings.GraphicsMedium, settings.GraphicsHeight);
		SliderSettings(settings, settings.gameObject);
		settings.Ok = Button(settings, "SettingsOk", c, "mainSettingsOk", "OK");
		settings.Cancel = Button(settings, "SettingsCancel", c, "mainSettingsCancel", "Cancel");
		Fill(settings);

		PanelStatistics stats = Panel<PanelStatistics>(anchor, "StatisticsPanel");
		panels.Statistics = stats.gameObject;
		GameObject s = stats.gameObject;
		// These check boxes send to the statistics panel, not to the menu controller.
		stats.Game8Ball = CheckBox(stats, "GameSettings8Ball", s, "choose8Ball", "8-Ball");
		stats.Game9Ball = CheckBox(stats, "GameSettings9Ball", s, "choose9Ball", "9-Ball");
		stats.Game10Ball = CheckBox(stats, "GameSettings10Ball", s, "choose10Ball", "3D Ball");
		stats.GameTypeRadio = Radio(stats, "GameTypeRadio", stats.Game8Ball, stats.Game9Ball, stats.Game10Ball);
		// The entries are pairs of field name and caption, and the field name is also the object
		// name. So "Fauls" is captioned "Fouls" and "WhiteBallHits" is captioned "Shots".
		string[] counters = { "Accuracy", "Accuracy", "TimePlayed", "Time played", "Fauls", "Fouls", "BallsPocketed", "Balls pocketed",
			"WhiteBallHits", "Shots", "GamesStarted", "Games started", "GamesEnded", "Games finished", "GamesWon", "Games won", "Combo", "Best combo" };
		for (int i = 0; i < counters.Length; i += 2)
		{
			GameObject caption = Label(stats, counters[i], counters[i + 1]);
			Set(stats, counters[i], caption);
			GameObject value = Make(counters[i] + "Label", caption);    // the value, sliding with its caption
			value.AddComponent<UILabel>();
			// "Accuracy" gives AccuracyLabel; both it and its caption must be public fields of
			// PanelStatistics.
			Set(stats, counters[i] + "Label", value);
		}
		stats.BackButton = Button(stats, "StatisticsBack", c, "statisticsBack", "Back");
		Fill(stats);

		PanelCredits credits = Panel<PanelCredits>(anchor, "CreditsPanel");
		panels.Credits = credits.gameObject;
		credits.Label = Label(credits, "CreditsText", "3D Pool - a pool game where the balls float in a box");
		credits.BackButton = Button(credits, "CreditsBack", c, "creditsBack", "Back");
		Fill(credits);

		panels.PopUp = PopUpPanel(anchor, "PopUp").gameObject;

		PanelBuyFull buy = Panel<PanelBuyFull>(anchor, "BuyFullPanel");
		buy.GetComponent<UIPanel>().enabled = true;    // shown through its camera, which only the LITE build turns on
		menu.BuyFullPanel = buy.gameObject;
		buy.Text = Label(buy, "BuyFullText", "");
		buy.Buy = Button(buy, "BuyFullBuy", c, "buyFull", "Buy");
		buy.Cancel = Button(buy, "BuyFullCancel", c, "closeBuyFull", "Not now");
		buy.Buy.AddComponent<UIButton>();
		buy.Cancel.AddComponent<UIButton>();
		Fill(buy);
	}

	/// <summary>"LoadGame": the loading screen, whose script keeps itself and loads the table.</summary>
	public static void LoadGame()
	{
		Make("LoadingLevel").AddComponent<StartGameScript>();
	}

	/// <summary>"poolTable": the table, its controllers, cameras and the in-game GUI.</summary>
	public static void PoolTable()
	{
		// Creation order is Awake order: lights and cameras before GameController (it sizes them), GameController
		// before the after-shot camera and the GUI panels (they read its balls, pockets and rules). Adding order is
		// Start order: PlayGUI (dummy player data, button areas; no aim yet, so no ball to look up for the player
		// index -1), CameraController (first aim), TurnController (first turn), BaseMoveController (button areas).
		MenuSettings defaults = UserPreferences("DefaultUserPreferences").GetComponent<MenuSettings>();
		defaults.Themes = TableThemes;
		defaults.BallThemes = BallThemes;
		defaults.TableTheme = TableThemes[0];
		defaults.BallTheme = BallThemes[0];
		defaults.PocketSize = "L";

		GameObject white = Make("WhiteBall", null, new Vector3(0, 0, -7.5f));
		white.tag = "biala";
		white.layer = 11;    // the layer its own casts (WhiteBallScript, AIController: ~(1<<11)) leave out
		white.AddComponent<SphereCollider>().radius = 0.5f;
		white.AddComponent<MeshRenderer>();
		white.AddComponent<Rigidbody>();
		WhiteBallScript whiteScript = white.AddComponent<WhiteBallScript>();
		shooting shot = white.AddComponent<shooting>();
		whiteScript.shootingScript = shot;
		shot.ballScript = whiteScript;
		GameObject ghost = Make("WhiteBallGhost");    // the aiming ghost: drawn only, no collider
		ghost.AddComponent<MeshRenderer>();
		ghost.AddComponent<BallScript>();
		shot.whiteBallGhost = ghost;
		shot.firstLine = Make("FirstLine");    // the aiming lines: drawn only, placed by shooting
		shot.whiteLine = Make("WhiteLine");
		shot.targetLine = Make("TargetLine");
		foreach (GameObject line in new GameObject[] { shot.firstLine, shot.whiteLine, shot.targetLine }) line.AddComponent<MeshRenderer>();
		Make("afterShotBallTarget");

		GameObject bars = Make("WoodenBars");
		// Four lights sit at height 9 on the corners x = ±8, z = ±10. Lights 0 and 1 are at z -10
		// and lights 2 and 3 at z 10; even-numbered lights are at x -8.
		for (int i = 0; i < 4; i++) Make("Point light", bars, new Vector3(i % 2 == 0 ? -8 : 8, 9, i < 2 ? -10 : 10)).AddComponent<Light>().intensity = 0.5f;
		bars.AddComponent<WoodenBars>();
		bars.AddComponent<RandomFlare>().flare = new Flare();

		Make("ObjectInitializer").AddComponent<ObjectInitializer>();

		TweenRotation cameraTween = Make("CameraTween").AddComponent<TweenRotation>();
		RotatingCamera rotating = Camera<RotatingCamera>("RotatingCamera", new Vector3(0, 0, -10));
		rotating.target = white.transform;
		rotating.tweenController = cameraTween.gameObject;
		FreezeCamera freeze = Camera<FreezeCamera>("FreezeCameraView", Vector3.zero);    // not "FreezeCamera": a tap on that name is for the HUD button
		freeze.rotCamera = rotating;
		OrthoCamera[] side = new OrthoCamera[3];
		string[] axes = { "x", "y", "z" };
		for (int i = 0; i < 3; i++)
		{
			side[i] = Camera<OrthoCamera>("Camera" + axes[i].ToUpperInvariant(), Vector3.zero);
			side[i].axis = axes[i];
			side[i].tag = "sideCamera";
			side[i].GetComponent<Camera>().orthographic = true;
		}
		side[0].transform.rotation = Quaternion.Euler(0, 90, 0);    // from -x, looking along +x
		side[1].transform.rotation = Quaternion.Euler(90, 0, 0);    // from above, looking down
		// CameraZ keeps the default rotation and looks along +z. The pocket camera made here is
		// handed to the after-shot camera below.
		Camera pocketCamera = Camera<LookAtTargetAdvanced>("PocketCamera", Vector3.zero).GetComponent<Camera>();

		GameController game = Make("GameController").AddComponent<GameController>();

		AfterShotCamera afterShot = Camera<AfterShotCamera>("AfterShotCamera", Vector3.zero);
		afterShot.pocketCamera = pocketCamera;
		afterShot.gameObject.AddComponent<TweenPosition>();
		afterShot.gameObject.AddComponent<LookAtTargetAdvanced>();

		PlayGUI gui = Make("GUIController").AddComponent<PlayGUI>();
		CameraController cameras = Make("CameraController").AddComponent<CameraController>();
		// When the camera tween finishes, it calls endMainCameraTween on the camera controller.
		cameraTween.eventReceiver = cameras.gameObject;
		cameraTween.callWhenFinished = "endMainCameraTween";
		TurnController turn = Make("TurnController").AddComponent<TurnController>();
		ChoosePanelForDevice choose = Make("ChoosePanelForDevice").AddComponent<ChoosePanelForDevice>();
		gui.choosePanelForDevice = choose.gameObject;
		GameGUIControll hud = GameGUI(gui, choose);

		AIController ai = Make("AIController").AddComponent<AIController>();
		// This controller shares the CameraController object but is added after AIController,
		// which keeps it last in Start order.
		BaseMoveController move = cameras.gameObject.AddComponent<BaseMoveController>();

		game.CameraContr = cameras;
		game.TC = turn;
		game.GUIContr = gui;

		cameras.mainCamera = rotating.gameObject;
		cameras.mainCameraScript = rotating;
		cameras.freezeCameraScript = freeze;
		cameras.CameraX = side[0];
		cameras.CameraY = side[1];
		cameras.CameraZ = side[2];
		cameras.afterShotCamera = afterShot;
		cameras.shootingScript = shot;
		shot.mainCamera = rotating;
		shot.gui = gui;
		cameras.GUIContr = gui;
		cameras.TC = turn;

		turn.whiteBall = white;
		turn.CameraContr = cameras;
		turn.GameContr = game;
		turn.mainCamera = rotating;
		turn.AIC = ai;

		gui.TC = turn;
		gui.CC = cameras;
		gui.GameContr = game;
		gui.AIC = ai;
		gui.PanelTutorial = hud.TutorialPanel.gameObject;

		ai.GC = game;
		ai.TC = turn;
		ai.CC = cameras;
		ai.GUIContr = gui;
		ai.mainCamera = rotating;
		ai.shootingScript = shot;

		move.CameraControlScript = cameras;
		move.GUIcontrol = gui.gameObject;
	}

	// ---------------------------------------------------------------- the in-game GUI

	// "MainGUI" (UI camera, far from the table so its colliders never meet the balls) holds the iPad variant of
	// the HUD, whose direct children are the panels ChoosePanelForDevice enables, and the popup.
	static GameGUIControll GameGUI(PlayGUI gui, ChoosePanelForDevice choose)
	{
		GameObject g = gui.gameObject;
		GameObject main = UIRoot(null, "MainGUI");
		main.transform.position = new Vector3(0, 10000, 0);
		main.GetComponent<Camera>().enabled = false;
		main.GetComponent<UICamera>().enabled = false;
		GameObject ipad = Make("Panel_IPad", main);
		GameGUIControll hud = ipad.AddComponent<GameGUIControll>();
		choose.Panel_IPad = ipad;
		hud.guiCamera = main.GetComponent<Camera>();

		GamePanel panel = Panel<GamePanel>(ipad, "GamePanel");
		hud.GamePanel = panel.GetComponent<UIPanel>();
		panel.settings = Button(panel, "SettingsButton", g, "showSettings", "", -460, 340);
		panel.camera = CheckBox(panel, "SwitchCamera", g, "switchCamera", "", -440, 330, "CAMERA", "CAMERA Y", "CAMERA X", "CAMERA Z");
		panel.freezeCamer = CheckBox(panel, "FreezeCamera", g, "freezeCamera", "", -440, 0, "FREEZE ON", "FREEZE OFF");
		string[] arrows = { "arrowLeft", "arrowRight", "arrowUp", "arrowDown" };
		for (int i = 0; i < arrows.Length; i++)
		{
			// The object name capitalizes the method name, "arrowLeft" as "ArrowLeft", while the
			// field keeps "arrowLeft".
			GameObject arrow = Button(panel, arrows[i].Substring(0, 1).ToUpperInvariant() + arrows[i].Substring(1), g, arrows[i], "", -420 + 40 * i, -300);
			Make("Sprite", arrow).AddComponent<UISprite>();
			// Each arrow carries two messages: its own method on press and releaseArrows on
			// release.
			arrow.GetComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnPress;
			Message(arrow, g, "releaseArrows").trigger = UIButtonMessage.Trigger.OnRelease;
			Set(panel, arrows[i], arrow);
		}
		panel.powerSlider = Slider(panel, "PowerSlider", g, "changePower", 440, -100);
		panel.powerSlider.GetComponent<BoxCollider>().size = new Vector3(60, 400, 1);
		panel.powerShot = Button(panel, "Shoot", g, "shoot", "SHOOT", 440, -330);
		panel.Player1Bar = ImageButton(panel, "Player1Bar", null, null, "PLAYER UNACTIVE");
		panel.Player2Bar = ImageButton(panel, "Player2Bar", null, null, "PLAYER UNACTIVE");
		panel.Player1Name = Label(panel, "Player1Name", "");
		panel.Player2Name = Label(panel, "Player2Name", "");
		panel.Player1BallType = Part(panel, "Player1BallType");
		panel.Player2BallType = Part(panel, "Player2BallType");
		panel.BallTarget = Part(panel, "BallTarget");
		Make("Ball", panel.BallTarget).AddComponent<MeshRenderer>();
		panel.BallTarget.AddComponent<MeshRenderer>();
		panel.FaulSign = Part(panel, "FaulSign");
		panel.FaulSign.GetComponent<UISprite>().alpha = 0;
		panel.BallHolders = Part(panel, "BallHolders");
		BallHolders holders = panel.BallHolders.AddComponent<BallHolders>();
		holders.Player1Holder = Make("Player1Holder", panel.BallHolders);
		holders.Player2Holder = Make("Player2Holder", panel.BallHolders);
		for (int i = 0; i < 10; i++)
		{
			Make("Slot", holders.Player1Holder).AddComponent<UISprite>().alpha = 0;
			Make("Slot", holders.Player2Holder).AddComponent<UISprite>().alpha = 0;
		}
		Fill(panel);
		// panel.crosshair is made by Fill above, not wired by hand. This child must therefore come
		// after Fill; before it, the null parent would put it at the scene root.
		GameObject crossHair = Make("CrossHair", panel.crosshair);
		hud.crossHair = crossHair.AddComponent<UISlicedSprite>();
		hud.powerSlider = panel.powerSlider;
		hud.freezeCameraButton = panel.freezeCamer;
		hud.cameraButton = panel.camera;
		hud.settingsButton = panel.settings;
		hud.arrows = panel.arrowLeft;
		hud.Balltarget = panel.BallTarget;

		BallReSetPanel reset = Panel<BallReSetPanel>(ipad, "ReSetBallPanel");
		hud.reSetBallPanel = reset.GetComponent<UIPanel>();
		reset.ReSetBall = Button(reset, "ReSetBall", g, "reSetBall", "Move cue ball", -300, 330);

		BallSetPanel set = Panel<BallSetPanel>(ipad, "BallSetPanel");
		hud.BallSetPanel = set.GetComponent<UIPanel>();
		string[] thumbs = { "GreenThumb", "RedThumb", "BlueThumb" };
		for (int i = 0; i < 3; i++)
		{
			// i from 0 to 2 gives axes X, Y and Z, with sliders at x -200, 0 and 200. Each thumb
			// travels 160 units; the X thumb moves from -280 to -120.
			string axis = "XYZ".Substring(i, 1);
			Set(set, "Slider" + axis, Slider(set, "Slider" + axis, g, "getBallSetSlider" + axis, -200 + 200 * i, -320));
			GameObject thumb = Part(set.gameObject, thumbs[i], new Vector3(-280 + 200 * i, -320, 0));
			thumb.AddComponent<SliderThumb>().maxValuePosition = new Vector3(-120 + 200 * i, -320, 0);
			Set(set, thumbs[i], thumb);
		}
		set.SetBall = Button(set, "SetBall", g, "setBall", "SET BALL", 400, -320);
		choose.SetBall = set.SetBall;

		GameSettings settings = Panel<GameSettings>(ipad, "SettingsPanel");
		hud.Settings = settings.GetComponent<UIPanel>();
		settings.SettingsName = Label(settings, "SettingsName", "Settings");
		settings.switchTableTheme = Button(settings, "TableTheme", g, "switchTableTheme", "");
		settings.switchBallTheme = Button(settings, "BallTheme", g, "switchBallTheme", "");
		SliderSettings(settings, g);
		settings.Resume = Button(settings, "Resume", g, "settingsResume", "Resume");
		settings.Cancel = Button(settings, "SettingsCancel", g, "settingsCancel", "Cancel");
		settings.MainMenu = Button(settings, "MainMenu", g, "backToMenu", "Main menu");
		Fill(settings);

		GameObject tutorialCamera = Make("TutorialCamera", main);    // turned on by PlayGUI in the tutorial only
		tutorialCamera.AddComponent<Camera>().enabled = false;
		TutorialInfoPanel tutorial = Panel<TutorialInfoPanel>(tutorialCamera, "TutorialPanel");
		hud.TutorialPanel = tutorial.GetComponent<UIPanel>();
		tutorial.Label = Make("TutorialStep", tutorial.gameObject);
		tutorial.Label.AddComponent<UILabel>().text = "Step : 1 / 9";    // as authored; TutorialInfoPanel rewrites it from step 2
		// A tappable "?" with a collider that sends tutorialPopupInfo to the GUI controller.
		Message(Make("TutorialInfo", tutorial.gameObject, Vector3.zero, true), g, "tutorialPopupInfo").gameObject.AddComponent<UILabel>().text = "?";

		// Panel<UIPanel> returns the disabled UIPanel itself.
		hud.BuyFull = Panel<UIPanel>(ipad, "BuyFull");

		choose.Popup_Ipad = PopUpPanel(ipad, "Popup_Ipad").gameObject;
		return hud;
	}

	// ---------------------------------------------------------------- parts shared by the menu and the table

	/// <summary>
	/// The object that carries the player's choices from the menu to the table ("UserPreferences"; the table
	/// level also has a "DefaultUserPreferences" for when it is started alone): MenuSettings and the music source.
	/// </summary>
	public static GameObject UserPreferences(string name)
	{
		GameObject go = Make(name);
		go.AddComponent<MenuSettings>();
		go.AddComponent<AudioSource>();
		return go;
	}

	/// <summary>A popup panel (PopUp with its window, title, text, background and Ok/Cancel buttons).</summary>
	static PopUp PopUpPanel(GameObject parent, string name)
	{
		PopUp popup = Panel<PopUp>(parent, name);
		popup.Window = Make("Window", popup.gameObject);
		popup.Background = Make("PopUpBackground", popup.Window);
		Make("Sprite", popup.Background).AddComponent<UISprite>();    // PopUp scales the sprite and sizes the collider to it
		popup.Background.AddComponent<BoxCollider>();
		popup.Title = Make("PopUpTitle", popup.Window);
		popup.Title.AddComponent<UILabel>();
		Make("TitleBar", popup.Title).AddComponent<UISprite>();
		popup.Text = Make("PopUpText", popup.Window);
		popup.Text.AddComponent<UILabel>();
		popup.Cancel = Make("PopUpCancel", popup.Window);
		popup.Ok = Make("PopUpOk", popup.Window);
		foreach (GameObject go in new GameObject[] { popup.Background, popup.Title, popup.Text }) go.AddComponent<Animation>();
		foreach (GameObject button in new GameObject[] { popup.Cancel, popup.Ok })
		{
			// The colliders let Host list these buttons as usable, and their captions are the
			// child labels.
			button.AddComponent<BoxCollider>();
			Make("Background", button).AddComponent<UISprite>();
			Make("Label", button).AddComponent<UILabel>();
		}
		return popup;
	}

	// Brightness, music and sound: a caption, the slider (to receiver.On<X>Change in the menu, PlayGUI.switch<X> in
	// the game), its front and the mute icon (tap: the panel's disable<X>).
	static void SliderSettings(MonoBehaviour panel, GameObject receiver)
	{
		// The menu passes the panel itself as receiver and the game passes the GUI controller, so
		// comparing the two picks the method names.
		bool inGame = receiver != panel.gameObject;
		string[] names = { "Brightness", "Music", "Sound" };
		string[] game = { "switchLight", "switchMusic", "switchSound" };
		for (int i = 0; i < names.Length; i++)
		{
			string n = names[i];
			// Field names are built from the setting. For "Music" they are MusicBar,
			// MusicBarSlider, MusicBarSliderFront and DisabledMusic, on objects MusicBar,
			// MusicSlider, MusicSliderFront and MusicOff.
			Set(panel, n + "Bar", Label(panel, n + "Bar", n));
			Set(panel, n + "BarSlider", Slider(panel, n + "Slider", receiver, inGame ? game[i] : "On" + n + "Change"));
			Set(panel, n + "BarSliderFront", Part(panel, n + "SliderFront"));
			// The null caption makes the mute icon a sprite, and its tap always goes to the panel,
			// never to the receiver.
			Set(panel, "Disabled" + n, Button(panel, n + "Off", panel.gameObject, "disable" + n, null));
		}
	}

	static GameObject PocketRay()
	{
		PocketRay ray = Make("PocketRay").AddComponent<PocketRay>();
		ray.plane1 = Make("Plane1", ray.gameObject);
		ray.plane2 = Make("Plane2", ray.gameObject);
		ray.cylinder = Make("Cylinder", ray.gameObject);
		// All three pieces start with their renderers off.
		foreach (GameObject go in new GameObject[] { ray.plane1, ray.plane2, ray.cylinder }) go.AddComponent<MeshRenderer>().enabled = false;
		return ray.gameObject;
	}

	// ---------------------------------------------------------------- small helpers

	/// <summary>A GameObject, under parent when given, at a local position.</summary>
	public static GameObject Make(string name, GameObject parent = null, Vector3 position = default(Vector3), bool collider = false)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		// The position is set after parenting, so it is relative to the parent; without a parent
		// it is a world position.
		go.transform.localPosition = position;
		if (collider) go.AddComponent<BoxCollider>();
		return go;
	}

	// The camera with NGUI's event system over a UI tree (orthographic, one unit a pixel).
	static GameObject UIRoot(GameObject parent, string name)
	{
		GameObject go = Make(name, parent);
		Camera camera = go.AddComponent<Camera>();
		camera.orthographic = true;
		// Half the screen height as the orthographic size makes one unit a pixel; a 768-pixel
		// screen gives 384.
		camera.orthographicSize = Screen.height / 2f;
		go.AddComponent<UICamera>();
		return go;
	}

	// A panel: its UIPanel authored disabled (the game enables the variant it picks) and its script.
	static T Panel<T>(GameObject parent, string name) where T : MonoBehaviour
	{
		GameObject go = Make(name, parent);
		UIPanel panel = go.AddComponent<UIPanel>();
		panel.enabled = false;
		// When T is UIPanel, the panel just added is returned instead of a second UIPanel. The
		// cast goes through MonoBehaviour because a generic T cannot be cast from UIPanel
		// directly.
		return typeof(T) == typeof(UIPanel) ? (T)(MonoBehaviour)panel : go.AddComponent<T>();
	}

	// An element of a panel that slides in and out (GUIAnimation), drawn as a sprite.
	static GameObject Part(Component panel, string name, float x = 0, float y = 0)
	{
		return Part(panel.gameObject, name, new Vector3(x, y, 0));
	}

	static GameObject Part(GameObject parent, string name, Vector3 position = default(Vector3))
	{
		GameObject go = Make(name, parent, position);
		go.AddComponent<UISprite>();
		go.AddComponent<GUIAnimation>();
		return go;
	}

	static GameObject Label(Component panel, string name, string text)
	{
		GameObject go = Make(name, panel.gameObject);
		go.AddComponent<UILabel>().text = text;
		go.AddComponent<GUIAnimation>();
		return go;
	}

	// A button: collider, caption (a label, or a sprite when caption is null), slide animation and its message.
	static GameObject Button(Component panel, string name, GameObject target, string method, string caption, float x = 0, float y = 0)
	{
		GameObject go = Make(name, panel.gameObject, new Vector3(x, y, 0), true);
		// A null caption gives a sprite. An empty caption gives a label with no text, which `show`
		// leaves out until text is written into it.
		if (caption != null) go.AddComponent<UILabel>().text = caption;
		else go.AddComponent<UISprite>();
		go.AddComponent<GUIAnimation>();
		// A null method adds no message, which lets CheckBox and TextureBox add their own
		// component before the message.
		if (method != null) Message(go, target, method);
		return go;
	}

	static UIButtonMessage Message(GameObject button, GameObject target, string method)
	{
		UIButtonMessage message = button.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = method;
		return message;
	}

	// A button with an atlas image (UIImageButton + the sprite child it drives).
	static GameObject ImageButton(Component panel, string name, GameObject target, string method, string sprite)
	{
		// Without a method, the image button is a plain sliding element with no collider, so it
		// cannot be tapped.
		GameObject go = method == null ? Part(panel.gameObject, name) : Button(panel, name, target, method, "");
		UIImageButton image = go.AddComponent<UIImageButton>();
		image.normalSprite = image.hoverSprite = image.pressedSprite = sprite;
		Make("Sprite", go).AddComponent<UISprite>().spriteName = sprite;
		return go;
	}

	// A check box (sprites "<NAME> OFF"/"<NAME> ON" unless given): its ButtonCheckBox comes before the message, so
	// the receiver sees the new state.
	static GameObject CheckBox(Component panel, string name, GameObject target, string method, string caption, float x = 0, float y = 0, params string[] sprites)
	{
		GameObject go = Button(panel, name, null, null, caption, x, y);
		UIImageButton image = go.AddComponent<UIImageButton>();
		Make("Sprite", go).AddComponent<UISprite>();
		ButtonCheckBox box = go.AddComponent<ButtonCheckBox>();
		string upper = name.ToUpperInvariant();
		// Default sprite names come from the upper-cased name: "Low" gives "LOW OFF" then "LOW
		// ON". The image starts on the first sprite.
		box.atlasSpriteName = sprites.Length > 0 ? sprites : new string[] { upper + " OFF", upper + " ON" };
		image.normalSprite = image.hoverSprite = image.pressedSprite = box.atlasSpriteName[0];
		if (method != null) Message(go, target, method);
		return go;
	}

	static GameObject CheckBox(Component panel, string name, GameObject target, string method, string caption)
	{
		// Calls with no position or sprites bind to this overload and get the name-based sprites.
		return CheckBox(panel, name, target, method, caption, 0, 0);
	}

	// A check box over textures; the texture names are what the panel shows as the choice.
	static GameObject TextureBox(Component panel, string name, GameObject target, string method, string folder, params string[] choices)
	{
		GameObject go = Button(panel, name, null, null, null);
		Make("Texture", go).AddComponent<UITexture>();
		ButtonCheckBoxTexture box = go.AddComponent<ButtonCheckBoxTexture>();
		box.textures = new Texture[choices.Length];
		// Each texture loads from folder + choice, for example "Liner/" + "Max" as "Liner/Max"; a
		// texture that is not found leaves a null entry.
		for (int i = 0; i < choices.Length; i++) box.textures[i] = Resources.Load(folder + choices[i]) as Texture;
		// As in CheckBox, the message comes after ButtonCheckBoxTexture.
		Message(go, target, method);
		return go;
	}

	static GameObject Radio(Component panel, string name, params GameObject[] buttons)
	{
		GameObject go = Make(name, panel.gameObject);
		go.AddComponent<ButtonRadioButton>().buttons = buttons;
		return go;
	}

	// A slider (with the collider NGUI drags it by) that tells receiver.method its value.
	static GameObject Slider(Component panel, string name, GameObject receiver, string method, float x = 0, float y = 0)
	{
		GameObject go = Part(panel, name, x, y);
		// The collider is what NGUI drags the slider by; a null receiver means no value is sent.
		go.AddComponent<BoxCollider>();
		UISlider slider = go.AddComponent<UISlider>();
		slider.eventReceiver = receiver;
		slider.functionName = method;
		return go;
	}

	// A camera with its script, at a world position.
	static T Camera<T>(string name, Vector3 position) where T : MonoBehaviour
	{
		GameObject go = Make(name, null, position);
		go.AddComponent<Camera>();
		return go.AddComponent<T>();
	}

	// Like the inspector: the named public field of the script.
	static void Set(MonoBehaviour script, string field, object value)
	{
		FieldInfo f = script.GetType().GetField(field, BindingFlags.Public | BindingFlags.Instance);
		// A name that matches no public instance field stops the level build with
		// MissingFieldException instead of leaving the field empty.
		if (f == null) throw new System.MissingFieldException(script.GetType().Name, field);
		f.SetValue(script, value);
	}

	// Every public GameObject field still empty gets a plain sliding element named after the field.
	static void Fill(MonoBehaviour script)
	{
		// Only public GameObject fields still null are filled, so each panel's Fill must come
		// after its explicit wiring. An element Fill made for a field that is then overwritten
		// would stay in the scene unused.
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (f.FieldType == typeof(GameObject) && f.GetValue(script) == null)
				f.SetValue(script, Part(script.gameObject, f.Name));
	}
}
