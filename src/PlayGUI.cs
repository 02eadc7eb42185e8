/*
 * Drives the in-game HUD of a pool game. On wake it picks the device-specific panel and caches its
 * GameGUIControll, and from then on every visibility change, power value and player label goes
 * through that controller. switchMode is the central path: from the gameflow mode, turn result,
 * CPU flag and tutorial step it sets the public visibility flags and shows or hides panel parts,
 * sometimes after short coroutine delays. These flags are shared state. During the tutorial, shoot
 * and showSettings hide the parts the flags mark, and settingsClose restores the same parts, so
 * all three depend on what switchMode last set. Button handlers forward input to TurnController,
 * CameraController and GameController.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayGUI : MonoBehaviour
{
    public GameObject targetCamera;
    public GameObject targetObject;
    public TurnController TC;
    public CameraController CC;
    public GameController GameContr;
    public AIController AIC;
    public GameObject choosePanelForDevice;

    public GameObject PanelTutorial;

    /// <summary>
    /// Shot power range in game units. The slider's normalized 0..1 position maps linearly onto
    /// [vSliderMinValue, vSliderMaxValue], both here and in changePower and setPower.
    /// </summary>
    public float vSliderMaxValue = 5000f;
    public float vSliderMinValue = 200f;
    /// <summary>
    /// Lower cap that changeMaxPowerAfterFirstMove swaps in, which limits later shots to 4400
    /// instead of the initial 5000.
    /// </summary>
    private float vSliderMaxValueAfterFirstShot = 4400f;
    /// <summary>
    /// The device panel chosen in Awake. gameGUIControll is its controller, and it must be cached
    /// before Start queries the panel for its rects.
    /// </summary>
    private GameObject GameGUI;
    private GameGUIControll gameGUIControll;

    /// <summary>
    /// Visibility flags that record what switchMode last decided. shoot, showSettings and
    /// settingsClose read them in the tutorial to know which panel parts to hide and later restore.
    /// </summary>
    public bool arrowsVisible;
    public bool sliderAndShootVisible;
    public bool cameraSwitchVisible;
    public bool setBallVisible = false;
    public bool freezeCameraVisible;
    public bool settingsVisible;
    public bool slidersVisible = false;
    public bool resetVisible;
    public bool playersVisible;


    // Device gui settings
    private float vSliderValue;
    /// <summary>
    /// A divisor, not a pixel size. Start uses Screen.height / arrowSize as the player label
    /// height, so a larger value gives smaller labels. Zero or a negative value falls back to 32.
    /// </summary>
    public float arrowSize;
    private float buttonWidth;
    private float buttonHeight;
    private float borderPadding;

    // Arrow button bounds
    private Rect shootRect;
    private Rect cameraRect;
    private Rect sliderRect;
    private Rect arrowsRect;
    private Rect settingsRect;

    /// <summary>
    /// At most one arrow flag is true at a time: each arrow handler sets its own flag and clears
    /// the other three, and releaseArrows clears all four.
    /// </summary>
    public bool arrowLeftPressed;
    public bool arrowRightPressed;
    public bool arrowUpPressed;
    public bool arrowDownPressed;

    private float lockedX;

    private string playerName1;
    private string playerName2;
    private Enums.BallType player1type;
    private Enums.BallType player2type;
    private string player1TextType;
    private string player2TextType;
    /// <summary>
    /// Index of the player whose turn it is. It is -1 until setPlayerData runs, and the coroutines
    /// use it to name the player in the turn popup.
    /// </summary>
    private int activePlayerIndex;
    private Rect player1LabelPos;
    private Rect player2LabelPos;
    private GUIStyle activePlayerStyle;
    private GUIStyle inactivePlayerStyle;

    private bool AIButtonVisible;

    /// <summary>
    /// These hold the last ball-set slider value read by the getBallSetSlider handlers.
    /// </summary>
    private float setBallSliderXValue;
    private float setBallSliderYValue;
    private float setBallSliderZValue;
    private bool settingsVissible = false;

    // Use this for initialization
    void Awake()
    {
        // Awake runs before Start, so gameGUIControll is ready when Start asks the panel for its
        // layout rects.
        ChoosePanelForDevice chooseScript = choosePanelForDevice.GetComponent<ChoosePanelForDevice>();
        GameGUI = chooseScript.getCurrentPanel();
        GameGUI.SetActive (true);
        // The panel's parent carries the UI camera. Both its UICamera and Camera components are
        // enabled here so the chosen panel renders and takes input.
        GameObject mainGUIparent = GameGUI.transform.parent.gameObject; //MainGUI object. Has UICamera attached.
        mainGUIparent.GetComponent<UICamera>().enabled = true;
        mainGUIparent.GetComponent<Camera>().enabled = true;
        gameGUIControll = GameGUI.GetComponent<GameGUIControll>();
        settingsVisible = false;
    }

    // Use this for initialization
    void Start()
    {
        // Power starts at the maximum of the range.
        vSliderValue = vSliderMaxValue;
		if (Application.platform == RuntimePlatform.IPhonePlayer){
			print ("iphone");
		} else if (Application.platform == RuntimePlatform.OSXEditor) {
			print ("osx");
		} else {
			print (Application.platform.ToString ());
		}

        // Screen.width is an int, so these divisions truncate. At 1024 px wide the buttons are 64
        // px and the padding is 20 (20.48 truncated).
        buttonWidth = Screen.width / 16;
        buttonHeight = Screen.width / 16;
        borderPadding = Screen.width / 50;

        // Anchors the shoot button just right of centre at the bottom. For 1024x768: x = 512 + 64
        // - 20 = 556 and y = 768 - 64 - 20 = 684.
        Vector2 buttonCoord = new Vector2((Screen.width / 2) + buttonWidth - borderPadding, Screen.height - buttonHeight - borderPadding);
        
        // Coeficient of arrow size
        if (arrowSize <= 0) {
            arrowSize = 32;
        }

        // With a height of 768 and the default arrowSize of 32, the label height is 24 px and
        // jump, the top offset of the labels, is 3 px.
        float smallerSize = Screen.height / arrowSize;
        float jump = smallerSize / 8.0f;

        // Set shoot button variables
        shootRect = new Rect(buttonCoord.x, buttonCoord.y, buttonWidth, buttonHeight);

        // The slider, arrow, settings and camera rects come from the panel controller.
        // isTouchOnSlider therefore tests against the panel's own layout, captured once here.
        sliderRect = gameGUIControll.getSliderRect();
        arrowsRect = gameGUIControll.getArrowsRect();
        settingsRect = gameGUIControll.getSettingsButtonRect();
        lockedX = gameGUIControll.getLockedX();


        // Set swicth camera to center top
        cameraRect = gameGUIControll.getCameraButtonRect();
        

        //Set size of player label
        float playerLabelHeight = smallerSize;
        // Labels are three times as wide as they are tall, so 72x24 in the example above.
        float playerLabelWidth = 3 * playerLabelHeight;

        //Bounds for player labels
        float padding1 = Screen.width / 4;
        // Labels start at one quarter and three quarters of the screen width: 256 and 768 on a
        // 1024 px screen.
        float padding2 = 3 * Screen.width / 4;

        player1LabelPos = new Rect(padding1, jump, playerLabelWidth, playerLabelHeight);
        player2LabelPos = new Rect(padding2, jump, playerLabelWidth, playerLabelHeight);

        //Set dummy player names
        playerName1 = "Player1";
        playerName2 = "Player2";
        player1type = Enums.BallType.None;
        player2type = Enums.BallType.None;
        player1TextType = "none";
        player2TextType = "none";
        activePlayerIndex = -1;

        activePlayerStyle = new GUIStyle();
        inactivePlayerStyle = new GUIStyle();
        activePlayerStyle.normal.textColor = Color.yellow;
        inactivePlayerStyle.normal.textColor = Color.white;


        // Every control except ball placement starts visible. The first switchMode call replaces
        // these values.
        arrowsVisible = true;
        sliderAndShootVisible = true;
        cameraSwitchVisible = true;
        setBallVisible = false;
        slidersVisible = false;
        resetVisible = true;
        freezeCameraVisible = true;
        settingsVisible = true;
        AIButtonVisible = true;
        playersVisible = true;

        // This dereferences CC and its shootingScript, so CC must be assigned before Start runs.
        updateBallTarget();

        // Only under tutorial rules does Start enable the tutorial panel's camera and UIPanel.
        if ( GameState . Instance . GameRules == Enums . Rules . Tutorial ) {
            PanelTutorial.transform.parent.camera.enabled = true;
            PanelTutorial.GetComponent<UIPanel> ().enabled = true;
        }
    }

    void Update()
    {
        // In Unity, KeyCode.Escape also reports the Android back button, so one handler serves
        // both.
        if ( Input . GetKeyDown(KeyCode.Escape) ) {
            processEscape ();
        }
    }

    public void processEscape()
    {
        // The order sets priority. A finished game leaves immediately, a paused game asks for
        // confirmation, and otherwise the settings panel opens.
        if ( GameState . Instance . GameFinished ) {
            exitToMenu ();
        } else if ( GameState . Instance . GamePaused ) {
            showExitPopup ();
        } else {
            showSettings ();
        }
    }

    public void switchMode(Enums.GameflowMode mode) {
        // The holder is reinitialized with the current rules on every call, before any branch, so
        // the end-of-game path runs it too.
        gameGUIControll.initializeHolder(GameContr.Rules);
        // If end game
        if (GameState.Instance.getCurrentTurnResult() == Enums.TurnResult.Win || GameState.Instance.getCurrentTurnResult() == Enums.TurnResult.Loose) {
            gameGUIControll.turnBallSetGUI(false);
            gameGUIControll.turnGameGUI(false);
            gameGUIControll.turnBallReSetGUI(false);

            arrowsVisible = false;
            sliderAndShootVisible = false;
            cameraSwitchVisible = false;
            setBallVisible = false;
            slidersVisible = false;
            resetVisible = false;
            freezeCameraVisible = false;
            settingsVisible = false;
            playersVisible = true;

            return;
        }

        // If AI
        if (GameState.Instance.ActiveCPU) {
            arrowsVisible = false;
            sliderAndShootVisible = false;
            cameraSwitchVisible = false;
            setBallVisible = false;
            AIButtonVisible = false;
            slidersVisible = false;
            resetVisible = false;
            freezeCameraVisible = false;
            settingsVisible = true;
            playersVisible = true;

            gameGUIControll.turnBallSetGUI(false);
            gameGUIControll.turnGameGUIIgnoringPlayers(false);
            gameGUIControll.PARTSHOW_playersBar(true);


            if (GameState.Instance.FirstState) {
                StartCoroutine (showSettingsAfterSomeTime (true));
            }
            gameGUIControll.turnBallReSetGUI(false);
            return;
        }

        // If aiming
        if (mode == Enums.GameflowMode.M_AIMING) {

            // Tutorial aiming is gated by the step. Every branch ends at the return below, so
            // updateBallTarget and the non-tutorial reveal coroutines never run in the tutorial.
            // Player labels stay hidden throughout.
            if ( GameState . Instance . GameRules == Enums . Rules . Tutorial ) {
                playersVisible = false;

                // In steps 0-4 the flags are cleared at once. The panel details are settled by
                // startWait after 0.3 s, using the step at that later time.
                if ( TutorialState . Instance . Step < 5 ) {
                    // All gui is turned off in steps 0-4
                    gameGUIControll.turnBallReSetGUI(false);

                    arrowsVisible = false;
                    sliderAndShootVisible = false;
                    cameraSwitchVisible = false;
                    setBallVisible = false;
                    slidersVisible = false;
                    resetVisible = false;
                    freezeCameraVisible = false;
                    settingsVisible = true;


                    StartCoroutine("startWait");
                } else if ( TutorialState . Instance . Step == 5 ) {
                    // Step 5 teaches shot power, so only the power slider and the freeze-camera
                    // button appear. StepChangeEnabled lets the tutorial advance once the shot is
                    // taken.
                    gameGUIControll.turnBallSetGUI(false);
                    gameGUIControll.turnBallReSetGUI(false);


                    //Its about time to show gui!
                    gameGUIControll.PARTSHOW_camera(false);
                    gameGUIControll.PARTSHOW_allArrows(false);
                    gameGUIControll.PARTSHOW_freezeCamera(true);
                    gameGUIControll.PARTSHOW_powerSlider(true);


                    arrowsVisible = false;
                    sliderAndShootVisible = true;
                    cameraSwitchVisible = false;
                    setBallVisible = false;
                    slidersVisible = false;
                    resetVisible = false;
                    freezeCameraVisible = true;
                    settingsVisible = true;

                    TutorialState.Instance.StepChangeEnabled = true;

                } else if ( TutorialState . Instance . Step == 6 ) {
                    // Step 6 first shows the arrows. The semistep check that follows runs after
                    // that and decides the final arrow and camera state, so the order of these
                    // calls matters.
                    gameGUIControll.turnBallSetGUI(false);
                    gameGUIControll.turnBallReSetGUI(false);

                    // Its about time to show gui!
                    sliderAndShootVisible = true;
                    gameGUIControll.PARTSHOW_allArrows(true);
                    gameGUIControll.PARTSHOW_freezeCamera(true);
                    gameGUIControll.PARTSHOW_powerSlider(true);

                    setBallVisible = false;
                    slidersVisible = false;
                    resetVisible = false;
                    freezeCameraVisible = true;
                    settingsVisible = true;

                    if (!TutorialState.Instance.GetSemistep(0))
                    {
                        //Hide irrelevant parts and disable these parts
                        gameGUIControll.PARTSHOW_camera(false);
                        gameGUIControll.PARTSHOW_allArrows(false);
                        arrowsVisible = false;
                        cameraSwitchVisible = false;
                    }
                    else
                    {
                        // Show irrelevant parts and enable these parts
                        gameGUIControll.PARTSHOW_camera(true);
                        gameGUIControll.PARTSHOW_allArrows(true);
                        arrowsVisible = true;
                        cameraSwitchVisible = true;
                    }



                } else if ( TutorialState . Instance . Step == 7 ) {
                    // Step 7 shows the full aiming GUI but no reset button.
                    gameGUIControll.turnBallSetGUI(false);
                    gameGUIControll.turnBallReSetGUI(false);
                    gameGUIControll.turnGameGUIIgnoringPlayers(true);

                    arrowsVisible = true;
                    sliderAndShootVisible = true;
                    cameraSwitchVisible = true;
                    setBallVisible = false;
                    slidersVisible = false;
                    resetVisible = false;
                    freezeCameraVisible = true;
                    settingsVisible = true;
                } else if(TutorialState.Instance.Step == 8 || (TutorialState.Instance.Step == 9 && !TutorialState.Instance.StepChangeEnabled)) {
                    // Step 9 is split by StepChangeEnabled. While it is false, step 9 gets the
                    // same GUI as step 8. Once it is true, step 9 falls to the branch that hides
                    // everything.
                    gameGUIControll.turnBallSetGUI(false);
                    if (GameState.Instance.ResetEnabled)
                    {
                        gameGUIControll.turnBallReSetGUI(true);
                        resetVisible = true;
                    }
                    else
                    {
                        gameGUIControll.turnBallReSetGUI(false);
                        resetVisible = false;
                    }
                    gameGUIControll.PARTSHOW_camera(true);
                    gameGUIControll.PARTSHOW_allArrows(true);
                    gameGUIControll.PARTSHOW_freezeCamera(true);
                    gameGUIControll.PARTSHOW_powerSlider(true);
                    gameGUIControll.PARTSHOW_settings(true);
                    // setBallVisible and slidersVisible are read here before being cleared below,
                    // so the set-ball parts are hidden only if the previous mode had shown them.
                    if (setBallVisible)
                    {
                        gameGUIControll.PARTSHOW_SetBall(false);
                    }
                    if (slidersVisible)
                    {
                        gameGUIControll.PARTSHOW_Sliders(false);
                    }


                    arrowsVisible = true;
                    sliderAndShootVisible = true;
                    cameraSwitchVisible = true;
                    setBallVisible = false;
                    slidersVisible = false;
                    freezeCameraVisible = true;
                    settingsVisible = true;

                    if ( TutorialState . Instance . Step == 8 ) {
                        TutorialState.Instance.StepChangeEnabled = true;
                    }
                } else if(TutorialState.Instance.Step == 10 || (TutorialState.Instance.Step == 9 && TutorialState.Instance.StepChangeEnabled)) {
                    // Every panel part is hidden. The visibility flags are not changed, so they
                    // keep the values from the previous call.
                    gameGUIControll.turnBallSetGUI(false);
                    gameGUIControll.turnBallReSetGUI(false);
                    gameGUIControll.PARTSHOW_camera(false);
                    gameGUIControll.PARTSHOW_allArrows(false);
                    gameGUIControll.PARTSHOW_freezeCamera(false);
                    gameGUIControll.PARTSHOW_powerSlider(false);
                    gameGUIControll.PARTSHOW_settings(false);
                    gameGUIControll.PARTSHOW_SetBall(false);
                    gameGUIControll.PARTSHOW_Sliders(false);
                }
                return;
            }
			// Outside the tutorial, aiming shows every shooting control and re-enables the AI
			// button.
			arrowsVisible = true;
			sliderAndShootVisible = true;
			cameraSwitchVisible = true;
			setBallVisible = false;
			slidersVisible = false;
			resetVisible = false;
			freezeCameraVisible = true;
			settingsVisible = true;
			AIButtonVisible = true;
			playersVisible = true;

			gameGUIControll.turnBallSetGUI(false);

			// There are three ways to reveal the panel. The first state uses firstStateShowGUI.
			// With reset allowed, the game GUI and reset button appear after 0.35 s. Otherwise the
			// game GUI appears at once without the reset button.
			if (GameState.Instance.FirstState) {
				StartCoroutine ("firstStateShowGUI");
			} else if (GameState.Instance.ResetEnabled) {
				StartCoroutine ("gameGuiAndResetEnabled");
				resetVisible = true;
			} else {
				gameGUIControll.turnBallReSetGUI (false);
				gameGUIControll.turnGameGUI (true);
			}
            // The target-ball icon is refreshed on each entry into non-tutorial aiming.
            updateBallTarget();
        } else if (mode == Enums.GameflowMode.M_SET_FAUL || mode == Enums.GameflowMode.M_SET_FIRST) {

            // Ball placement replaces the shooting controls with the set-ball GUI and its sliders.
            // Player labels are hidden.
            arrowsVisible = false;
            sliderAndShootVisible = false;
            cameraSwitchVisible = false;
            setBallVisible = true;
            slidersVisible = true;
            resetVisible = false;
            freezeCameraVisible = false;
            settingsVisible = true;
            playersVisible = false;

            // From tutorial step 7 on, individual shooting parts are also hidden. Reaching
            // placement in step 7 is what unlocks the step change.
            if ( GameState . Instance . GameRules == Enums . Rules . Tutorial && TutorialState . Instance . Step >= 7 ) {
                if ( TutorialState . Instance . step == 7 ) {
                    TutorialState . Instance . StepChangeEnabled = true;
                }
                gameGUIControll.turnGameGUI(false);
                gameGUIControll.turnBallSetGUI(true);
                gameGUIControll.turnBallReSetGUI(false);
                gameGUIControll.PARTSHOW_allArrows(false);
                gameGUIControll.PARTSHOW_freezeCamera(false);
                gameGUIControll.PARTSHOW_powerSlider(false);
                gameGUIControll.PARTSHOW_camera(false);
                gameGUIControll.PARTSHOW_settings(true);

                arrowsVisible = false;
                sliderAndShootVisible = false;
                cameraSwitchVisible = false;
                setBallVisible = true;
                slidersVisible = true;
                resetVisible = false;
                freezeCameraVisible = false;
                settingsVisible = true;

                return;
            }

            gameGUIControll.turnGameGUI(false);
            gameGUIControll.turnBallSetGUI(true);
            gameGUIControll.turnBallReSetGUI(false);
            
        } else if (mode == Enums.GameflowMode.M_MOVING) {

            // While the balls move, everything but settings is hidden. The players bar is re-shown
            // only outside the tutorial.
            AIButtonVisible = false;
            arrowsVisible = false;
            sliderAndShootVisible = false;
            cameraSwitchVisible = false;
            setBallVisible = false;
            slidersVisible = false;
            resetVisible = false;
            freezeCameraVisible = false;
            settingsVisible = true;
            playersVisible = true;

            gameGUIControll.turnBallReSetGUI(false);
            gameGUIControll.turnBallSetGUI(false);
            gameGUIControll.turnGameGUIIgnoringPlayers(false);
            if ( GameState . Instance . GameRules != Enums . Rules . Tutorial ) {
                gameGUIControll.PARTSHOW_playersBar(true);
            }
        }
    }

    private IEnumerator startWait()
    {
        // This coroutine is started by name from the step 0-4 branch, so renaming it breaks that
        // call. After 0.3 s, steps 0 and 1 turn the game GUI off, step 2 leaves it but hides the
        // arrows, and steps 3 and 4 show the arrows.
        yield return new WaitForSeconds(0.3f);

        gameGUIControll.turnBallSetGUI(false);
        gameGUIControll.turnBallReSetGUI(false);
        if (TutorialState.Instance.Step < 2)
        {
            gameGUIControll.turnGameGUI(false);
        }

        if (TutorialState.Instance.Step > 2 && TutorialState.Instance.step != 5)
        {

            //Show arrows only after step 2 in tutorial
            gameGUIControll.PARTSHOW_allArrows(true);
            arrowsVisible = true;


        }
        else
        {
            gameGUIControll.PARTSHOW_allArrows(false);
            arrowsVisible = false;
        }

		// The settings button appears 0.25 s later, about 0.55 s after switchMode.
		StartCoroutine (showSettingsAfterSomeTime (true));
        settingsVisible = true;
        
    }

    private IEnumerator gameGuiAndResetEnabled()
    {
        // The 0.35 s delay applies before the reset button and the game GUI are shown together.
        yield return new WaitForSeconds(0.35f);
        gameGUIControll.turnBallReSetGUI(true);
        gameGUIControll.turnGameGUI(true);
    }

    private IEnumerator setFirstShowGUI() {
        // Hides the set-ball GUI at once and re-shows it 0.5 s later. It then shows a 2 s turn
        // popup that needs a valid activePlayerIndex.
        gameGUIControll.turnBallSetGUI(false);
        yield return new WaitForSeconds (0.5f);
        gameGUIControll.turnBallSetGUI(true);
        GameState.Instance.showPopUp(GameContr.getPlayerAtIndex(activePlayerIndex).name + " turn.", PopUpType.positive, 2f);
    }
	private IEnumerator showSettingsAfterSomeTime(bool show)
    {
		// A 0.25 s delay before the settings button is shown or hidden. shoot, startWait and the
		// CPU branch all use it.
		yield return new WaitForSeconds (0.25f); 
		gameGUIControll.PARTSHOW_settings (show);
	}
    private IEnumerator firstStateShowGUI()
    {
	    
		// The flags change at once so that other handlers see the aiming state at once. The panel
		// itself is hidden and then shown with the reset button after 0.3 s.
		StartCoroutine (showSettingsAfterSomeTime (true));
		resetVisible = true;
		arrowsVisible = true;
		sliderAndShootVisible = true;
		cameraSwitchVisible = true;
	    setBallVisible = false;
		slidersVisible = false;
	    freezeCameraVisible = true;
		settingsVisible = true;
		gameGUIControll.turnGameGUI(false);
        yield return new WaitForSeconds(0.3f);
        gameGUIControll.turnBallReSetGUI(true);
        gameGUIControll.turnGameGUI(true);
        // Setting ResetEnabled means that later aiming entries, once FirstState is false, take the
        // delayed reset path in switchMode.
        GameState.Instance.ResetEnabled = true;
        GameState.Instance.showPopUp(GameContr.getPlayerAtIndex(activePlayerIndex).name + " turn.", PopUpType.positive, 2f);
    }

    /// <summary>
    /// Returns power in game units, not the normalized slider position.
    /// </summary>
    public float getPower(){
        return vSliderValue;
    }

    public void setPower(float newPower)
    {
        vSliderValue = newPower;
        // Converts game units back to the slider's 0..1 position. For example, 2600 with range
        // 200..5000 gives (2600 - 200) / 4800 = 0.5. After the cap drops to 4400, the same power
        // gives 2400 / 4200 ≈ 0.571.
        gameGUIControll.setSliderValue((newPower - vSliderMinValue) / (vSliderMaxValue - vSliderMinValue));
    }

    public void setPointerVisibility(bool isVisible){

    }

    public void setPlayerData(BasePlayer p1, BasePlayer p2, int index){
        // Only names and types are stored here. The active index comes from the caller and is
        // pushed to the panel at the end.
        player1type = p1.PlayerData.BallType;
        player2type = p2.PlayerData.BallType;
        playerName1 = p1.name;
        playerName2 = p2.name;
        activePlayerIndex = index;
        
        // The ball-type icon depends on player 1 alone. Solid passes true and any other assigned
        // type passes false. None leaves the icon untouched.
        if(player1type != Enums.BallType.None) {
            if (player1type == Enums.BallType.Solid)
            {
                gameGUIControll.initializeBallType(true);
            }
            else
            {
                gameGUIControll.initializeBallType(false);
            }
        }

        gameGUIControll.setPlayer1Name(playerName1);
        gameGUIControll.setPlayer2Name(playerName2);

        // Number types show GameState's lowest ball number instead of a name. A type outside this
        // chain leaves the previous text in place.
        if (player1type == Enums.BallType.None) {
            player1TextType = "None";
        }
        else if (player1type == Enums.BallType.Solid) {
            player1TextType = "Solid";
        }
        else if (player1type == Enums.BallType.Stripes) {
            player1TextType = "Stripes";
        }
        else if (player1type == Enums.BallType.Black) {
            player1TextType = "Black";
        }
        else if ( player1type == Enums.BallType.Number ) {
            player1TextType = GameState . Instance . LowestBall . ToString ();
        }

        if (player2type == Enums.BallType.None) {
            player2TextType = "None";
        }
        else if (player2type == Enums.BallType.Solid) {
            player2TextType = "Solid";
        }
        else if (player2type == Enums.BallType.Stripes) {
            player2TextType = "Stripes";
        }
        else if (player2type == Enums.BallType.Black) {
            player2TextType = "Black";
        }
        else if ( player2type == Enums.BallType.Number ) {
            player2TextType = GameState . Instance . LowestBall . ToString ();
        }

        // Pushes the active index to the panel, whose setCurrentPlayer call receives it.
        gameGUIControll.setCurrentPlayer(activePlayerIndex);
    }

    /// <summary>
    /// Press down arrow So camera also goes down.
    /// </summary>
    public void arrowDown()
    {
        arrowDownPressed = true;
        arrowUpPressed = false;
        arrowLeftPressed = false;
        arrowRightPressed = false;
    }

    /// <summary>
    /// Press Up arrow So camera also goes up.
    /// </summary>
    public void arrowUp()
    {
        arrowUpPressed = true;
        arrowDownPressed = false;
        arrowLeftPressed = false;
        arrowRightPressed = false;
    }

    /// <summary>
    /// Press Left arrow So camera also goes left.
    /// </summary>
    public void arrowLeft()
    {
        arrowLeftPressed = true;
        arrowDownPressed = false;
        arrowUpPressed = false;
        arrowRightPressed = false;
    }

    /// <summary>
    /// Press Right arrow. So camera also goes right.
    /// </summary>
    public void arrowRight()
    {
        arrowRightPressed = true;
        arrowLeftPressed = false;
        arrowDownPressed = false;
        arrowUpPressed = false;
    }

    /// <summary>
    /// Clears all four flags. Nothing here clears them otherwise, so a press with no matching
    /// release keeps that direction set.
    /// </summary>
    public void releaseArrows()
    {
        arrowRightPressed = false;
        arrowLeftPressed = false;
        arrowDownPressed = false;
        arrowUpPressed = false;
    }

    /// <summary>
    /// Shoot!
    /// </summary>
    public void shoot()
    {
        // Without a TurnController the button does nothing, and the settings button is not touched
        // either.
        if (TC != null)
        {
            // In the tutorial only steps 5, 7 and 9 fire a shot. Other steps fire nothing but
            // still reach the delayed settings reveal below.
            if ( GameState . Instance . GameRules == Enums . Rules . Tutorial ) {
                // If curently we are in tutorial mode with steps.
                if (TutorialState.Instance.Step == 5)
                {
                    // 1500 is the same threshold that changePower uses for the step 5 semistep.
                    // With a 200..5000 range it means a slider position above (1500 - 200) / 4800
                    // ≈ 0.27.
                    if (vSliderValue > 1500)
                    {
                        TC.prepareShot(vSliderValue);
                        gameGUIControll.PARTSHOW_camera(false);
                        gameGUIControll.PARTSHOW_allArrows(false);
                        gameGUIControll.PARTSHOW_powerSlider(false);
                        gameGUIControll.turnBallReSetGUI(false);
                        gameGUIControll.turnGameGUI(false);
                        gameGUIControll.PARTSHOW_OTHER(false);
                    }
                    else
                    {
                        // A weak shot only shows a popup. The return skips the settings coroutine,
                        // so the aiming GUI stays as it was.
                        GameState.Instance.hidePopUp();
                        GameState.Instance.showPopUp("Too weak!", PopUpType.negative, 3f);
                        return;
                    }
                } else if ( TutorialState . Instance . Step == 7 || TutorialState . Instance . Step == 9 ) {
                    // In steps 7 and 9, after firing, only the parts the flags mark as visible are
                    // hidden.
                    TC.prepareShot(vSliderValue);
                    // Hide irrelevant stuff.
                    gameGUIControll.turnBallReSetGUI(false);
                    gameGUIControll.turnGameGUI(false);
                    if (cameraSwitchVisible) {
                        gameGUIControll.PARTSHOW_camera(false);
                    }
                    if (resetVisible) {
                        gameGUIControll.turnBallReSetGUI(false);
                    }
                    if (arrowsVisible) {
                        gameGUIControll.PARTSHOW_allArrows(false);
                    }
                    if (freezeCameraVisible) {
                        gameGUIControll.PARTSHOW_freezeCamera(false);
                    }
                    if (sliderAndShootVisible) {
                        gameGUIControll.PARTSHOW_powerSlider(false);
                    }
                    gameGUIControll.PARTSHOW_OTHER(false);
                }
				StartCoroutine (showSettingsAfterSomeTime (true));

            } else {
                // A normal shot hides the reset button and the game GUI, apart from the players.
                // The settings button comes back after 0.25 s.
                TC.prepareShot(vSliderValue);
                gameGUIControll.turnBallReSetGUI(false);
                gameGUIControll.turnGameGUIIgnoringPlayers(false);
				StartCoroutine (showSettingsAfterSomeTime (true));
            }
        }
        
    }

    public void changeMaxPowerAfterFirstMove () {
        // Clamps the current power into the new cap, so 4800 becomes 4400. The slider position is
        // not re-sent. The next changePower maps the same position onto the new range, so 0.5
        // becomes 200 + 0.5 × 4200 = 2300.
        vSliderMaxValue = vSliderMaxValueAfterFirstShot;
        if (vSliderValue > vSliderMaxValue) {
            vSliderValue = vSliderMaxValue;
        }
    }

    public void changePower() {
        // Inverse of setPower. A slider position of 0.5 with range 200..5000 gives 200 + 0.5 ×
        // 4800 = 2600.
        vSliderValue = vSliderMinValue + (gameGUIControll.getSliderValue() * (vSliderMaxValue - vSliderMinValue));

        if ( GameState . Instance . GameRules == Enums . Rules . Tutorial && TutorialState . Instance . Step == 5 ) {

            // The two thresholds form a band. Above 1500 the semistep is set and the hint appears,
            // below 1250 it is cleared, and values between leave it unchanged, so small slider
            // jitter doesn't toggle it.
            if ( !TutorialState . Instance . GetSemistep ( 0 ) && vSliderValue > 1500 ) {
                TutorialState . Instance . setSemistep ( 0 , true );
                GameState . Instance . hidePopUp ();
                GameState . Instance . showPopUp ( "Now click the arrows below the slider to perform shot!" , 3f );
            } else if ( TutorialState . Instance . GetSemistep ( 0 ) && vSliderValue < 1250 ) {
                TutorialState.Instance.setSemistep(0, false);
            }
        }
    }

    public void switchCamera()
    {
        // With no CameraController assigned, the button does nothing.
        if (CC != null)
        {
            CC.switchCameras();
        }
        
    }

    public void showSettings () {
        // On the end screen the settings panel doesn't open.
        if ( GameState . Instance . GameFinished ) { // Dont't do anything in end screen
            return;
        }

        settingsVisible = true;

        // In the tutorial the visible parts are hidden by their flags, and settingsClose restores
        // them by the same flags. Outside the tutorial nothing is hidden here, because
        // settingsClose rebuilds the GUI with switchMode.
        if ( GameState . Instance . GameRules == Enums . Rules . Tutorial ) {
            if (cameraSwitchVisible) {
                gameGUIControll.PARTSHOW_camera(false);
            }
            if (resetVisible) {
                gameGUIControll.turnBallReSetGUI(false);
            }
            if (arrowsVisible) {
                gameGUIControll.PARTSHOW_allArrows(false);
            }
            if (freezeCameraVisible) {
                gameGUIControll.PARTSHOW_freezeCamera(false);
            }
            if (sliderAndShootVisible) {
                gameGUIControll.PARTSHOW_powerSlider(false);
            }

        }



        // The theme labels are refreshed from GameController each time the panel opens. The
        // settings button is hidden while the panel is open.
        gameGUIControll.turnSettings(true);
        gameGUIControll.setThemeName(GameContr.getThemeTexture());
        gameGUIControll.setBallThemeName(GameContr.getBallThemeTexture());
        gameGUIControll.PARTSHOW_settings(false);
        GameState.Instance.hidePopUp();
    }

    public void freezeCamera()
    {
        // Unlike switchCamera, this doesn't check CC for null before using it.
        CC.toggleFreezeCameraActive();
    }
    public void setRotatingCameraIcon(int activeCamera)
    {
        gameGUIControll.setRotatingCameraIcon(activeCamera);
    }

    public void setCurrentFreezeCameraIcon(int freezeIcon)
    {
        // setCurrentFreezeCameraIcon and setFreezeCameraIcon forward the same value to the same
        // panel call.
        gameGUIControll.setFreezeCameraIcon(freezeIcon);
    }

    public void setFreezeCameraIcon(int freezeIcon)
    {
        gameGUIControll.setFreezeCameraIcon(freezeIcon);
    }

    public void updateBalls (List<BallScript> balls) {
        gameGUIControll.updateBalls(balls);
    }

    public void setBall()
    {
        // In tutorial step 8 the ball must be inside the target region, which semistep 0 records.
        // Step 9 passes straight through, and every other tutorial step ignores the button.
        if ( GameState . Instance . GameRules == Enums . Rules . Tutorial ) {
            if ( TutorialState . Instance . Step == 8 ) {
                if ( TutorialState . Instance . GetSemistep ( 0 ) ) {
                    TutorialState . Instance . StepChangeEnabled = true;

                } else {
                    GameState . Instance . hidePopUp ();
                    GameState . Instance . showPopUp ( "You're not there yet. Place the cue ball in the yellow region" , 3f);
                    return;
                }
            } else if ( TutorialState . Instance . Step == 9 ) {
            } else {
                return;
            }
        }

        // Confirming placement goes back to aiming through GameController. It then allows the
        // reset button on later aiming entries.
        GameContr.switchMode(Enums.GameflowMode.M_AIMING);

        GameState.Instance.ResetEnabled = true;
    }

    /// <summary>
    /// Checks if user has touched slider. We use this function to determine whenever to the camera.
    /// </summary>
    /// <param name="touchPoint">Untransformed point coordinates. (Non normalized)</param>
    /// <returns></returns>
    public bool isTouchOnSlider(Vector2 touchPoint)
    {
        // sliderRect is screen space as captured in Start, so any later layout change is seen only
        // if SliderRect is reassigned.
        if (sliderRect.Contains(touchPoint))
        {
            return true;
        }
        return false;
    }
    public void getBallSetSliderX() {
        // Each axis handler sends all three current slider values to the camera controller, so
        // moving any one slider repositions the ball from the full current triple.
        setBallSliderXValue = gameGUIControll.getBallSetSliderX();
        CC.setBallPositionFromSlider (gameGUIControll . getBallSetSliderX () , gameGUIControll . getBallSetSliderY () , gameGUIControll . getBallSetSliderZ ()) ;
    }
    public void getBallSetSliderY()
    {
        setBallSliderXValue = gameGUIControll.getBallSetSliderY();
        CC.setBallPositionFromSlider(gameGUIControll.getBallSetSliderX(), gameGUIControll.getBallSetSliderY(), gameGUIControll.getBallSetSliderZ());
    }

    public void getBallSetSliderZ()
    {
        setBallSliderXValue = gameGUIControll.getBallSetSliderZ();
        CC.setBallPositionFromSlider(gameGUIControll.getBallSetSliderX(), gameGUIControll.getBallSetSliderY(), gameGUIControll.getBallSetSliderZ());
    }

    public void setBallSetSliders(Vector3 newValues)
    {
        // Axes are selected by the strings "x", "y" and "z", which the panel's setBallSetPower
        // receives.
        gameGUIControll.setBallSetPower (newValues . x , "x");
        gameGUIControll.setBallSetPower(newValues.y, "y");
        gameGUIControll.setBallSetPower(newValues.z, "z");
    }

    public void setBallSetPower(float power, string axis)
    {
        gameGUIControll.setBallSetPower (power , axis);
    }

    public void reSetBall()
    {
        // The freeze camera is switched off first so the view isn't frozen while the ball is being
        // placed.
        if (CC != null && CC.FreezeCameraActive)
        {
            CC.toggleFreezeCameraActive();
        }

        // The first move uses M_SET_FIRST and any later reset uses M_SET_FAUL. The reset button is
        // hidden after the mode switch.
        if (GameState.Instance.IsFirstMove)
        {
            GameContr.switchMode(Enums.GameflowMode.M_SET_FIRST);
        }
        else
        {
            GameContr.switchMode(Enums.GameflowMode.M_SET_FAUL);
        }

        gameGUIControll.turnBallReSetGUI(false);
    }

    public void settingsResume()
    {
        // Keeps the current settings by saving them as defaults, then closes the panel.
        // settingsCancel does the reverse.
        GameContr.setCurrentSettingsAsDefaults();
        settingsClose();
    }

    public void settingsClose()
    {
        settingsVissible = false;
        // Closing always unpauses and brings back the settings button.
        gameGUIControll.turnSettings(false);
        GameState.Instance.togglePause(false);
        gameGUIControll.PARTSHOW_settings(true);
        settingsVisible = true;

        if (GameState.Instance.GameRules == Enums.Rules.Tutorial)
        {
            // Tutorial parts are restored from the same flags showSettings used to hide them, then
            // the current tutorial popup is shown again.
            if (cameraSwitchVisible)
            {
                gameGUIControll.PARTSHOW_camera(true);
            }
            if (resetVisible)
            {
                gameGUIControll.turnBallReSetGUI(true);
            }
            if (arrowsVisible)
            {
                gameGUIControll.PARTSHOW_allArrows(true);
            }
            if (freezeCameraVisible)
            {
                gameGUIControll.PARTSHOW_freezeCamera(true);
            }
            if (sliderAndShootVisible)
            {
                gameGUIControll.PARTSHOW_powerSlider(true);
            }
            // The set-ball GUI comes back only if the game is in a placement mode.
            if ( GameState . Instance . getCurrentGameFlowMode () == Enums . GameflowMode . M_SET_FAUL || GameState.Instance.getCurrentGameFlowMode() == Enums.GameflowMode.M_SET_FIRST ) {
                gameGUIControll . turnBallSetGUI ( true );
            }
            TutorialState.Instance.showCurrentPopup();

        } else {
            // Outside the tutorial the whole GUI is rebuilt from the current mode instead of being
            // restored part by part.
            switchMode(GameState.Instance.getCurrentGameFlowMode());
        }
        
    }
    public void backToMenu()
    {
        // DestroyImmediate removes the "UserPreferences" object found by name before the scene
        // load. The game is then unpaused and the scene is loaded by name, so "scene2" must be in
        // the build.
        DestroyImmediate(GameObject.Find("UserPreferences"));

        GameState.Instance.togglePause(false);
        Application.LoadLevel("scene2");

    }


    public void switchLight()
    {
        // Each switch reads its value from the panel and hands it to GameController.
        GameContr.setBrightness(gameGUIControll.getBrightness());
    }

    public void switchSound()
    {
        GameContr.setSound(gameGUIControll.getSound());
    }
    public void switchMusic()
    {
        GameContr.setMusic(gameGUIControll.getMusic());

    }

    public void settingsCancel()
    {
        settingsVisible = false;
        // Reverts to the saved defaults before closing, the reverse of settingsResume.
        GameContr.restoreDefaultsSettings();
        settingsClose();
    }

    public void switchTableTheme() {
        // GameController advances the theme and returns the new name, which the panel then shows.
        gameGUIControll.setThemeName (GameContr.switchThemeTexture());
    }

    public void switchBallTheme() {
        gameGUIControll.setBallThemeName(GameContr.switchBallThemeTexture());
    }

    public void tutorialPopupInfo()
    {
        TutorialState.Instance.showCurrentPopup();
    }

    public void showExitPopup() {
        // The callbacks are method names on this same object, so renaming hideExitPopup or
        // exitToMenu breaks the popup buttons.
        GameState . Instance . showBlackPopUp ( "Exit game" , "Are you sure you want to quit?" , PopUpType . positive , gameObject , gameObject , "hideExitPopup" , "exitToMenu" , "No" , "Yes" );
    }

    public void hideExitPopup() {
        GameState . Instance . hidePopUp ();
    }

    public void exitToMenu() {
        // Unlike backToMenu, this destroys the MenuSettings object held by GameController, then
        // unpauses and loads "scene2".
        Destroy ( GameContr . MenuSettings . gameObject );
        GameState . Instance . togglePause ( false );
        Application . LoadLevel ( "scene2" );
    }

    public void updateBallTarget()
    {
        // Looks up the name of the first ball the shot would hit, turns it into a texture through
        // GameController, and shows it as the target icon.
        gameGUIControll.updateBallTarget(GameContr.getBallTexture(CC.shootingScript.getFirstCollisionTargetName()));
    }

    public void setFaul(bool faul) {
        gameGUIControll . setFaul ( faul );
    }

    public void StartSounds()
    {
        gameGUIControll . StartSounds ();
    }

    public void turnCrosshair ( bool on ) {
        gameGUIControll . turnCrosshair ( on );
    }
    #region GettersAndSetters

    /// <summary>
    /// These are plain accessors over the fields above, with no validation. Setting a Rect or size
    /// here does not re-run the layout done in Start.
    /// </summary>
    public int ActivePlayerIndex
    {
        get { return activePlayerIndex; }
        set { activePlayerIndex = value; }
    }

    public GUIStyle ActivePlayerStyle
    {
        get { return activePlayerStyle; }
        set { activePlayerStyle = value; }
    }



    public bool ArrowDownPressed
    {
        get { return arrowDownPressed; }
        set { arrowDownPressed = value; }
    }



    public bool ArrowLeftPressed
    {
        get { return arrowLeftPressed; }
        set { arrowLeftPressed = value; }
    }



    public bool ArrowRightPressed
    {
        get { return arrowRightPressed; }
        set { arrowRightPressed = value; }
    }



    public float ArrowSize
    {
        get { return arrowSize; }
        set { arrowSize = value; }
    }



    public bool ArrowsVisible
    {
        get { return arrowsVisible; }
        set { arrowsVisible = value; }
    }



    public bool ArrowUpPressed
    {
        get { return arrowUpPressed; }
        set { arrowUpPressed = value; }
    }



    public float BorderPadding
    {
        get { return borderPadding; }
        set { borderPadding = value; }
    }



    public float ButtonHeight
    {
        get { return buttonHeight; }
        set { buttonHeight = value; }
    }



    public float ButtonWidth
    {
        get { return buttonWidth; }
        set { buttonWidth = value; }
    }



    public Rect CameraRect
    {
        get { return cameraRect; }
        set { cameraRect = value; }
    }



    public bool CameraSwitchVisible
    {
        get { return cameraSwitchVisible; }
        set { cameraSwitchVisible = value; }
    }

    public GameGUIControll GameGUIControll
    {
        get { return gameGUIControll; }
        set { gameGUIControll = value; }
    }

    public GUIStyle InactivePlayerStyle
    {
        get { return inactivePlayerStyle; }
        set { inactivePlayerStyle = value; }
    }



    public Rect Player1LabelPos
    {
        get { return player1LabelPos; }
        set { player1LabelPos = value; }
    }



    public string Player1TextType
    {
        get { return player1TextType; }
        set { player1TextType = value; }
    }



    public Enums.BallType Player1type
    {
        get { return player1type; }
        set { player1type = value; }
    }



    public Rect Player2LabelPos
    {
        get { return player2LabelPos; }
        set { player2LabelPos = value; }
    }



    public string Player2TextType
    {
        get { return player2TextType; }
        set { player2TextType = value; }
    }



    public Enums.BallType Player2type
    {
        get { return player2type; }
        set { player2type = value; }
    }



    public string PlayerName1
    {
        get { return playerName1; }
        set { playerName1 = value; }
    }



    public string PlayerName2
    {
        get { return playerName2; }
        set { playerName2 = value; }
    }



    public bool SetBallVisible
    {
        get { return setBallVisible; }
        set { setBallVisible = value; }
    }



    public Rect ShootRect
    {
        get { return shootRect; }
        set { shootRect = value; }
    }



    public bool SliderAndShootVisible
    {
        get { return sliderAndShootVisible; }
        set { sliderAndShootVisible = value; }
    }



    public Rect SliderRect
    {
        get { return sliderRect; }
        set { sliderRect = value; }
    }



    public float VSliderMaxValue
    {
        // Unlike changeMaxPowerAfterFirstMove, this setter doesn't clamp the current power into
        // the new range.
        get { return vSliderMaxValue; }
        set { vSliderMaxValue = value; }
    }

    public float VSliderMaxValueAfterFirstShot
    {
        get { return vSliderMaxValueAfterFirstShot; }
        set { vSliderMaxValueAfterFirstShot = value; }
    }

    public float VSliderMinValue
    {
        get { return vSliderMinValue; }
        set { vSliderMinValue = value; }
    }



    public float VSliderValue
    {
        get { return vSliderValue; }
        set { vSliderValue = value; }
    }


    public Rect ArrowsRect
    {
        get { return arrowsRect; }
        set { arrowsRect = value; }
    }

    public Rect SettingsRect
    {
        get { return settingsRect; }
        set { settingsRect = value; }
    }

    public float LockedX
    {
        get { return lockedX; }
        set { lockedX = value; }
    }

    public bool FreezeCameraVisible
    {
        get { return freezeCameraVisible; }
        set { freezeCameraVisible = value; }
    }

    public bool ResetVisible
    {
        get { return resetVisible; }
        set { resetVisible = value; }
    }

    public bool SettingsVisible
    {
        get { return settingsVisible; }
        set { settingsVisible = value; }
    }

    public bool SlidersVisible
    {
        get { return slidersVisible; }
        set { slidersVisible = value; }
    }

    #endregion

    public float getSound() {
        // The sound and music values are kept only in the panel, and these methods pass them
        // through.
        return gameGUIControll.getSound();
    }

    public float getMusic() {
        return gameGUIControll.getMusic();
    }

    public void setSound(float sound) {
        gameGUIControll.setSound(sound);
    }

    public void setMusic(float music) {
        gameGUIControll.setMusic(music);
    }
       
}
