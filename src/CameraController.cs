using UnityEngine;

/// <summary>
/// Owns the rotating, freeze, side (x, y, z) and after-shot cameras, keeps one of them active, and
/// routes arrow, swipe, pinch and tap input to it.
/// </summary>
public class CameraController : MonoBehaviour {

	public GameObject mainCamera; //main, rotating camera as a Main Camera object (has the camera component)
	public RotatingCamera mainCameraScript; //main, rotating camera as a RotatingCamera object
	public FreezeCamera freezeCameraScript;
	
	public OrthoCamera CameraX; //side camera, axis x
	public OrthoCamera CameraY; //side camera, axis y
	public OrthoCamera CameraZ; //side camera, axis z
	
	public BaseCamera afterShotCamera; //camera after shot
	
	public BaseCamera activeCamera; //active camera script
	
	public Camera backgroundCamera;
	
	public GameObject whiteBall; //White ball in scene
	
	public shooting shootingScript; //Shooting script

	public PlayGUI GUIContr;
	
	public TurnController TC; //turn controller

    private BasePlayer activePlayer;
	
	float arrowXSpeed = 0.15f; //speed rotation for the buttons
	float arrowYSpeed = 0.1f;	
		
	float lastSliderValue; //Saved slider value - to detect if the value has changed
	
	float transparencyStart; //zoom value, when camera starts getting transparency when close to the subject

	bool rotationEnabled; //is rotation enabled for current mode
	bool aimingEnabled;	//is shooting aiming enabled for current mode
	bool settingEnabled; //is placing white ball at the start enabled for current mode
	
	Rect fieldYRect;
	Rect fieldZRect;

	bool freezeCameraActive;
	bool freezeCameraChangedInOrtho;

	bool isTweening;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		
		//set camera looking at with value 0 for both angles
		if(mainCameraScript != null){
			// Zero deltas and sensitivities, the same call switchCameras makes when returning to
			// the rotating view.
			mainCameraScript.rotateObject(0, 0, 0, 0, 0);
		}
		//After start, there is need to be happening - here, it is a shooting change
		if(shootingScript != null) shootingScript.updateAiming();
		
		//after start, update texture for ball - to have handy shooting circle indicator
		updateWhiteBallGhostTexture();
	}
	
	/// <summary>
	/// Awake runs before Start, so mainCameraScript is already filled when Start uses it.
	/// </summary>
	void Awake(){
	
		initializeVariables();
		
	}
	
	public void initializeVariables(){
	
		//Main camera readed
		if(mainCamera != null) {
			mainCameraScript = mainCamera.GetComponent<RotatingCamera>();
		}
	
		//start transparency value
		transparencyStart = 4.0f;
		
		//side cameras readed
		GameObject[] sideCameras = GameObject.FindGameObjectsWithTag ("sideCamera");
		// Each tagged object must carry an OrthoCamera. An axis other than "x", "y" or "z" is
		// ignored, and when two share an axis the last one found wins.
		foreach(GameObject sideCamera in sideCameras){
			OrthoCamera tempOrtho = sideCamera.GetComponent<OrthoCamera>();
			if(tempOrtho.axis == "x") CameraX = tempOrtho; //temporary, side camera along x axis
			else
			if(tempOrtho.axis == "y") CameraY = tempOrtho; //temporary, side camera along y axis
			else
			if(tempOrtho.axis == "z") CameraZ = tempOrtho; //temporary, side camera along z axis
		}
		
		//active camera - main camera (rotating camera)
		activeCamera = mainCameraScript;
		
		//camera statuses reset
		rotationEnabled = false;
		aimingEnabled = false;
		settingEnabled = false;
		
		//side cameras coordinates - for screen borders
		fieldYRect = new Rect(0,0,0,0);
		fieldZRect = new Rect(0,0,0,0);
		
		// afterShotCamera and freezeCameraScript must be assigned in the inspector; they are used
		// without a null check.
		afterShotCamera.IsActive = false;
		afterShotCamera.gameObject.camera.enabled = false;
		
		freezeCameraActive = false;
		freezeCameraScript.gameObject.camera.enabled = false;

		freezeCameraChangedInOrtho = false;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {	

		// Camera input is read only while no ball is moving. In the tutorial, && binds tighter
		// than ||, so arrows are read only from step 3 on and never in step 5; the same holds for
		// CPU turns.
		if(!TC.getBallsMoving()){
			if(GameState.Instance.GameRules != Enums.Rules.Tutorial || TutorialState.Instance.Step > 2 && TutorialState.Instance.Step != 5)
				if(!GameState.Instance.ActiveCPU)
					getArrowsPressed();
			float newSliderValue = GUIContr.getPower();
			// Aiming is refreshed only when the power value changed since the last frame.
			if (newSliderValue != lastSliderValue){ 
				updateShootingAiming();				
			}
			lastSliderValue = newSliderValue;
		}


	}
   
	void LateUpdate () {
		// LateUpdate runs after every Update, so the tweened direction is applied after the
		// frame's input. isTweening is cleared only by endMainCameraTween.
		if(isTweening){
			mainCameraScript.correctDirection(mainCameraScript.tweenController.transform.forward);
			shootingScript.updateAiming();
		}
		else if(Input.GetKey("x")){
			tweenMainCameraRotation(Vector3.right);
		}
	}
	
	/// <summary>
	/// Reloads the camera controller for player.
	/// </summary>
	/// <param name="player">Player.</param>
	/// <param name="loadRotation">If set to <c>true</c> load rotation.</param>
	public bool reloadCameraControllerForPlayer(BasePlayer player, bool loadRotation = true){
		// Every camera is switched off before the argument checks, so a false return leaves no
		// camera enabled.
		CameraX.thisCamera.enabled = false;
		CameraY.thisCamera.enabled = false;
		CameraZ.thisCamera.enabled = false;
		mainCameraScript.thisCamera.enabled = false;
		
		freezeCameraActive = false;
		freezeCameraChangedInOrtho = false;
		freezeCameraScript.thisCamera.enabled = false;
		
		if (player == null) {
			return false;
		}
		// activePlayer is set before PlayerData is checked. A player without PlayerData still
		// becomes active, and the input handlers then return early.
		activePlayer = player;

		if (player.PlayerData == null) {
			return false;
		}
		
		CameraX.IsEnabled = player.PlayerData.CameraXEnabled;
		CameraY.IsEnabled = player.PlayerData.CameraYEnabled;
		CameraZ.IsEnabled = player.PlayerData.CameraZEnabled;

		// The saved camera is found by GameObject name with GameObject.Find, which returns only
		// active objects. The saved name must therefore match exactly one active object carrying a
		// BaseCamera.
		if(activeCamera.name != player.PlayerData.ActiveCameraName){
			activeCamera.makeMain(false);
			activeCamera = GameObject.Find(player.PlayerData.ActiveCameraName).GetComponent<BaseCamera>();
			activeCamera.makeMain(true);
		} else {
			activeCamera.thisCamera.enabled = true;
		}
        setCurrentCameraIcon(activeCamera.name);

        //Load saved rotation is default
		if(loadRotation){
			mainCameraScript.setPositionForPlayer(player.PlayerData.LastDistance, player.PlayerData.LastRotation);
		}
		
        shootingScript.setAimingMode(player.AimingMode);

        //glow enabled for player
        shootingScript.setGlow(player.GlowEnabled);

        shootingScript.updateAiming();
        
        setTransparencyFromZoom(mainCameraScript.ActualDistance);

        // The icon follows the saved CameraFreeEnabled flag, not freezeCameraActive, which was
        // reset to false above.
        setCurrentFreezeCameraIcon(activePlayer.PlayerData.CameraFreeEnabled);
        return true;

    }

    /// <summary>
    /// Processes the arrow press. Sends left, right, up, down value.
    /// </summary>
    /// <param name="left">If set to <c>true</c> left.</param>
    /// <param name="right">If set to <c>true</c> right.</param>
    /// <param name="up">If set to <c>true</c> up.</param>
    /// <param name="down">If set to <c>true</c> down.</param>
    public void processArrowPress(bool left = false, bool right = false, bool up = false, bool down = false){
		// activePlayer must already be set by reloadCameraControllerForPlayer; only a missing
		// PlayerData is guarded.
		if (activePlayer.PlayerData == null) {
			return;
		}
		if(GameState.Instance.GameRules == Enums.Rules.Tutorial){
			if (TutorialState.Instance.Step < 2 || TutorialState.Instance.Step == 5) return;
		}
		// Sensitivity is scaled to the resolution, e.g. Sensitivity 1 at 1920x1080 gives 300/1920
		// = 0.156 for x and 200/1080 = 0.185 for y. Off iPhone these are halved to 0.078 and
		// 0.093.
		float sensitivity = activePlayer.Sensitivity * 300 / Screen.width; //Dependent on the resolution
		float sensitivityY = activePlayer.Sensitivity * 200 / Screen.height; //Dependent on the resolution

		if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
			sensitivity = 0.5f * sensitivity;
			sensitivityY = 0.5f * sensitivityY;	
		}
		
		float valueX = 0f; //arrow value for x - rotation
		float valueY = 0f;

        //add or subtract move values
        if (left) valueX -= arrowXSpeed; //left
		if (right) valueX += arrowXSpeed; //right
		if (up) valueY += arrowYSpeed; //up (note, that mouse y coordinates increase up)
		if (down) valueY -= arrowYSpeed; //down (note, that mouse y coordinates decrease down)
		
		if(activeCamera.Type == "Rotating"){ //Actived camera - rotating - rotation processed around XZ axis
			// The freeze camera gets four times the sensitivity of the main one.
			if(freezeCameraActive){ //for freeze camera, sensitivity bound is increased - this function is getting slower
				sensitivity *= 4;
				sensitivityY *= 4;
			}

			// Aiming, transparency and tutorial progress are updated only when rotateObject
			// reports true.
			if(mainCameraScript.rotateObject(valueX, valueY, sensitivity, sensitivityY, 1f)){
				shootingScript.updateAiming();
				if(freezeCameraActive)
					setTransparencyFromZoom( freezeCameraScript.ActualDistance );
				else
					setTransparencyFromZoom( mainCameraScript.ActualDistance );
				
				if(GameState.Instance.GameRules == Enums.Rules.Tutorial){
					if(TutorialState.Instance.Step == 3){
						// Step 3 counts movement by input magnitude, e.g. left+up at default
						// speeds adds sqrt(0.15² + 0.1²) ≈ 0.18 per call.
						TutorialState.Instance.addMovesInStep(new Vector3(valueX, valueY, 0.0f).magnitude);
					}
					else if(TutorialState.Instance.Step == 6 && freezeCameraActive){
						TutorialState.Instance.setSemistep(2, true);
					}
				}
			}
		}
		else if(activeCamera.Type == "Ortho"){ //Actived camera - ortho - only left and right value applied
			// Ortho views use only left and right, and left wins if both are pressed. The 0.025
			// step is fixed and not scaled by sensitivity.
			OrthoCamera tempOrtho = activeCamera.gameObject.GetComponent<OrthoCamera>();
			bool processXorY = false;
			if(left){
				mainCameraScript.rotateAroundAxis(tempOrtho.axis, 0.025f);
				processXorY = true;
			}
			else if(right){
				mainCameraScript.rotateAroundAxis(tempOrtho.axis, -0.025f);
				processXorY = true;
			}
			
			if(processXorY) shootingScript.updateAiming();
		}		
	}
	
	/// <summary>
	/// Gets the arrows pressed - left, right, up, down.
	/// </summary>
	public void getArrowsPressed(){
		//if arrow left, right, up or down is pressed
		if(GUIContr.ArrowLeftPressed || GUIContr.ArrowRightPressed || GUIContr.ArrowUpPressed|| GUIContr.ArrowDownPressed){
			//process the arrow press (with certain parameter, left, right, up, down)
			processArrowPress(GUIContr.ArrowLeftPressed, GUIContr.ArrowRightPressed, GUIContr.ArrowUpPressed, GUIContr.ArrowDownPressed);
			//update ball target (aiming circle 2D image) - because of changes in direction
			GUIContr.updateBallTarget();
		}
	}

	/// <summary>
	/// Sets only the flag; unlike toggleFreezeCameraActive it enables or disables no camera. The
	/// FreezeCameraActive property does the same.
	/// </summary>
	public void setFreezeCameraActive(bool isActive){
		freezeCameraActive = isActive;
	}

	public bool getFreezeCameraActive(){
		return freezeCameraActive;
	}

	/// <summary>
	/// Switching freeze on copies the main camera's angles, position, rotation and distances into
	/// the freeze camera. Switching it off re-enables the main camera.
	/// </summary>
	public void toggleFreezeCameraActive(){
		freezeCameraActive = !freezeCameraActive;
		freezeCameraScript.thisCamera.enabled = freezeCameraActive;
		if(freezeCameraActive){
			freezeCameraScript.setLocation(mainCameraScript.getX(), mainCameraScript.getY(), mainCameraScript.transform.position, mainCameraScript.transform.rotation, mainCameraScript.Distance, mainCameraScript.ActualDistance);
			freezeCameraScript.rotateObject(0, 0, 0, 0, 1f);
		} else {
			setTransparencyFromZoom( mainCameraScript.ActualDistance );
			mainCameraScript.thisCamera.enabled = true;
			freezeCameraScript.thisCamera.enabled = false;
		}
		// Runs once per tutorial: semistep 0 of step 6 gates revealing the camera and arrow
		// controls.
		if(GameState.Instance.GameRules == Enums.Rules.Tutorial && TutorialState.Instance.Step == 6 && TutorialState.Instance.GetSemistep(0) == false){
			TutorialState.Instance.setSemistep(0, true);
			GUIContr.GameGUIControll.PARTSHOW_camera(true);
			GUIContr.GameGUIControll.PARTSHOW_allArrows(true);
			GUIContr.ArrowsVisible = true;
			GUIContr.CameraSwitchVisible = true;

			GameState.Instance.hidePopUp();
			GameState.Instance.showPopUp("Now you can look around without changing the shotdirection. Use the arrows to aim", 6.0f);
		}
	}
	
	/// <summary>
	/// Processes the pinch - zoom on mobile.
	/// </summary>
	/// <param name="pinchDuration">Pinch duration.</param>
	/// <param name="touchDelta">Touch delta.</param>
	public void processPinch(float pinchDuration, float touchDelta){
		float sensitivity = activePlayer.Sensitivity * 5.0f; //default sensitivity

		// A zoom factor, e.g. Sensitivity 1, deltaTime 0.02 and touchDelta 2 give 1 - 5·0.02·2 =
		// 0.8.
		float delta = (1 - sensitivity * Time.deltaTime * touchDelta);

		if(activeCamera.Type == "Rotating"){
			if(!freezeCameraActive){
                mainCameraScript.processZoom(delta);
				setTransparencyFromZoom(mainCameraScript.ActualDistance);
			}
			else {
                freezeCameraScript.processZoom(delta);
				setTransparencyFromZoom(freezeCameraScript.ActualDistance);
			}
			
		}
		else if(GameState.Instance.getCurrentGameFlowMode() == Enums.GameflowMode.M_MOVING || GameState.Instance.getCurrentGameFlowMode() == Enums.GameflowMode.M_SET_FAUL || GameState.Instance.getCurrentGameFlowMode() == Enums.GameflowMode.M_SET_FIRST) 
		    (afterShotCamera as AfterShotCamera).processZoom(delta);
	}

	/// <summary>
	/// Processes the tap - used on freeze camera to rotate it on active ortho camera side.
	/// </summary>
	/// <param name="touchDeltaX">Touch delta x.</param>
	/// <param name="touchDeltaY">Touch delta y.</param>
	/// <param name="touchVector">Touch vector.</param> 
	public void processTap(float touchDeltaX, float touchDeltaY, Vector3 touchVector){
		// In moving mode a tap always goes to the after-shot camera, whatever view is active.
		if(GameState.Instance.getCurrentGameFlowMode() == Enums.GameflowMode.M_MOVING)
			(afterShotCamera as AfterShotCamera).speedRound();
		else	 if(activeCamera.Type == "Ortho"){
			OrthoCamera tempOrtho = activeCamera.gameObject.GetComponent<OrthoCamera>();
			mainCameraScript.rotateObjectOnTheSide(touchVector, tempOrtho);
			// Marks that the main camera's direction was changed from an ortho view; switchCameras
			// reads this when returning to the rotating view.
			freezeCameraChangedInOrtho = true;
			shootingScript.updateAiming();
			setTransparencyFromZoom(mainCameraScript.ActualDistance);
		}
	}
	
	/// <summary>
	/// Processes the swipe - used to rotate camera on mobile device.
	/// </summary>
	/// <param name="touchDeltaX">Touch delta x.</param>
	/// <param name="touchDeltaY">Touch delta y.</param>
	/// <param name="touchVector">Touch vector.</param>
	public void processSwipe(float touchDeltaX = 0f, float touchDeltaY = 0f, Vector3 touchVector = new Vector3()){
		if (activePlayer.PlayerData == null) {
			return;
		}
		float sensitivity = activePlayer.Sensitivity;
		float sensitivityY = activePlayer.Sensitivity;
		//If setting is allowed
		if(GameState.Instance.getCurrentGameFlowMode() == Enums.GameflowMode.M_MOVING)
			(afterShotCamera as AfterShotCamera).rotateObject(touchDeltaX, touchDeltaY, sensitivity, sensitivityY, activePlayer.Invert);
		else if(aimingEnabled){
			if(activeCamera.Type == "Rotating"){
				if(!freezeCameraActive) {
					if(mainCameraScript.rotateObject(touchDeltaX, touchDeltaY, sensitivity, sensitivityY , activePlayer.Invert)){
						//When moved, reset path line and transparency			
						shootingScript.updateAiming();
						setTransparencyFromZoom( mainCameraScript.ActualDistance );
					}
				}
				else {
					freezeCameraScript.rotateObject(touchDeltaX, touchDeltaY, sensitivity, sensitivityY, activePlayer.Invert);
					setTransparencyFromZoom( freezeCameraScript.ActualDistance );
				}
			}
			else if(activeCamera.Type == "Ortho"){
				OrthoCamera tempOrtho = activeCamera.gameObject.GetComponent<OrthoCamera>();
				mainCameraScript.rotateObjectOnTheSide(touchVector, tempOrtho);
				freezeCameraChangedInOrtho = true;
				shootingScript.updateAiming();
				setTransparencyFromZoom( mainCameraScript.ActualDistance );
			}	
		}
		//If setting is allowed, currently used for freeze camera, to have the ability to switch active camera and look around
		else if(settingEnabled){
			mainCameraScript.rotateObject(touchDeltaX, touchDeltaY, sensitivity, sensitivityY, activePlayer.Invert);
			setTransparencyFromZoom( mainCameraScript.ActualDistance );
		}
	}
	
	/// <summary>
	/// Updates the shooting aiming data and checks for distance to prevent obstacles to be in the line of the cuestick.
	/// </summary>
	public void updateShootingAiming(){
		shootingScript.updateAiming();
		if(mainCameraScript != null)
			setTransparencyFromZoom( mainCameraScript.ActualDistance );
	}
	
	/// <summary>
	/// Sets the transparencies of components - obstacles if main camera zoom on the white ball.
	/// </summary>
	/// <param name="actualDistance">Actual distance.</param>
	public void setTransparencyFromZoom( float actualDistance  ){
		// The crosshair depends on the main camera's own distance, not on the argument, and shows
		// only when that distance is exactly 0 and the main camera is main.
		if(mainCameraScript.ActualDistance == 0.0f && mainCameraScript.Main) GUIContr.turnCrosshair(true);
			else GUIContr.turnCrosshair(false);
		// Closer than 0.5 in the rotating view, the first shot line is hidden.
		if(actualDistance < 0.5f && activeCamera.Type == "Rotating") shootingScript.toggleFirstLineVisibility(false);
		else shootingScript.toggleFirstLineVisibility(true);
		
        //When using main camera, count transparency
		if(activeCamera.Type == "Rotating"){
			setTransparency( countTransparency(actualDistance) );
		}
		//Else set transparency to 1
		else{
			setTransparency( 1.0f );
		}
	}
	
	/// <summary>
	/// Counts the transparency - depending on the distance.
	/// </summary>
	/// <returns>The transparency.</returns>
	/// <param name="distance">Distance.</param>
	float countTransparency(float distance){
		//If rotating camera is active
		if(activeCamera.Type == "Rotating"){
			// Linear ramp from 0 to 1: with transparencyStart 4, distance 2 gives 0.5 and distance
			// 0 gives 0. A transparencyStart of 0 makes every distance of 0 or more return 1.
			if(distance >= transparencyStart) return 1f;
			else return distance/transparencyStart;
		}
		//If not, return 1
		else{
			return 1f;
		}
	}
	
	/// <summary>
	/// Sets the transparency of ball component in the scene.
	/// </summary>
	/// <param name="val">Value.</param>
	public void setTransparency(float val){
		shootingScript.ballScript.setTransparency(val);
	}
	
	/// <summary>
	/// Switch between cameras - 
	/// First, main camera is swithced to the side camera Y (look at table from the side)
	/// Second, side camera Y is switched to side camera X (look at table from the side)
	/// Then, side camera X is switched to side camera Z (look at table from the still different side)
	/// Finally, side camera Z is cahnged again to the main camera (default one)
	/// </summary>
	public void switchCameras(){		
		// Cycles main -> Y -> X -> Z -> main. A side camera the player has disabled is made main
		// and then skipped by a recursive call, which always ends at the Z -> main branch because
		// that branch checks no enabled flag.
		if(mainCameraScript.Main){
			// In the tutorial a switch happens only at step 4 for a view not yet shown (one
			// semistep per view), or after step 5. The early return skips the icon update and the
			// closing setTransparencyFromZoom.
			if(GameState.Instance.GameRules == Enums.Rules.Tutorial){
				if((TutorialState.Instance.Step == 4 && TutorialState.Instance.GetSemistep(0) == false) || TutorialState.Instance.Step > 5){
					mainCameraScript.makeMain(false);
					CameraY.makeMain(true);
					activeCamera = CameraY;

					if(TutorialState.Instance.Step == 4 && TutorialState.Instance.GetSemistep(0) == false){
						GameState.Instance.hidePopUp();
						GameState.Instance.showPopUp("This is a top view camera. touch the game area to change the shot direction.", 4.0f);
						TutorialState.Instance.setSemistep(0, true);
					}
				}
				return;
			}
			else{
				mainCameraScript.makeMain(false);
				CameraY.makeMain(true);
				activeCamera = CameraY;			
			
				if(!activePlayer.PlayerData.CameraYEnabled){
					switchCameras(); //if the camera y is disabled, swap immediately
				}
				else{
					GUIContr.setRotatingCameraIcon(1);
				}
			}
		}
		else if(CameraY.Main){
			if(GameState.Instance.GameRules == Enums.Rules.Tutorial){
				if((TutorialState.Instance.Step == 4 && TutorialState.Instance.GetSemistep(1) == false) || TutorialState.Instance.Step > 5){
					CameraX.makeMain(true);
					CameraY.makeMain(false);
					activeCamera = CameraX;

					if(TutorialState.Instance.Step == 4 && TutorialState.Instance.GetSemistep(1) == false){
						GameState.Instance.hidePopUp();
						GameState.Instance.showPopUp("This is a side view camera.", 3.0f);
						TutorialState.Instance.setSemistep(1, true);
					}
				}
				return;
			}
			else{
				CameraX.makeMain(true);
				CameraY.makeMain(false);	
				activeCamera = CameraX;				
				if(!activePlayer.PlayerData.CameraXEnabled){
					switchCameras(); //if the camera x is disabled, swap immediately
				}
				else{
					GUIContr.setRotatingCameraIcon(2);
				}
			}
		}
		else if(CameraX.Main){
			if(GameState.Instance.GameRules == Enums.Rules.Tutorial){
				if((TutorialState.Instance.Step == 4 && TutorialState.Instance.GetSemistep(2) == false) || TutorialState.Instance.Step > 5){
					CameraZ.makeMain(true);
					CameraX.makeMain(false);
					activeCamera = CameraZ;

					if(TutorialState.Instance.Step == 4 && TutorialState.Instance.GetSemistep(2) == false){
						GameState.Instance.hidePopUp();
						GameState.Instance.showPopUp("This is a front view camera.", 3.0f);
						TutorialState.Instance.setSemistep(2, true);
					}
				}
				return;
			}
			else{
				CameraZ.makeMain(true);
				CameraX.makeMain(false);
				activeCamera = CameraZ;				
				if(!activePlayer.PlayerData.CameraZEnabled){
					switchCameras(); //if the camera z is disabled, swap immediately
				}
				else{
					GUIContr.setRotatingCameraIcon(3);
				}
			}
		}
		else if(CameraZ.Main){
			// Going back to the rotating view: if the ortho view changed the direction while
			// freeze was on, freeze mode is switched off. Otherwise the freeze camera is shown
			// over the main one again.
			mainCameraScript.makeMain(true);
			if(freezeCameraActive){
				if(freezeCameraChangedInOrtho){
					toggleFreezeCameraActive();
					freezeCameraChangedInOrtho = false;
				}
				else {
					mainCameraScript.thisCamera.enabled = false;
					freezeCameraScript.thisCamera.enabled = true;
				}
			}
			GUIContr.setRotatingCameraIcon(0);
			if(GameState.Instance.GameRules == Enums.Rules.Tutorial && TutorialState.Instance.Step == 4){
				GameState.Instance.hidePopUp();
				TutorialState.Instance.StepChangeEnabled = true;
			}
			CameraZ.makeMain(false);
			activeCamera = mainCameraScript;
			mainCameraScript.rotateObject(0, 0, 0, 0, 0);
		}
		//after changing every camera, transparency, shotline visibility and other parameters needs to be changed
		setTransparencyFromZoom(mainCameraScript.ActualDistance);
	}
	
	/// <summary>
	/// Saves the active player data.
	/// </summary>
	public void saveActivePlayerData(){
		// The active camera is saved by GameObject name, because reloadCameraControllerForPlayer
		// finds it again by that name.
		activePlayer.PlayerData.saveParams(mainCameraScript.Distance, mainCameraScript.ActualDistance, mainCameraScript.transform.rotation, activeCamera.gameObject.name);
	}
	
	/// <summary>
	/// Respawns the white and refreshes sliders for ball position setting.
	/// </summary>
	/// <param name="randomizeFirst">If set to <c>true</c> randomize first.</param>
	public void respawnWhiteAndRefreshSliders(bool randomizeFirst){
		mainCameraScript.respawnWhiteBall(randomizeFirst);
		if(GameState.Instance.getCurrentGameFlowMode() == Enums.GameflowMode.M_SET_FAUL || GameState.Instance.getCurrentGameFlowMode() == Enums.GameflowMode.M_SET_FIRST){
        	GUIContr.setBallSetSliders(mainCameraScript.getSliderValuesFromBallPosition(0.5f));
		}
	}
	
	/// <summary>
	/// Sets the white ball position and refreshes sliders, if needed.
	/// </summary>
	/// <param name="refresh">If set to <c>true</c> refresh.</param>
	/// <param name="newPos">New position.</param>
	public void setWhiteBallPositionAndRefreshSliders(bool refresh, Vector3 newPos){
		mainCameraScript.setTargetPositionPlus(newPos);
		if(refresh){
			GUIContr.setBallSetSliders(mainCameraScript.getSliderValuesFromBallPosition(0.5f));
		}
	}

	public bool AimingEnabled
	{
		get
		{
			return aimingEnabled;
		}
		set
		{
			aimingEnabled = value;
		}
	}

	/// <summary>
	/// Gets or sets the arrow x speed.
	/// </summary>
	/// <value>The arrow x speed.</value>
	public float ArrowXSpeed
	{
		get
		{
			return arrowXSpeed;
		}
		set
		{
			arrowXSpeed = value;
		}
	}

	/// <summary>
	/// Gets or sets the arrow y speed.
	/// </summary>
	/// <value>The arrow y speed.</value>
	public float ArrowYSpeed
	{
		get
		{
			return arrowYSpeed;
		}
		set
		{
			arrowYSpeed = value;
		}
	}

	public Rect FieldYRect
	{
		get
		{
			return fieldYRect;
		}
		set
		{
			fieldYRect = value;
		}
	}

	public Rect FieldZRect
	{
		get
		{
			return fieldZRect;
		}
		set
		{
			fieldZRect = value;
		}
	}
	
	public bool FreezeCameraActive
	{
		get
		{
			return freezeCameraActive;
		}
		set
		{
			freezeCameraActive = value;
		}
	}
	
	public float LastSliderValue
	{
		get
		{
			return lastSliderValue;
		}
		set
		{
			lastSliderValue = value;
		}
	}
	
	public bool RotationEnabled
	{
		get
		{
			return rotationEnabled;
		}
		set
		{
			rotationEnabled = value;
		}
	}

	public bool SettingEnabled
	{
		get
		{
			return settingEnabled;
		}
		set
		{
			settingEnabled = value;
		}
	}
	
	public float TransparencyStart
	{
		get
		{
			return transparencyStart;
		}
		set
		{
			transparencyStart = value;
		}
	}
	
	/// <summary>
	/// Sets the white ball position from ball setting slider.
	/// </summary>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	/// <param name="z">The z coordinate.</param>
	public void setBallPositionFromSlider(float x, float y, float z){
		mainCameraScript.moveObjectOnSetting(x, y, z, 0.5f);
	}
	

	
	/// <summary>
	/// Sets the white ball in movement phase - switches camera cue view to after shot camera.
	/// </summary>
	/// <param name="mode">Mode.</param>
	public void switchMode(Enums.GameflowMode mode){
		shootingScript.switchMode(mode);
		// The ball-setting modes enable placing and rotation and disable aiming. The ghost ball
		// goes to layer 8 at full opacity and the camera faces +z.
		if(mode == Enums.GameflowMode.M_SET_FIRST || mode == Enums.GameflowMode.M_SET_FAUL){

			afterShotCamera.thisCamera.enabled = false;
			mainCameraScript.thisCamera.enabled = true;
			aimingEnabled = false;
			rotationEnabled = true;
			settingEnabled = true;
			
			// Only the first placing calls correctPosition.
			if(mode == Enums.GameflowMode.M_SET_FIRST) {
				mainCameraScript.IsFirstSetting = true;
				mainCameraScript.correctPosition(true);
			}
			else mainCameraScript.IsFirstSetting = false;
			
			setWhiteBallGhostLayer(8);
			setWhiteBallGhostTransparency(1f);
			
			mainCameraScript.correctDirection(new Vector3(0,0,1));
		}
		else if(mode == Enums.GameflowMode.M_AIMING){
			aimingEnabled = true;
			settingEnabled = false;
			rotationEnabled = true;
			
			setWhiteBallGhostLayer(LayerMask.NameToLayer("Default"));
			setWhiteBallGhostTransparency(0.5f);
			TC.clearCollisions();
			
		}
		else if(mode == Enums.GameflowMode.M_MOVING){
			mainCameraScript.makeMain(false);
			
			afterShotCamera.makeMain(true);
			activeCamera = afterShotCamera;
		}
	}
	
	/// <summary>
	/// Only the "y" and "z" axes produce a rect, built from the screen points of two fixed world
	/// corners. Any other axis returns an empty rect at the origin.
	/// </summary>
	public Rect getCameraRect(OrthoCamera sideCam){ //Creates the end of the play area for sideview cameras
		Vector2 corMin = Vector2.zero;
		Vector2 corMax = Vector2.zero;		
		if(sideCam.axis == "y"){
			//Screen corners
			corMin = sideCam.thisCamera.WorldToScreenPoint(new Vector3(-7.5f, 0, 15f));
			corMax = sideCam.thisCamera.WorldToScreenPoint(new Vector3(7.5f, 0, -15f));
		}
		if(sideCam.axis == "z"){
			//Screen corners
			corMin = sideCam.thisCamera.WorldToScreenPoint(new Vector3(-7.5f, -7.5f, 0));
			corMax = sideCam.thisCamera.WorldToScreenPoint(new Vector3(7.5f, 7.5f, 0));
		}
		float recWidth = corMax.x - corMin.x;
		float recHeight = corMax.y - corMin.y;
		Rect rect = new Rect(corMin.x, corMin.y , recWidth, recHeight);
        return rect;
	}

	public void setTableSize(float tableWidth, float tableHeight){
		// Only the main and freeze cameras are checked; CameraX, CameraY and CameraZ must also be
		// assigned.
		if(mainCameraScript != null && freezeCameraScript != null){
			mainCameraScript.setTableSize(tableWidth, tableHeight);
			freezeCameraScript.setTableSize(tableWidth, tableHeight);
			CameraX.setTableSize(tableWidth, tableHeight);
			CameraY.setTableSize(tableWidth, tableHeight);
			CameraZ.setTableSize(tableWidth, tableHeight);
		} else {
			print ("CameraController, void setTableSize, mainCameraScript == null! nie mozna przypisac wielkosci stolu");
		}
	}

	void setWhiteBallGhostTransparency(float amount){
		shootingScript.whiteBallGhost.renderer.material.SetFloat("_transparentAmount", amount);
	}

	void setWhiteBallGhostLayer(int layer){
		shootingScript.whiteBallGhost.layer = layer;
	}
	
	void updateWhiteBallGhostTexture(){
		// Loads the "BallCue" texture from Resources and applies it to the ghost's
		// _transparentTexture.
		shootingScript.whiteBallGhost.GetComponent<BallScript>().BallTexture = Resources.Load("BallCue") as Texture;
		shootingScript.whiteBallGhost.renderer.material.SetTexture("_transparentTexture", shootingScript.whiteBallGhost.GetComponent<BallScript>().BallTexture); 
	}
	
	public void tweenMainCameraRotation(Vector3 finalDirection){
		isTweening = true;
		mainCameraScript.tweenCameraRotation(finalDirection);
	}

	/// <summary>
	/// Ending the tween also hands control to TC to fire the CPU shot.
	/// </summary>
	public void endMainCameraTween(){
		isTweening = false;
		TC.endCPUTweenAndShoot();
	}

    void setCurrentCameraIcon(string activeCameraName)
    {
        // A name that matches no camera leaves the icon unchanged.
        if(activeCameraName == mainCameraScript.name)
        {
            GUIContr.setRotatingCameraIcon(0);
        }
        else if(activeCameraName == CameraY.name)        
        {
            GUIContr.setRotatingCameraIcon(1);
        }
        else if(activeCameraName == CameraX.name)        
        {
            GUIContr.setRotatingCameraIcon(2);
        }
        else if(activeCameraName == CameraZ.name)        
        {
            GUIContr.setRotatingCameraIcon(3);
        }
    }

    void setCurrentFreezeCameraIcon(bool freezeActive)
    {
        if(freezeActive)
        {
            GUIContr.setCurrentFreezeCameraIcon(0);
        }
        else
        {
            GUIContr.setCurrentFreezeCameraIcon(1);
        }
    }
}
