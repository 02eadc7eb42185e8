/*
 * Drives the pool game's main menu. It wires up the panels from the MenuPanels set returned by the
 * device chooser and switches between the main menu, settings, statistics and credits panels. It
 * then hands the chosen options to the MenuSettings component before loading the "LoadGame" scene.
 * Most transitions are coroutines that hide the outgoing panel, wait 0.3 s, record the new panel
 * in currentPanel and show the next one. The Escape key uses currentPanel to pick the matching
 * back or cancel coroutine. The static LITE flag is pushed into the panels in Start and, when set,
 * sends locked choices to a buy-full panel that later returns to the panel held in
 * whereIShowBuyFull.
 */
using UnityEngine;
using System.Collections;

public class MenuGUIController : MonoBehaviour {
	
	/// <summary>
	/// Shared by all instances and read in Start. SET_LITE is only called there, so changing this
	/// flag after Start does not reach the panels.
	/// </summary>
	public static bool LITE = false;

	public bool getLite(){return LITE;}

	/// <summary>
	/// Panel keys held in currentPanel. moveBack compares against them to decide what Escape does,
	/// so each transition coroutine must set the matching key.
	/// </summary>
	private static string MAIN_MENU = "MAIN_MENU";
	private static string MAIN_SETTINGS = "MAIN_SETTINGS";
	private static string CREDITS = "CREDITS";
	private static string STATISTICS = "STATISTICS";
	private static string GAME_SETTINGS = "GAME_SETTINGS";
	private static string PLAYER_SETTINGS = "PLAYER_SETTINGS";
	private static string TABLE_SETTINGS = "TABLE_SETTINGS";

	/// <summary>
	/// Panel reshown after the buy-full panel is used or closed. Every locked-feature branch sets
	/// it to gameSettings before showing the buy panel.
	/// </summary>
	private PanelGUIInterface whereIShowBuyFull;
	
	public GameObject UserPreferences;
	public GameObject StartGame;
	public GameObject ChoosePanelForDevice;
	public GameObject BuyFullPanel;
	private PanelBuyFull buyFullPanel;
	
	private ChoosePanelForDeviceMenu choosePanelForDevice;
	private PanelMainMenu mainMenu;
	private PanelGameSettings gameSettings;
	private PanelTableSettings tableSettings;
	private PanelPlayerSettings playerSettings;
	private PanelMainSettings mainSettings;
	private PanelStatistics statistics;
	private PanelCredits credits;
	private PopUp popup;
	
	/// <summary>
	/// delay and currentTime together hold back Update's one-time setup until delay seconds after
	/// Start; started flips once that setup has run.
	/// </summary>
	private float delay;
	private float currentTime;
	private bool started;
	private bool show;
	
	/// <summary>
	/// Set by mainSettingsOk on non-Android platforms when the chosen quality differs from the
	/// running level. The level is then applied only when a game or the tutorial is launched.
	/// </summary>
	private bool shouldChangeQuality;
	
	/// <summary>
	/// True when the player settings panel is editing player 1, false for player 2. It is set by
	/// showPlayer1Settings/showPlayer2Settings and read by the OK and cancel coroutines to pick
	/// which player to save or reload.
	/// </summary>
	private bool player1Settings;
	
	private MenuSettings menuSettingsScript;
	private StartGameScript startGameScript;
	
	private GameObject rater;
	private UniRate raterScript;
	private GameCenter GameCenterContr;
	
	/// <summary>
	/// Key of the panel now in front, one of the string constants above.
	/// </summary>
	private string currentPanel;

    public AudioClip backSound;

	// Use this for initialization
	void Start () {
		currentPanel = MAIN_MENU;
		
		whereIShowBuyFull = mainMenu;
		
		// Panels come from whichever MenuPanels set the device chooser returns. Their UIPanel
		// components are enabled before the panel scripts are fetched.
		choosePanelForDevice = ChoosePanelForDevice.GetComponent<ChoosePanelForDeviceMenu>();
		MenuPanels currentMenuPanels = choosePanelForDevice.getCurrentPanel();
		
		currentMenuPanels.MenuBackground.GetComponent<UIPanel>().enabled = true;
		currentMenuPanels.MainMenu.GetComponent<UIPanel>().enabled = true;
		currentMenuPanels.GameSettings.GetComponent<UIPanel>().enabled = true;
		currentMenuPanels.TableSettings.GetComponent<UIPanel>().enabled = true;
		currentMenuPanels.PlayerSettingsPanel.GetComponent<UIPanel>().enabled = true;
		currentMenuPanels.MainSettings.GetComponent<UIPanel>().enabled = true;
		currentMenuPanels.Statistics.GetComponent<UIPanel>().enabled = true;
		currentMenuPanels.Credits.GetComponent<UIPanel>().enabled = true;
		currentMenuPanels.PopUp.GetComponent<UIPanel>().enabled = true;
		
		// Each panel script gets the LITE flag right after lookup; main settings, credits and the
		// popup are not given it.
		mainMenu = currentMenuPanels.MainMenu.GetComponent<PanelMainMenu>();
		mainMenu.SET_LITE(LITE);
		GameCenterContr = mainMenu.GameCenter.GetComponent<GameCenter>();
		
		gameSettings = currentMenuPanels.GameSettings.GetComponent<PanelGameSettings>();
		gameSettings.SET_LITE(LITE);
		
		tableSettings = currentMenuPanels.TableSettings.GetComponent<PanelTableSettings>();
		tableSettings.SET_LITE(LITE);
		
		menuSettingsScript = UserPreferences.GetComponent<MenuSettings>();
		menuSettingsScript.SET_LITE(LITE);
		
		playerSettings = currentMenuPanels.PlayerSettingsPanel.GetComponent<PanelPlayerSettings>();
		playerSettings.SET_LITE(LITE);
		
		mainSettings = currentMenuPanels.MainSettings.GetComponent<PanelMainSettings>();
		
		statistics = currentMenuPanels.Statistics.GetComponent<PanelStatistics>();
		statistics.SET_LITE(LITE);
		
		credits = currentMenuPanels.Credits.GetComponent<PanelCredits>();
		
		popup = currentMenuPanels.PopUp.GetComponent<PopUp>();
		
		buyFullPanel = BuyFullPanel.GetComponent<PanelBuyFull>();
		
		// In the free version, the buy-full panel's script and the camera two levels up its
		// hierarchy are enabled, and an extra controller prefab is loaded from Resources.
		if(LITE){
			buyFullPanel.transform.parent.parent.camera.enabled = true;
			buyFullPanel.enabled = true;
			GameObject chart = (GameObject) Instantiate(Resources.Load("ChartboostController"),Vector3.zero,Quaternion.identity);
		}
		
		(currentMenuPanels.gameObject.GetComponentInChildren<Camera>()).enabled = true;
		
		// Update measures from this time, so with delay 1 the menu appears about one second after
		// Start.
		currentTime = Time.time;
		started = false;
		delay = 1f;
		
		shouldChangeQuality = false;
		
		// Reuses a rater object already in the scene if there is one. Otherwise it instantiates
		// the lite or full prefab and renames it, so the next name lookup finds it instead of
		// creating a second one.
		rater = GameObject.Find("UniRateManager");
            if (rater == null)
            {
				if(LITE){
					rater = (GameObject) Instantiate(Resources.Load("UniRateManagerLite"),Vector3.zero,Quaternion.identity);
				}else{
					rater = (GameObject) Instantiate(Resources.Load("UniRateManager"),Vector3.zero,Quaternion.identity);
				}
                rater.name = "UniRateManager";
            }
		raterScript = rater.GetComponent<UniRate>();
	}
	
	// Update is called once per frame
	void Update () {
	
		// Until started, each frame only checks the delay, so Escape is ignored during that first
		// second.
		if(!started){
			if(Time.time - currentTime > delay){
				mainMenu.showGUI(true);
				started = true;
				loadPlayerPrefs();
				if(!LITE){
					// Restores the saved rules choice in the full version. A missing key falls
					// back to 8-ball, and an unrecognised value matches no case and leaves Rules
					// as it was. Because LITE is false here, choose8Ball and choose9Ball skip
					// their buy-panel branch and just set Rules.
					string gameType = "GameSettings8Ball";
					if(PlayerPrefs.HasKey("GAME_SETTINGS_GameType")){
						gameType = PlayerPrefs.GetString("GAME_SETTINGS_GameType");
					}
					switch (gameType) {
						case "GameSettings8Ball":
							StartCoroutine(choose8Ball());
							break;
						case "GameSettings9Ball":
							StartCoroutine(choose9Ball());
							break;
						case "GameSettings10Ball":
							choose10Ball();
							break;
						default:
							break;
					}
					
					statistics.setRadioRules();
				}
				
				// The menu audio source on the UserPreferences object starts here, after the
				// delay, not in Start.
				UserPreferences.GetComponent<AudioSource>().Play();
				mainSettings.StartSounds();
			}
		}else if(Input.GetKeyDown(KeyCode.Escape)){
                moveBack();
        }   
	}

    /// <summary>
    /// Escape handler: plays the back sound and clears any popup. From the main menu it asks to
    /// quit; from any other panel it starts that panel's back or cancel coroutine. Coroutines are
    /// started by string name, so renaming one silently breaks Escape for its panel. Settings
    /// panels get their cancel coroutine, so Escape discards unsaved edits.
    /// </summary>
    private void moveBack()
    {
        NGUITools.PlaySound(backSound);
        hidePopUp();
        if(currentPanel == MAIN_MENU){
            hidePopUp();
            // The popup calls back into this object by method name: No runs smoothHidePopUp and
            // Yes runs quitGameFast. Those methods must keep the names in these strings.
            showBlackPopUp("Quit Game","Are you sure you want to quit?",PopUpType.negative,gameObject,gameObject,"smoothHidePopUp","quitGameFast","No","Yes");
        }else if(currentPanel == MAIN_SETTINGS){
            StartCoroutine("mainSettingsCancel");
        }else if(currentPanel == CREDITS){
            StartCoroutine("creditsBack");
        }else if(currentPanel == STATISTICS){
            StartCoroutine("statisticsBack");
        }else if(currentPanel == GAME_SETTINGS){   
            StartCoroutine("gameSettingsBack");
        }else if(currentPanel == PLAYER_SETTINGS){
            StartCoroutine("playerSettingsCancel");
        }else if(currentPanel == TABLE_SETTINGS){
            StartCoroutine("tableSettingsCancel");
        }
    }

    /// <summary>
    /// Invoked by name from the quit popup; Unity's message calls reach private methods too.
    /// </summary>
    private void quitGameFast()
    {
        Application.Quit();
    }

    /// <summary>
    /// The single playerSettings panel works as a buffer. Player 1's saved values are loaded into
    /// it and copied to player1, then player 2's are loaded over them and copied to player2.
    /// Reordering the loads and reads would give both players the same settings. Afterwards the
    /// panel holds player 2's values until a show method reloads it.
    /// </summary>
    private void loadPlayerPrefs()
    {
        mainSettings.loadUserPrefs();
        gameSettings.loadUserPrefs();
        tableSettings.loadUserPrefs();

        playerSettings.loadUserPrefsPlayer1();

        menuSettingsScript.player1.setSensitivityLevel(playerSettings.getSensitivity());
        menuSettingsScript.player1.setInvert(playerSettings.getInvert());
        menuSettingsScript.player1.setAimingMode(playerSettings.getAimingMode());
        menuSettingsScript.player1.AfterShotCamera = playerSettings.getAfterShotCamera();

        menuSettingsScript.player1.setGlow(playerSettings.Glow);
        menuSettingsScript.player1.Fisheye = playerSettings.Fisheye;

        playerSettings.loadUserPrefsPlayer2();

        menuSettingsScript.player2.setSensitivityLevel(playerSettings.getSensitivity());
        menuSettingsScript.player2.setInvert(playerSettings.getInvert());
        menuSettingsScript.player2.setAimingMode(playerSettings.getAimingMode());
        menuSettingsScript.player2.AfterShotCamera = playerSettings.getAfterShotCamera();

        menuSettingsScript.player2.setGlow(playerSettings.Glow);
        menuSettingsScript.player2.Fisheye = playerSettings.Fisheye;
    }

	/// <summary>
	/// Copies sound, music and brightness into MenuSettings, saves the panel, then handles quality.
	/// prefsQual is the saved level (2 if never saved) and setQual is the chosen one; nothing
	/// quality-related happens when they match. On Android with saved 2, chosen 1 and running 2, a
	/// restart popup appears. If the running level already equals the choice, it is just saved.
	/// Elsewhere the choice is saved, and chosen 1 with running 2 sets shouldChangeQuality.
	/// </summary>
	public IEnumerator mainSettingsOk(){
		menuSettingsScript.Sound = mainSettings.getSound();
		menuSettingsScript.Music = mainSettings.getMusic();
		menuSettingsScript.Brightness = mainSettings.getBrightness();
		
		mainSettings.showGUI(false);
		mainSettings.saveUserPrefs();
		
		int prefsQual = PlayerPrefs.GetInt("MAIN_SETTINGS_GraphicsInt",2);
		int currentQual = QualitySettings.GetQualityLevel();
		int setQual = mainSettings.getQuality();
		
		if(prefsQual != setQual){
			if(Application.platform == RuntimePlatform.Android){
				if(currentQual != setQual){
					hidePopUp();
					showBlackPopUp("Quality change","To change quality settings on android you have to restart the game. Do you want to proceed?",PopUpType.negative,gameObject,gameObject,"cancelQualityChange","quitGame","No","Yes");
				}else{
					mainSettings.saveQualityToPrefs();
				}				
				shouldChangeQuality = false;
			}else{
				mainSettings.saveQualityToPrefs();
				if(setQual != currentQual){
					shouldChangeQuality = true;
				}else{
					shouldChangeQuality = false;
				}
			}		
		}
		
		// The main menu comes back after the wait even while the Android restart popup is still
		// open.
		yield return new WaitForSeconds(0.3f);
		currentPanel = MAIN_MENU;
		mainMenu.showGUI(true);
	}
	
	/// <summary>
	/// Yes callback of the Android quality popup. The new level is written to prefs before
	/// quitting, so the choice outlasts the restart the popup asks for.
	/// </summary>
	public void quitGame(){
		mainSettings.saveQualityToPrefs();
		Application.Quit();
	}
	
	/// <summary>
	/// No callback of that popup; reloading saved prefs resets the panel's controls.
	/// </summary>
	public void cancelQualityChange(){
		hidePopUp();
		mainSettings.loadUserPrefs();
	}
	
	/// <summary>
	/// Reloads saved prefs after hiding the panel, so the next visit shows stored values rather
	/// than the discarded edits.
	/// </summary>
	public IEnumerator mainSettingsCancel(){
		mainSettings.showGUI(false);
		
		yield return new WaitForSeconds(0.3f);
		currentPanel = MAIN_MENU;
		mainSettings.loadUserPrefs();
		mainMenu.showGUI(true);
	}

	/// <summary>
	/// Starts the tutorial with fixed settings: both players human, easy and named Tutorial1/2, a
	/// normal table, Classic themes at index 0, size L pockets and Tutorial rules. Only audio and
	/// brightness come from the main settings. A pending quality change is applied before the scene
	/// load.
	/// </summary>
	public void openTutorial()
	{
		if(shouldChangeQuality){
			QualitySettings.SetQualityLevel(mainSettings.getQuality());
		}
		

		menuSettingsScript.TableType = Enums.TableType.Normal;
		menuSettingsScript.player1.setName("Tutorial1");
		menuSettingsScript.player2.setName("Tutorial2");
		
		menuSettingsScript.setHumanPlayer1(true);
		menuSettingsScript.setHumanPlayer2(true);
		
		menuSettingsScript.player1.setDifficulty(Enums.Difficulty.easy);
		menuSettingsScript.player2.setDifficulty(Enums.Difficulty.easy);
		
		menuSettingsScript.TableTheme = "Classic";
		menuSettingsScript.BallTheme = "Classic";
		
		menuSettingsScript.PocketSize = "L";
		
		menuSettingsScript.Themes = tableSettings.themeNames;
		menuSettingsScript.CurrentTheme = 0;
		
		menuSettingsScript.BallThemes = tableSettings.ballNames;
		menuSettingsScript.CurrentBallTheme = 0;
		
		menuSettingsScript.Brightness = mainSettings.getBrightness();
		menuSettingsScript.Sound = mainSettings.getSound();
		menuSettingsScript.Music = mainSettings.getMusic();
		
		menuSettingsScript.Rules = Enums.Rules.Tutorial;
		
		Application.LoadLevel("LoadGame");
	}
	
	/// <summary>
	/// The panel openers share one pattern: hide the current panel, wait 0.3 s, set currentPanel,
	/// show the target. The key changes only after the wait, so Escape during the gap still acts on
	/// the panel being left.
	/// </summary>
	public IEnumerator creditsStart(){
		mainMenu.showGUI(false);
		yield return new WaitForSeconds(0.3f);
		
		currentPanel = CREDITS;
		
		credits.showGUI(true);
	}
	
	/// <summary>
	/// Leads from the main menu to the game settings panel (GAME_SETTINGS).
	/// </summary>
	public IEnumerator mainMenuStart(){
		mainMenu.showGUI(false);
		yield return new WaitForSeconds(0.3f);
		currentPanel = GAME_SETTINGS;
		gameSettings.showGUI(true);
	}
	
	public IEnumerator openMainSettings(){
		mainMenu.showGUI(false);
		yield return new WaitForSeconds(0.3f);
		
		currentPanel = MAIN_SETTINGS;
		mainSettings.showGUI(true);
	}
	
	public IEnumerator statisticsStart(){
		mainMenu.showGUI(false);
		yield return new WaitForSeconds(0.3f);
		currentPanel = STATISTICS;
		
		statistics.showGUI(true);
	}
	
	/// <summary>
	/// Opens an external social page in the system browser; menu state does not change.
	/// </summary>
	public void faceBookMessage(){
		Application.OpenURL("https://www.facebook.com/examplepoolgame");
	}
	
	public void twitterMessage(){
		Application.OpenURL("https://twitter.com/ExamplePoolGame");
	}
	
	/// <summary>
	/// Hands the rate request to the rater component found or created in Start.
	/// </summary>
	public void rateUsMessage(){
		raterScript.UniRateUserWantToRate();
	}
	
	public void gameCenterMessage(){
		GameCenterContr.showGameCenter();
	}
	
	/// <summary>
	/// Forwards the visibility of the main menu's game-center button.
	/// </summary>
	public void showGameCenterButton(bool show){
		mainMenu.showGameCenter(show);
	}
	
	public IEnumerator tableSettingsStart(){
		gameSettings.showGUI(false);
		
		yield return new WaitForSeconds(0.3f);
		currentPanel = TABLE_SETTINGS;
		tableSettings.showGUI(true);
	}
	
	/// <summary>
	/// Saves the table choices in every branch. In the free version, currentPanel is set to
	/// GAME_SETTINGS before the wait. If any chosen option is locked, the buy-full panel appears
	/// instead of game settings and returns to game settings when closed; the choices are still
	/// saved in that case.
	/// </summary>
	public IEnumerator tableSettingsOk(){
		if(LITE){
			currentPanel = GAME_SETTINGS;
			if(tableSettings.isAnythingLocked()){
				buyFullPanel.setText("These changes are not available in free version. Would You like to purchase full version?");
				whereIShowBuyFull = gameSettings;
				
				tableSettings.showGUI(false);
				tableSettings.saveUserPrefs();
				
				yield return new WaitForSeconds(0.3f);
				buyFullPanel.showGUI(true);
			}else{
				tableSettings.showGUI(false);
				tableSettings.saveUserPrefs();
				yield return new WaitForSeconds(0.3f);
				gameSettings.showGUI(true);
			}
		}else{
			tableSettings.showGUI(false);
			tableSettings.saveUserPrefs();
			tableSettings.saveUserPrefs();
			yield return new WaitForSeconds(0.3f);
			currentPanel = GAME_SETTINGS;
			gameSettings.showGUI(true);
		}		
		
	}
	
	/// <summary>
	/// Reloads the table panel from saved prefs after hiding it, so unsaved picks are dropped.
	/// </summary>
	public IEnumerator tableSettingsCancel(){
		tableSettings.showGUI(false);
		yield return new WaitForSeconds(0.3f);
		currentPanel = GAME_SETTINGS;
		
		tableSettings.loadUserPrefs();
		
		gameSettings.showGUI(true);
	}
	
	/// <summary>
	/// Copies the panel's sensitivity, invert, aiming mode, after-shot camera, glow and fisheye
	/// into player 1 or player 2, chosen by player1Settings, then saves that player's prefs. The
	/// three branches do the same copy. They differ in whether the buy-full panel follows (free
	/// version with a locked option) and in when the copy runs: before the 0.3 s wait in the free
	/// version, after it in the full one.
	/// </summary>
	public IEnumerator playerSettingsOk(){
		playerSettings.showGUI(false);
		popup.hidePopUp();
		if(LITE){
			currentPanel = GAME_SETTINGS;
			if(playerSettings.isAnythingLocked()){
				buyFullPanel.setText("These changes are not available in free version. Would You like to purchase full version?");
				whereIShowBuyFull = gameSettings;
				
				if(player1Settings){
					menuSettingsScript.player1.setSensitivityLevel(playerSettings.getSensitivity());
					menuSettingsScript.player1.setInvert(playerSettings.getInvert());
					menuSettingsScript.player1.setAimingMode(playerSettings.getAimingMode());
					menuSettingsScript.player1.AfterShotCamera = playerSettings.getAfterShotCamera();

			        menuSettingsScript.player1.setGlow(playerSettings.Glow);
			        menuSettingsScript.player1.Fisheye = playerSettings.Fisheye;

					playerSettings.saveUserPrefsPlayer1();
				}else{
					menuSettingsScript.player2.setSensitivityLevel(playerSettings.getSensitivity());
					menuSettingsScript.player2.setInvert(playerSettings.getInvert());
					menuSettingsScript.player2.setAimingMode(playerSettings.getAimingMode());
					menuSettingsScript.player2.AfterShotCamera = playerSettings.getAfterShotCamera();

			        menuSettingsScript.player2.setGlow(playerSettings.Glow);
			        menuSettingsScript.player2.Fisheye = playerSettings.Fisheye;
					
					playerSettings.saveUserPrefsPlayer2();
				}
				yield return new WaitForSeconds(0.3f);
				buyFullPanel.showGUI(true);
			}else{
				if(player1Settings){
					menuSettingsScript.player1.setSensitivityLevel(playerSettings.getSensitivity());
					menuSettingsScript.player1.setInvert(playerSettings.getInvert());
					menuSettingsScript.player1.setAimingMode(playerSettings.getAimingMode());
					menuSettingsScript.player1.AfterShotCamera = playerSettings.getAfterShotCamera();

			        menuSettingsScript.player1.setGlow(playerSettings.Glow);
			        menuSettingsScript.player1.Fisheye = playerSettings.Fisheye;

					playerSettings.saveUserPrefsPlayer1();
				}else{
					menuSettingsScript.player2.setSensitivityLevel(playerSettings.getSensitivity());
					menuSettingsScript.player2.setInvert(playerSettings.getInvert());
					menuSettingsScript.player2.setAimingMode(playerSettings.getAimingMode());
					menuSettingsScript.player2.AfterShotCamera = playerSettings.getAfterShotCamera();

			        menuSettingsScript.player2.setGlow(playerSettings.Glow);
			        menuSettingsScript.player2.Fisheye = playerSettings.Fisheye;
					
					playerSettings.saveUserPrefsPlayer2();
				}
				yield return new WaitForSeconds(0.3f);
				gameSettings.showGUI(true);
			}
		}else{
			yield return new WaitForSeconds(0.3f);
			currentPanel = GAME_SETTINGS;
			if(player1Settings){
				menuSettingsScript.player1.setSensitivityLevel(playerSettings.getSensitivity());
				menuSettingsScript.player1.setInvert(playerSettings.getInvert());
				menuSettingsScript.player1.setAimingMode(playerSettings.getAimingMode());
				menuSettingsScript.player1.AfterShotCamera = playerSettings.getAfterShotCamera();

		        menuSettingsScript.player1.setGlow(playerSettings.Glow);
		        menuSettingsScript.player1.Fisheye = playerSettings.Fisheye;

				playerSettings.saveUserPrefsPlayer1();
			}else{
				menuSettingsScript.player2.setSensitivityLevel(playerSettings.getSensitivity());
				menuSettingsScript.player2.setInvert(playerSettings.getInvert());
				menuSettingsScript.player2.setAimingMode(playerSettings.getAimingMode());
				menuSettingsScript.player2.AfterShotCamera = playerSettings.getAfterShotCamera();

		        menuSettingsScript.player2.setGlow(playerSettings.Glow);
		        menuSettingsScript.player2.Fisheye = playerSettings.Fisheye;
				
				playerSettings.saveUserPrefsPlayer2();
			}
			gameSettings.showGUI(true);		
		}	
	}
	
	/// <summary>
	/// Reverts the panel to the saved values of whichever player was being edited.
	/// </summary>
	public IEnumerator playerSettingsCancel(){
		
		playerSettings.showGUI(false);
		popup.hidePopUp();
		yield return new WaitForSeconds(0.3f);
		currentPanel = GAME_SETTINGS;
		
		if(player1Settings){
			playerSettings.loadUserPrefsPlayer1();
		}else{
			playerSettings.loadUserPrefsPlayer2();
		}
		
		gameSettings.showGUI(true);
	}
	
	/// <summary>
	/// Timed black popup: 10f and false go to setBlackPopUp as the time and disableCollider
	/// arguments.
	/// </summary>
	public void showInvertInfo(){
		popup.setBlackPopUp("Invert CheckBox", "Invert determines how the camera will behave on swipe. Enabled - camera will look up on swipe down (left on swipe right) and conversely, otherwise",PopUpType.information,10f,false);
	}
	
	public IEnumerator gameSettingsBack(){
		gameSettings.showGUI(false);
		

		yield return new WaitForSeconds(0.3f);
		currentPanel = MAIN_MENU;
		mainMenu.showGUI(true);
	}
	
	/// <summary>
	/// Pushes the menu's current choices into MenuSettings and loads the game scene. Rules are not
	/// set here; they come from earlier choose calls or from the game type restored in Update. A
	/// pending quality change from mainSettingsOk is applied first, and game settings are saved
	/// just before the scene load.
	/// </summary>
	public void startGameLoad(){
		
		if(shouldChangeQuality){
			QualitySettings.SetQualityLevel(mainSettings.getQuality());
		}
			
		menuSettingsScript.TableType = tableSettings.getCurrentTable();
		menuSettingsScript.player1.setName(gameSettings.getPlayer1Name());
		menuSettingsScript.player2.setName(gameSettings.getPlayer2Name());
		
		menuSettingsScript.setHumanPlayer1(gameSettings.getPlayer1Human());
		menuSettingsScript.setHumanPlayer2(gameSettings.getPlayer2Human());
		
		menuSettingsScript.player1.setDifficulty(gameSettings.getPlayer1Difficulty());
		menuSettingsScript.player2.setDifficulty(gameSettings.getPlayer2Difficulty());
		
		menuSettingsScript.TableTheme = tableSettings.getTableTheme();
		menuSettingsScript.BallTheme = tableSettings.getBallTheme();
		
		menuSettingsScript.PocketSize = tableSettings.getPocketSize();
		
		menuSettingsScript.Themes = tableSettings.themeNames;
		menuSettingsScript.CurrentTheme = tableSettings.CurrentTheme;
		
		menuSettingsScript.BallThemes = tableSettings.ballNames;
		menuSettingsScript.CurrentBallTheme = tableSettings.CurrentBallType;
		
		menuSettingsScript.Brightness = mainSettings.getBrightness();
		menuSettingsScript.Sound = mainSettings.getSound();
		menuSettingsScript.Music = mainSettings.getMusic();

		gameSettings.saveUserPrefs();
		
		Application.LoadLevel("LoadGame");
	}
	
	/// <summary>
	/// Loads player 1's prefs into the shared panel first, then opens it only if
	/// playerSettingsTap(true) returns true. If it returns false, nothing is shown, but the panel
	/// still holds player 1's values.
	/// </summary>
	public IEnumerator showPlayer1Settings(){
		player1Settings = true;
		
		playerSettings.loadUserPrefsPlayer1();
		if(gameSettings.playerSettingsTap(true)){
			gameSettings.showGUI(false);
			
			yield return new WaitForSeconds(0.3f);
			currentPanel = PLAYER_SETTINGS;
			playerSettings.showPlayerbar(true);
			playerSettings.showGUI(true);
		}		
	}
	
	/// <summary>
	/// Works as for player 1. When the tap is refused in the free version, the buy-full panel about
	/// CPU difficulty is shown instead.
	/// </summary>
	public IEnumerator showPlayer2Settings(){
		player1Settings = false;
		
		playerSettings.loadUserPrefsPlayer2();
		if(gameSettings.playerSettingsTap(false)){
			gameSettings.showGUI(false);
			
			yield return new WaitForSeconds(0.3f);
			currentPanel = PLAYER_SETTINGS;
			playerSettings.showPlayerbar(false);
			playerSettings.showGUI(true);
		}else if(LITE){
			buyFullPanel.setText("Changing CPU difficulty is not available in free version. Would You like to purchase full version?");
			whereIShowBuyFull = gameSettings;
			gameSettings.showGUI(false);
			yield return new WaitForSeconds(0.3f);
			buyFullPanel.showGUI(true);
		}	
	}
	
	/// <summary>
	/// In the free version 8-ball and 9-ball are locked: the buy panel is shown and Rules stays
	/// unchanged. The full version only sets Rules. choose10Ball has no LITE check, so among these
	/// three it is the only rule set the free version can pick.
	/// </summary>
	public IEnumerator choose8Ball(){
		if(LITE){
			buyFullPanel.setText("8-Ball is not available in free version. Would You like to purchase full version?");
			whereIShowBuyFull = gameSettings;
			gameSettings.showGUI(false);
			yield return new WaitForSeconds(0.3f);
			buyFullPanel.showGUI(true);
		}else{
			menuSettingsScript.Rules = Enums.Rules.EightBall;
		}	
	}
	
	public IEnumerator choose9Ball(){
		if(LITE){
			buyFullPanel.setText("9-Ball is not available in free version. Would You like to purchase full version?");
			whereIShowBuyFull = gameSettings;
			gameSettings.showGUI(false);
			yield return new WaitForSeconds(0.3f);
			buyFullPanel.showGUI(true);
		}else{
			menuSettingsScript.Rules = Enums.Rules.NineBall;
		}
	}
	
	public void choose10Ball(){
		menuSettingsScript.Rules = Enums.Rules.TenBall;
	}
	
	/// <summary>
	/// These four keep the panel and MenuSettings in step. setPlayer's first argument picks player
	/// 1 (true) or player 2; the second picks human (true) or CPU.
	/// </summary>
	public void player1CPU(){
		gameSettings.setPlayer(true,false);
		menuSettingsScript.setHumanPlayer1(false);
	}
	
	public void player1HUMAN(){
		gameSettings.setPlayer(true,true);
		menuSettingsScript.setHumanPlayer1(true);
	}
	
	public void player2CPU(){
		gameSettings.setPlayer(false,false);
		menuSettingsScript.setHumanPlayer2(false);
	}
	
	public void player2HUMAN(){
		gameSettings.setPlayer(false,true);
		menuSettingsScript.setHumanPlayer2(true);
	}
	
	/// <summary>
	/// Only forwards the tap; the result of playerSettingsTap is not used here.
	/// </summary>
	public void player1NameTap(){
		gameSettings.playerSettingsTap(true);
	}
	
	/// <summary>
	/// In the free version with a CPU second player, the buy-full panel is shown.
	/// playerSettingsTap(false) is still called afterwards in both cases.
	/// </summary>
	public IEnumerator player2NameTap(){
		if(LITE && !gameSettings.getPlayer2Human()){
			buyFullPanel.setText("Changing CPU difficulty is not available in free version. Would You like to purchase full version?");
			whereIShowBuyFull = gameSettings;
			gameSettings.showGUI(false);
			yield return new WaitForSeconds(0.3f);
			buyFullPanel.showGUI(true);
		}
		gameSettings.playerSettingsTap(false);
	}
	
	/// <summary>
	/// Each rules-info popup disables the Play button's collider while it is open. Both answers end
	/// in smoothHide, which turns it back on.
	/// </summary>
	public void info8Ball(){
		gameSettings.Play.collider.enabled = false;
		showBlackPopUp("Eight Ball","Would You like to see eight-ball rules on Wikipedia?",PopUpType.positive,gameObject,gameObject,"smoothHide","show8BallRules","No","Yes");
	}
	
	public void info9Ball(){
		gameSettings.Play.collider.enabled = false;
		showBlackPopUp("Nine Ball","Would You like to see nine-ball rules on Wikipedia?",PopUpType.positive,gameObject,gameObject,"smoothHide","show9BallRules","No","Yes");
	}
	
	public void info3DBall(){
		gameSettings.Play.collider.enabled = false;
		showBlackPopUp("3D Ball","3D Ball and Eight-Ball rules are exacly the same, only difference is that in 3DBall Player have 2 balls more. Would You like to see eight-ball rules on Wikipedia?",PopUpType.positive,gameObject,gameObject,"smoothHide","show8BallRules","No","Yes");
	}
	
	/// <summary>
	/// Opens the rules article, then re-enables Play and hides the popup through smoothHide.
	/// </summary>
	public void show8BallRules(){
		Application.OpenURL("http://wikipedia.org/wiki/Eight-ball");
		smoothHide();
	}
	
	public void show9BallRules(){
		Application.OpenURL("http://wikipedia.org/wiki/Nine-ball");
		smoothHide();
	}
	
	public void smoothHide(){
		gameSettings.Play.collider.enabled = true;
		smoothHidePopUp();
	}
	
	/// <summary>
	/// Back from statistics to the main menu; Escape reaches it through moveBack.
	/// </summary>
	public IEnumerator statisticsBack(){
		statistics.showGUI(false);
		
		yield return new WaitForSeconds(0.3f);
		currentPanel = MAIN_MENU;
		mainMenu.showGUI(true);
	}
	
	public IEnumerator creditsBack(){
		credits.showGUI(false);
		
		yield return new WaitForSeconds(0.3f);
		currentPanel = MAIN_MENU;
		mainMenu.showGUI(true);
	}
	
	/// <summary>
	/// Hides the buy panel and opens the store page for iOS or Android; other platforms open
	/// nothing. After 0.3 s it reshows whereIShowBuyFull.
	/// </summary>
	public IEnumerator buyFull(){
		buyFullPanel.showGUI(false);
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			Application.OpenURL ("itms-apps://itunes.apple.com/us/app/example-pool-game/idAPP_STORE_ID?ls=1&mt=8");
		}else if(Application.platform == RuntimePlatform.Android){
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.poolgame");
		}
		
		yield return new WaitForSeconds(0.3f);
		whereIShowBuyFull.showGUI(true);
	}
	
	public IEnumerator closeBuyFull(){
		buyFullPanel.showGUI(false);

		yield return new WaitForSeconds(0.3f);
		whereIShowBuyFull.showGUI(true);
	}
	
	/// <summary>
	/// Opens the store link from the main menu without hiding or showing any panel.
	/// </summary>
	public void buyFullFromMenu(){
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			Application.OpenURL ("itms-apps://itunes.apple.com/us/app/example-pool-game/idAPP_STORE_ID?ls=1&mt=8");
		}else if(Application.platform == RuntimePlatform.Android){
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.poolgame");
		}
	}
	
	/// <summary>
	/// Thin overloads forwarding to the popup component. The variants with receivers and function
	/// names make the popup call back by method name, so those strings must match methods on the
	/// receiver objects.
	/// </summary>
	public void showPopUp(string title,string text,PopUpType type){
		popup.setPopUp(title,text,type);
	}
	
	public void showPopUp(string title,string text,PopUpType type, GameObject cancelReciever,GameObject okReciever,string cancelFunction,string okFunction,string cancelLabel,string okLabel){
		popup.setPopUp(title,text,type,cancelReciever,okReciever,cancelFunction,okFunction,cancelLabel,okLabel);
	}
	
	public void showPopUp(string title,string text,PopUpType type,float time, bool disableCollider){
		popup.setPopUp(title,text,type,time,disableCollider);
	}
	
	public void showPopUp(string title,PopUpType type,float time){
		popup.setPopUp(title,type,time);
	}
	
	public void showPopUp(string title,PopUpType type){
		popup.setPopUp(title,type);
	}
	
	public void showPopUp(string text){
		popup.setPopUp(text);
	}
	
	/// <summary>
	/// Black variants mirror the ones above but go to setBlackPopUp, plus an extra text-and-time
	/// overload.
	/// </summary>
	public void showBlackPopUp(string title,string text,PopUpType type){
		popup.setBlackPopUp(title,text,type);
	}
	
	public void showBlackPopUp(string title,string text,PopUpType type, GameObject cancelReciever,GameObject okReciever,string cancelFunction,string okFunction,string cancelLabel,string okLabel){
		popup.setBlackPopUp(title,text,type,cancelReciever,okReciever,cancelFunction,okFunction,cancelLabel,okLabel);
	}
	
	public void showBlackPopUp(string title,string text,PopUpType type,float time, bool disableCollider){
		popup.setBlackPopUp(title,text,type,time,disableCollider);
	}
	
	public void showBlackPopUp(string title,PopUpType type,float time){
		popup.setBlackPopUp(title,type,time);
	}
	
	public void showBlackPopUp(string title,PopUpType type){
		popup.setBlackPopUp(title,type);
	}
	
	public void showBlackPopUp(string text){
		popup.setBlackPopUp(text);
	}
	
	public void showBlackPopUp(string text, float time){
		popup.setBlackPopUp(text,time);
	}
	
	/// <summary>
	/// The menu calls hidePopUp before opening a new popup. smoothHidePopUp is given as the No
	/// callback of the quit popup and is also used by smoothHide.
	/// </summary>
	public void hidePopUp(){
		popup.hidePopUp();
	}
	
	public void smoothHidePopUp(){
		popup.smoothHidePopUp();
	}
	
	public void setPopUpPosition(PopUpPosition position){
		popup.setPopUpPosition(position);
	}
}
