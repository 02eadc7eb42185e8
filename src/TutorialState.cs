/*
 * Runs a tutorial of steps 1 to 10 as a lazily created singleton. Input handlers (addMovesInStep,
 * acknowlageZoom, setSemistep) set stepChangeEnabled once a step's goal is met. Update then calls
 * changeStep after minStepTime seconds have passed since stepStarted. changeStep resets the
 * per-step progress, shows the popup and GUI parts for the new step, and moves the camera or ball.
 * startState fills semisteps and looks up the controllers that changeStep and openCustomStep use,
 * so it has to run before those paths; the digit keys jump straight to a step.
 */
using UnityEngine;
using System.Collections;

public class TutorialState : MonoBehaviour 
{
	private static TutorialState instance;
	public static TutorialState Instance
	{
		get
		{
			// When no instance exists yet, a new GameObject carrying this component is created and
			// kept as the shared instance.
			if(instance==null)
			{
				instance=new GameObject("TutorialState").AddComponent<TutorialState>();
			}
			return instance;
		}
	}
	
	/// <summary>
	/// Current tutorial step; changeStep moves it from 1 up to 10, and step 10 is the completion
	/// popup.
	/// </summary>
	public int step;
	/// <summary>
	/// Time.time when the current step began; together with minStepTime it sets the earliest moment
	/// the step may advance.
	/// </summary>
	private float stepStarted;
	private float minStepTime;
	/// <summary>
	/// Swipe length gathered in the current step, in the units passed to addMovesInStep; it is
	/// reset on every step change.
	/// </summary>
	private float totalScreenMovement;
	private bool stepChangeEnabled;
	/// <summary>
	/// Sub-goals of step 6. Update enables the step change once indices 0, 1 and 2 are all true;
	/// checkMinimumMove sets index 1 and setSemistep sets the others.
	/// </summary>
	private bool[] semisteps;
	private bool step2_zoomedIn;
	
	private PlayGUI guiContr;
	private GameController GC;
	private CameraController CC;
	
	
	public void OnApplicationQuit()
	{
		instance=null;
	}
	
	public void startState()
	{
		stepChangeEnabled=false;
		step=1;
		minStepTime=5.0f;//change this per each step, so it will get enabled after showing some time popups	
		stepStarted=Time.time;
		step2_zoomedIn=false;
		guiContr=GameObject.Find("GUIController").GetComponent<PlayGUI>();
		// The first popup appears half a second later through a coroutine, so startState returns
		// at once.
		StartCoroutine(showFirstPopup());
		semisteps=new bool[5];
		for(int a=0; a<5; a++)
		{
			semisteps[a]=false;
		}
		GC=GameObject.Find("GameController").GetComponent<GameController>();
		CC=GameObject.Find("CameraController").GetComponent<CameraController>();
	}
	
	public IEnumerator showFirstPopup()
	{
		yield return new WaitForSeconds(0.5f);
		GameState.Instance.showPopUp("Swipe your finger to look around", 4.0f);
	}
	
	public void Update()
	{
		if(Input.GetKeyUp("1"))
		{
			openCustomStep(1);
		}
		else if(Input.GetKeyUp("2"))
		{
			openCustomStep(2);
		}
		else if(Input.GetKeyUp("3"))
		{
			openCustomStep(3);
		}
		else if(Input.GetKeyUp("4"))
		{
			openCustomStep(4);
		}
		else if(Input.GetKeyUp("5"))
		{
			openCustomStep(5);
		}
		else if(Input.GetKeyUp("6"))
		{
			openCustomStep(6);
		}
		else if(Input.GetKeyUp("7"))
		{
			openCustomStep(7);
		}
		else if(Input.GetKeyUp("8"))
		{
			openCustomStep(8);
		}
		else if(Input.GetKeyUp("9"))
		{
			openCustomStep(9);
		}
	
		// Step 6 has no single goal; it finishes only when its first three sub-goals are all done.
		if(step==6 && semisteps[0] && semisteps[1] && semisteps[2])
		{
			stepChangeEnabled=true;
		}
	
		// Example: step 2 starts at t=10 with minStepTime 3 and the zoom out comes at t=11;
		// changeStep still waits for the first frame after t=13.
		if(stepChangeEnabled && Time.time>(stepStarted+minStepTime))
		{
			changeStep();
		}
	}
	
	public void addMovesInStep(float swipeLengthInPixels)
	{
		totalScreenMovement+=swipeLengthInPixels;
		checkMinimumMove();
	}
	
	public void changeStep()
	{
		// Clearing the flag, timer, swipe total and sub-goals keeps progress from the last step
		// from finishing the new one.
		stepChangeEnabled=false;
		stepStarted=Time.time;
		step+=1;
		totalScreenMovement=0.0f;
		for(int a=0; a<5; a++)
		{
			semisteps[a]=false;
		}
		// Step 10 has no numbered step in the GUI, so the displayed step is only updated up to 9.
		if(step<=9)
			guiContr.GameGUIControll.setTutorialDisplayedStep(step);
		GC.setBallPositionForTutorialStep();
		switch(step)
		{
			case 2:
				GameState.Instance.hidePopUp();
				GameState.Instance.showPopUp("Pinch to zoom in, then zoom out", 4.0f);
				minStepTime=3.0f;
				break;
			case 3:
				GameState.Instance.hidePopUp();
				GameState.Instance.showPopUp("Use The arrows to aim precisely", 4.0f);
				guiContr.GameGUIControll.PARTSHOW_allArrows(true);
				guiContr.ArrowsVisible=true;
				minStepTime=2.0f;
				break;
			case 4:
				//camera button appears
				GameState.Instance.hidePopUp();
				GameState.Instance.showPopUp("Use the camera button to switch views", 4.0f);
				guiContr.GameGUIControll.PARTSHOW_camera(true);
				guiContr.CameraSwitchVisible=true;
				guiContr.ArrowsVisible=true;
				minStepTime=0.4f;
				break;
			case 5:
				GameState.Instance.hidePopUp();
				GameState.Instance.showPopUp("Use the powerbar to adjust the power of the shot", 4.0f);
				guiContr.GameGUIControll.PARTSHOW_camera(false);
				guiContr.GameGUIControll.PARTSHOW_allArrows(false);
				guiContr.GameGUIControll.PARTSHOW_powerSlider(true);
				guiContr.CameraSwitchVisible=false;
				guiContr.ArrowsVisible=false;
				guiContr.SliderAndShootVisible=true;
				// Puts the camera target at a fixed spot facing forward, then sets power 300 and
				// refreshes aiming so the aim display matches the new view.
				CC.mainCameraScript.target.transform.position=new Vector3(0.0f, -5.35f, -5.0f);
				CC.mainCameraScript.correctDirection(Vector3.forward);
				guiContr.changeMaxPowerAfterFirstMove();
				guiContr.setPower(300.0f);
				CC.shootingScript.updateAiming();
				minStepTime=2.0f;
				break;
			case 6:
				GameState.Instance.hidePopUp();
				GameState.Instance.showPopUp("Sometimes you can't see where the target ball is going to hit.In these situation you may freeze the camera using Lock Button on the left. Click it now", 10.0f);
				guiContr.GameGUIControll.PARTSHOW_settings(true);
				// The camera button is hidden 0.1 seconds later through a coroutine, not in this
				// frame.
				StartCoroutine(showCameraAfterTime(false, 0.1f));
				guiContr.SettingsVisible=true;
				guiContr.CameraSwitchVisible=false;
				CC.mainCameraScript.target.transform.position=new Vector3(0.0f, -5.35f, -5.0f);
				// Sets the camera's distance and angles directly, then rotateObject applies them.
				CC.mainCameraScript.actualDistance=3.0f;
				CC.mainCameraScript.distance=3.0f;
				CC.mainCameraScript.X=-15.05364f;
				CC.mainCameraScript.Y=-38.15586f;
				CC.mainCameraScript.rotateObject(0,0,0,0,0);
				guiContr.setPower(3900.0f);
				CC.shootingScript.updateAiming();
				minStepTime=2.0f;
				break;
			case 7:
				GameState.Instance.hidePopUp();
				GameState.Instance.showPopUp("Now hit the ball!", 10.0f);
				minStepTime=4.0f;
				break;
			case 8:
				GameState.Instance.hidePopUp();
				GameState.Instance.showPopUp("After other player's faul you can position the ball freely. Use the sliders to move the white ball in every direction. When you're ready click \"SET BALL\"", 8.0f);
				// Step 8 starts with its first sub-goal already marked true.
				semisteps[0]=true;
				CC.setWhiteBallPositionAndRefreshSliders(true, new Vector3(0.0f, 0.0f, -11.0f));
				minStepTime=2.0f;
				break;
			case 9:
				GameState.Instance.hidePopUp();
				GameState.Instance.showPopUp("Now try to pocket the ball", 8.0f);
				minStepTime=5.0f;
				break;
			case 10:
				GameState.Instance.hidePopUp();
				GameState.Instance.showBlackPopUp("Tutorial completed", "Congratulations! You have completed the tutorial. Do you want to play now?", PopUpType.positive, GC.GUIContr.gameObject, GC.gameObject, "exitToMenu", "rematch", "Main menu", "Play");
				// Pauses the game; with minStepTime at 50, a later stepChangeEnabled cannot
				// advance the step for 50 seconds.
				GameState.Instance.GamePaused=true;
				minStepTime=50.0f;
				break;
		}
	}
	
	/// <summary>
	/// Shows the current step's popup again. In steps 2 and 6 the text depends on how far the
	/// player has got within the step.
	/// </summary>
	public void showCurrentPopup()
	{
		GameState.Instance.hidePopUp();
		switch(step)
		{
			case 1:
				GameState.Instance.showPopUp("Swipe your finger to look around", 4.0f);
				break;
			case 2:
				if(step2_zoomedIn)
				{
					GameState.Instance.showPopUp("Now zoom out", 3.0f);
				}
				else 
				{
					GameState.Instance.showPopUp("Pinch to zoom in, then zoom out", 4.0f);
				}
				break;
			case 3:
				GameState.Instance.showPopUp("Use The arrows to aim precisely", 4.0f);
				break;
			case 4:
				GameState.Instance.showPopUp("Use the camera button to switch views", 4.0f);
				break;
			case 5:
				GameState.Instance.showPopUp("Use the powerbar to adjust the power of the shot", 4.0f);
				break;
			case 6:
				// Step 6 shows the hint for the first unfinished sub-goal; once all three are
				// done, no popup appears.
				if(!semisteps[0])
				{
					GameState.Instance.showPopUp("Sometimes you can't see where the target ball is going to hit.In these situation you may freeze the camera using Lock Button on the left. Click it now", 10.0f);
				}
				else if(!semisteps[1])
				{
					GameState.Instance.showPopUp("Now you can look around without changing the shotdirection. Use the arrows to aim", 6.0f);
				}
				else if(!semisteps[2])
				{
					GameState.Instance.showPopUp("Use the arrows to aim", 6.0f);
				}
				break;
			case 7:
				GameState.Instance.showPopUp("Now hit the ball", 3.0f);
				break;
			case 8:
				GameState.Instance.showPopUp("After other player's faul you can position the ball freely. Use the sliders to move the white ball in every direction. When you're ready click \"SET BALL\"", 8.0f);
				break;
			case 9:
				GameState.Instance.showPopUp("Try to hit the red ball to any of the pockets.", 8.0f);
				break;
			case 10:
				GameState.Instance.showBlackPopUp("Tutorial completed", "Congratulations! You have completed the tutorial. Do you want to play now?", PopUpType.positive, GC.gameObject, GC.gameObject, "exitToMenu", "rematch", "Main menu", "Play");
				break;
		}
	}
	
	public IEnumerator showCameraAfterTime(bool show, float t)
	{
		yield return new WaitForSeconds(t);
		guiContr.GameGUIControll.PARTSHOW_camera(show);
	}
	
	/// <summary>
	/// Example on a 1000-pixel-wide screen: step 1 needs more than 40 of total swipe, and step 6
	/// marks sub-goal 1 after more than about 16.7. Step 3 uses a fixed 0.25 that does not scale
	/// with screen width.
	/// </summary>
	public void checkMinimumMove()
	{
		if(step==1)
		{
			if(totalScreenMovement>(Screen.width/25.0f))
			{
				stepChangeEnabled=true;
			}
		}
		else if(step==3)
		{
			if(totalScreenMovement>0.25f)
			{
				stepChangeEnabled=true;
			}
		}
		else if(step==6)
		{
			if(totalScreenMovement>(Screen.width/60.0f))
			{
				semisteps[1]=true;
			}
		}
	}
	
	/// <summary>
	/// Jumps to a step by setting step one below it and forcing changeStep on the next Update.
	/// stepStarted at -500 makes the time check pass at once. Example: key 4 leaves step at 3, then
	/// changeStep raises it to 4 and runs step 4's setup.
	/// </summary>
	public void openCustomStep(int newStep)
	{
		// Numbers above 9 are ignored, so step 10 can only be reached through changeStep.
		if(newStep>9)
			return;
		step=newStep;
		stepChangeEnabled=false;
		stepStarted=Time.time;
		totalScreenMovement=0.0f;
		for(int a=0; a<5; a++)
		{
			semisteps[a]=false;
		}
		step-=1;
		// Step 8 needs the free ball placement mode; every other step jumps into aiming mode.
		if(newStep!=8)
			GC.switchMode(Enums.GameflowMode.M_AIMING);
		else GC.switchMode(Enums.GameflowMode.M_SET_FAUL);
		stepChangeEnabled=true;
		stepStarted=-500.0f;
	}
	
	/// <summary>
	/// Step 2 is done in two phases. The first zoom in records step2_zoomedIn and switches the
	/// popup once, and only a zoom out after that enables the step change. A zoom out before any
	/// zoom in is ignored.
	/// </summary>
	public void acknowlageZoom(bool zoomIn)
	{
		if(zoomIn)
		{
			if(step==2)
			{
				if(!step2_zoomedIn)
				{
					GameState.Instance.hidePopUp();
					GameState.Instance.showPopUp("Now zoom out", 3.0f);
				}
				step2_zoomedIn=true; 
			}
		}
		else
		{
			if(step==2 && step2_zoomedIn)
			{
				stepChangeEnabled=true;
			}
		}
	}
	
	public float MinStepTime
	{
		get{return minStepTime;}
		set{minStepTime=value;}
	}
	public int Step{
		get{return step;}
		set{step=value;}
	}
	public bool StepChangeEnabled
	{
		get{return stepChangeEnabled;}
		set{stepChangeEnabled=value;}
	}
	public float StepStarted{
		get{return stepStarted;}
		set{stepStarted=value;}
	}
	public float TotalScreenMovement{
		get{return totalScreenMovement;}
		set{totalScreenMovement=value;}
	}
	/// <summary>
	/// Valid indices are 0 to 4; any other index throws IndexOutOfRangeException.
	/// </summary>
	public bool GetSemistep(int i){
		return semisteps[i];
	}
	public void setSemistep(int i, bool val){
		semisteps[i]=val;
	}
}
