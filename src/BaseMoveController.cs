/*
 * Turns touch, mouse, scroll-wheel and key input into pinch, swipe and tap calls on a
 * CameraController, choosing the behaviour from the game's current flow mode and, in tutorial
 * aiming, from the tutorial step. Start copies screen rectangles from a PlayGUI component. Update
 * tests touch and mouse positions against them to decide whether a gesture began outside the
 * on-screen controls, and keeps the answer in isWithinArea so the later Moved and Ended phases of
 * the same touch reuse it. The moved flag carries across frames to tell a tap from a drag.
 * mousePressed makes the first frame of a mouse press act as a tap and later held frames act as
 * swipes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BaseMoveController : MonoBehaviour {
	
	/// <summary>
	/// Receives every pinch, swipe and tap; it is used with no null check, so a gesture fires
	/// straight into it.
	/// </summary>
	public CameraController CameraControlScript;
	/// <summary>
	/// Start reads the control rectangles from a PlayGUI component on this object, so it must carry
	/// one.
	/// </summary>
	public GameObject GUIcontrol;
	private PlayGUI GUIcontrScript;
	/// <summary>
	/// Finger separation this frame and last frame; touchDelta is the change in their lengths,
	/// positive when the fingers spread and negative when they close.
	/// </summary>
	private Vector2 curDist;
	private Vector2 prevDist;
	private float touchDelta;
	/// <summary>
	/// Rect is a struct, so these are copies taken once in Start; later changes to PlayGUI's
	/// rectangles are not seen here.
	/// </summary>
	public Rect restrictedAreaCameraButton;
	public Rect restrictedAreaShootButton;
	public Rect restrictedAreaSlider;
	public Rect restrictedAreaArrows;
	public Rect restrictedAreaSettings;
	/// <summary>
	/// Decided when a touch begins (or on the first frame of a mouse press) and read on the
	/// following Moved frames to allow or block swipes.
	/// </summary>
	public bool isWithinArea = true;
	/// <summary>
	/// Holds only the current frame's touches that pass the edge filter in the ball-setting modes;
	/// it is emptied at the start of each such frame.
	/// </summary>
	private List<Touch> mainScreenTouches;
	
	/// <summary>
	/// True once a drag or pinch has happened since the last touch Began; a set flag stops the
	/// ending touch from counting as a tap.
	/// </summary>
	private bool moved;
	/// <summary>
	/// True when the left mouse button was already held on the previous frame.
	/// </summary>
	private bool mousePressed;

	// Use this for initialization
	void Awake () {	
		// Created here, before Update can run, so clearTouches normally only has to empty it.
		mainScreenTouches = new List<Touch> ();
		mousePressed = false;
	}
	
	void Start ()
	{
		// Only the lookup is guarded; the rectangle getters below still read from GUIcontrScript.
		if (GUIcontrol != null) {
			GUIcontrScript = GUIcontrol.GetComponent<PlayGUI>();
		}
		
		// All five areas are read once here, so they reflect the PlayGUI layout at startup.
		restrictedAreaCameraButton = getCameraButtonArea(GUIcontrScript);
		restrictedAreaShootButton = getShootButtonArea(GUIcontrScript);
		restrictedAreaSlider = getSliderArea(GUIcontrScript);
		restrictedAreaArrows = getArrowsArea(GUIcontrScript);
		restrictedAreaSettings = getSettingsArea(GUIcontrScript);
	}

	// Update is called once per frame
	void Update ()
	{
		// While paused no input reaches the camera, and mousePressed is left as it was.
		if (GameState.Instance.GamePaused) return;
		
		// Touch input takes priority; mouse and keys are read only when no finger is down.
		if (Input.touchCount > 0){ //works only on proper devices
			
			// Tested before the plain aiming branch, so during the tutorial, aiming follows the
			// step rules below instead.
			if((GameState.Instance.GameRules == Enums.Rules.Tutorial) &&
			   (GameState.Instance.getCurrentGameFlowMode () == Enums.GameflowMode.M_AIMING)) {
				
				// Exactly two fingers means a pinch; any other count falls to the single-touch
				// path, which reads only the first touch.
				if (Input.touchCount == 2) {
					// Early tutorial steps (0 and 1) ignore pinching altogether.
					if (TutorialState.Instance.Step < 2) return;
					// Store both touches.
					if (Input.GetTouch (0).phase == TouchPhase.Moved) {
						if (Input.GetTouch (1).phase == TouchPhase.Moved) {
							
							
							// Find the difference in the distances between each frame.
							curDist = Input.GetTouch (0).position - Input.GetTouch (1).position; 
							// Subtracting each touch's deltaPosition gives its position on the
							// last frame. Example: touches now at (100,0) and (0,0) with deltas
							// (10,0) and (-10,0) were at (90,0) and (10,0), so prevDist is 80
							// long, curDist 100, and touchDelta is +20.
							prevDist = ((Input.GetTouch (0).position - Input.GetTouch (0).deltaPosition) - (Input.GetTouch (1).position - Input.GetTouch (1).deltaPosition));		
							touchDelta = curDist.magnitude - prevDist.magnitude;
							// A zero change is skipped so the camera gets no empty zoom call.
							if (touchDelta != 0) {
								
								CameraControlScript.processPinch (Time.deltaTime, touchDelta);
							}
						}
					}
					// Marks the gesture as moved so that lifting the last finger after a pinch is
					// not taken as a tap.
					moved = true;
				} else {
					Touch curTouch = Input.GetTouch(0);
					Vector3 touchPosition = new Vector3(curTouch.position.x,curTouch.position.y, 0);
					if(curTouch.phase==TouchPhase.Began)
					{
						// A start counts as inside when it is more than LockedX pixels from both
						// side edges and outside the camera, slider, settings and arrow
						// rectangles; the shoot button is not tested here.
						if(touchPosition.x > GUIcontrScript.LockedX && (Screen.width - touchPosition.x) > GUIcontrScript.LockedX && !restrictedAreaCameraButton.Contains (touchPosition)
						   && !restrictedAreaSlider.Contains (touchPosition) && !restrictedAreaSettings.Contains (touchPosition) &&!restrictedAreaArrows.Contains (touchPosition))
						{

							isWithinArea=true;
						}
						else{

							isWithinArea=false;
						}
						// Every new touch starts as a potential tap.
						moved=false;
					}
					if(curTouch.phase == TouchPhase.Moved) {
						moved = true;
						//Check also that touch in restricted area
						if(isWithinArea) {
							// && binds tighter than ||, so swiping is allowed when the step is
							// neither 5 nor 6, or when it is step 6 with semistep 0 set; at step 5
							// the camera never swipes.
							if (TutorialState.Instance.Step !=5 && 
							    TutorialState.Instance.Step != 6 || (TutorialState.Instance.Step == 6 && TutorialState.Instance.GetSemistep (0))) 
							{
								CameraControlScript.processSwipe(curTouch.deltaPosition.x, curTouch.deltaPosition.y, touchPosition);
								
								
								
							}
							// In step 1, and in step 6 once semistep 0 is set, the swipe distance
							// is added to the tutorial's movement tally.
							if (TutorialState.Instance.Step == 1 || (TutorialState.Instance.Step == 6 && TutorialState.Instance.GetSemistep(0))) {
								
								TutorialState.Instance.addMovesInStep(curTouch.deltaPosition.magnitude);
							}
							
						}
					}//Moved
					else if(curTouch.phase == TouchPhase.Ended) {
						if(curTouch.tapCount==1) {
							
							// Make sure that it is not in restricted area and that the count of touches is only 1, otherwise moving will be recognized as a huge tap
							if(!moved && TutorialState.Instance.Step > 2 && TutorialState.Instance.Step != 5) {
								
								CameraControlScript.processTap(curTouch.deltaPosition.x, curTouch.deltaPosition.y, touchPosition);
								
								
							}
						}
					}//TouchEnded
				}
			} else if	(GameState.Instance.getCurrentGameFlowMode () == Enums.GameflowMode.M_SET_FAUL ||
			             GameState.Instance.getCurrentGameFlowMode () == Enums.GameflowMode.M_SET_FIRST) { //Have to identify situation where second (and maybe more) player picks the bowl
				
				
				// Emptied before the CPU check, so a CPU turn also leaves the list empty.
				clearTouches();
				
				// On a CPU turn human touches are ignored in these modes.
				if (GameState.Instance.ActiveCPU) return;
				
				for (int i = 0; i < Input.touchCount; i++) {
					Touch curTouch = Input.GetTouch(i);
					// Drops touches in a strip one tenth wide along the left and bottom edges and
					// in the bottom-left quarter block. Example on 1920x1080: x must exceed 192
					// and y must exceed 108, and a touch with x < 480 and y < 270 is also dropped.
					if(curTouch.position.x > Screen.width / 10f && curTouch.position.y > Screen.height / 10f &&
					   !(curTouch.position.x < Screen.width / 4f && curTouch.position.y < Screen.height / 4f))
					{
						
						mainScreenTouches.Add (curTouch);
					}
				}
				
				// Nothing left after filtering, so this frame does nothing.
				if (mainScreenTouches.Count < 1){
					return;
				}
				
				// Pinch uses only filtered touches; unlike the other modes, moved is not touched
				// on this path.
				if (mainScreenTouches.Count == 2) {
					// Store both touches.
					if (mainScreenTouches[0].phase == TouchPhase.Moved) {
						if (mainScreenTouches[1].phase == TouchPhase.Moved) {
							
							
							// Find the difference in the distances between each frame.
							curDist = mainScreenTouches[0].position - mainScreenTouches[1].position; 
							prevDist = ((mainScreenTouches[0].position - mainScreenTouches[0].deltaPosition) - (mainScreenTouches[1].position - mainScreenTouches[1].deltaPosition));		
							touchDelta = curDist.magnitude - prevDist.magnitude;
							if (touchDelta != 0) {
								
								CameraControlScript.processPinch(Time.deltaTime, touchDelta);
							}
						}
					}
				} else {
					// One filtered touch, or three or more, of which only the first is used.
					Touch curTouch = mainScreenTouches[0];
					Vector3 touchPosition = new Vector3(curTouch.position.x,curTouch.position.y, 0);
					if(curTouch.phase==TouchPhase.Began)
					{
						// With the full aiming controls shown, the same edge and rectangle test as
						// in tutorial aiming applies.
						if(GUIcontrScript.CameraSwitchVisible && GUIcontrScript.SliderAndShootVisible && GUIcontrScript.ArrowsVisible) {
							if(curTouch.position.x > GUIcontrScript.LockedX && (Screen.width - curTouch.position.x) > GUIcontrScript.LockedX && !restrictedAreaCameraButton.Contains (touchPosition)
							   && !restrictedAreaSlider.Contains (touchPosition) && !restrictedAreaSettings.Contains (touchPosition) && !restrictedAreaArrows.Contains (touchPosition)) {
								isWithinArea=true;
							} else {
								isWithinArea=false;
							}
						} else if(GUIcontrScript.SetBallVisible && 
						          ((curTouch.position.x > Screen.width / 3f && curTouch.position.y > Screen.height / 9f) ||
						           (curTouch.position.x > Screen.width / 9f && curTouch.position.y > Screen.height / 3.3f))  &&
						             curTouch.position.y < Screen.height * 0.87f) {
							// With only the ball-setting UI shown, a start counts if it is right
							// of a third of the width and above a ninth of the height, or right of
							// a ninth and above height/3.3, and in both cases below 87% of the
							// height; on a 1080-pixel screen y must stay under 939.6.
							isWithinArea=true;
						} else {
							isWithinArea=false;
						}
					}
					
					// This mode does not track movement, so a drag that ends with tapCount 1 can
					// still reach the tap below.
					if(curTouch.phase == TouchPhase.Moved) {
						if(isWithinArea) {
							CameraControlScript.processSwipe(curTouch.deltaPosition.x, curTouch.deltaPosition.y, touchPosition);
							
							
						}
					}//Moved
					else if(curTouch.phase == TouchPhase.Ended) {
						// The area is judged again from the end position, overwriting what was
						// decided at Began.
						if(curTouch.tapCount==1) {
							
							// Make sure that it is not in restricted area and that the count of touches is only 1, otherwise moving will be recognized as a huge tap
							if (GUIcontrScript.CameraSwitchVisible && GUIcontrScript.SliderAndShootVisible && GUIcontrScript.ArrowsVisible) {
								if (curTouch.position.x > GUIcontrScript.LockedX && (Screen.width - curTouch.position.x) > GUIcontrScript.LockedX && !restrictedAreaCameraButton.Contains (touchPosition)
								    && !restrictedAreaSettings.Contains (touchPosition) && !restrictedAreaSlider.Contains (touchPosition) && !restrictedAreaArrows.Contains (touchPosition)) {
									isWithinArea=true;
								} else {
									isWithinArea=false;
								}
							} else if (GUIcontrScript.SetBallVisible){
								// The shoot rectangle is tested in a top-down frame by flipping y
								// (Screen.height - y), whereas the other rectangles are tested
								// with raw touch coordinates.
								if(!restrictedAreaShootButton.Contains(new Vector2(curTouch.position.x, Screen.height-curTouch.position.y)))
								{
									
									isWithinArea= true;
								}
								
								else{
									isWithinArea=false;
								}
							} else {
								// When neither control set is visible, ending touches never tap.
								isWithinArea = false;
							}
							
							// Make sure that it is not in restricted area and that the count of touches is only 1, otherwise moving will be recognized as a huge tap
							if(isWithinArea) {
								
								CameraControlScript.processTap(curTouch.deltaPosition.x, curTouch.deltaPosition.y, touchPosition);
								
								
							}
						}
					}//TouchEnded
				}
				
				
			} else if(GameState.Instance.getCurrentGameFlowMode() == Enums.GameflowMode.M_AIMING) {
				// The ball target is refreshed on every touch frame in aiming, even on CPU turns,
				// because the call comes before the CPU return.
				GUIcontrScript.updateBallTarget();
				if (GameState.Instance.ActiveCPU) return;
				if (Input.touchCount == 2) {
					// Store both touches.
					if (Input.GetTouch (0).phase == TouchPhase.Moved) {
						if (Input.GetTouch (1).phase == TouchPhase.Moved) {
							
							
							// Find the difference in the distances between each frame.
							curDist = Input.GetTouch (0).position - Input.GetTouch (1).position; 
							prevDist = ((Input.GetTouch (0).position - Input.GetTouch (0).deltaPosition) - (Input.GetTouch (1).position - Input.GetTouch (1).deltaPosition));		
							touchDelta = curDist.magnitude - prevDist.magnitude;
							if (touchDelta != 0) {
								
								CameraControlScript.processPinch(Time.deltaTime, touchDelta);
							}
						}
					}
					// Same as in the tutorial: a pinch blocks the tap when the fingers lift.
					moved = true;
				} else {
					Touch curTouch = Input.GetTouch(0);
					Vector3 touchPosition = new Vector3(curTouch.position.x,curTouch.position.y, 0);
					if(curTouch.phase==TouchPhase.Began)
					{
						// In normal aiming the start test depends on which controls are shown;
						// with only the ball UI shown, anywhere outside the shoot button counts.
						if(GUIcontrScript.CameraSwitchVisible && GUIcontrScript.SliderAndShootVisible && GUIcontrScript.ArrowsVisible) {
							if(curTouch.position.x > GUIcontrScript.LockedX && (Screen.width - curTouch.position.x) > GUIcontrScript.LockedX && !restrictedAreaCameraButton.Contains (touchPosition) 
							   && !restrictedAreaSlider.Contains (touchPosition) && !restrictedAreaSettings.Contains (touchPosition) && !restrictedAreaArrows.Contains (touchPosition)) {
								isWithinArea=true;
							} else {
								isWithinArea=false;
							}
						} else if(GUIcontrScript.SetBallVisible){
							if(!restrictedAreaShootButton.Contains(new Vector2(curTouch.position.x, Screen.height-curTouch.position.y)))
								
							{
								
								isWithinArea= true;
							}
							
							else{
								isWithinArea=false;
							}
						} else {
							isWithinArea=false;
						}
						// Resetting here makes the !moved test below refer to this touch only.
						moved = false;
					}
					
					if(curTouch.phase == TouchPhase.Moved) {
						if(isWithinArea) {
							CameraControlScript.processSwipe(curTouch.deltaPosition.x, curTouch.deltaPosition.y, touchPosition);
							
							
						}
						// Any drag, inside the area or not, rules out a tap for this touch.
						moved = true;
					}//Moved
					else if(curTouch.phase == TouchPhase.Ended) {
						// Needs both a single tap and no drag; the area is then judged again from
						// the end position.
						if(curTouch.tapCount==1 && !moved) {
							if(GUIcontrScript.CameraSwitchVisible && GUIcontrScript.SliderAndShootVisible && GUIcontrScript.ArrowsVisible) {
								if(curTouch.position.x > GUIcontrScript.LockedX && (Screen.width - curTouch.position.x) > GUIcontrScript.LockedX && !restrictedAreaCameraButton.Contains (touchPosition)
								   && !restrictedAreaSettings.Contains (touchPosition) && !restrictedAreaSlider.Contains (touchPosition) && !restrictedAreaArrows.Contains (touchPosition)) {
									isWithinArea=true;
								} else {
									isWithinArea=false;
								}
							} else if(GUIcontrScript.SetBallVisible){
								if(!restrictedAreaShootButton.Contains(new Vector2(curTouch.position.x, Screen.height-curTouch.position.y)))
									
								{
									
									isWithinArea= true;
								}
								
								else{
									isWithinArea=false;
								}
							} else {
								isWithinArea = false;
							}
							
							// Make sure that it is not in restricted area and that the count of touches is only 1, otherwise moving will be recognized as a huge tap
							if(isWithinArea) {
								CameraControlScript.processTap(curTouch.deltaPosition.x, curTouch.deltaPosition.y, touchPosition);
								
								
							}
						}
					}//TouchEnded
				}
			} else if(GameState.Instance.getCurrentGameFlowMode() == Enums.GameflowMode.M_MOVING) {
				// While the ball is moving there is no CPU check and no area filtering; any single
				// touch swipes or taps.
				if (Input.touchCount == 2) {
					// Store both touches.
					if (Input.GetTouch (0).phase == TouchPhase.Moved) {
						if (Input.GetTouch (1).phase == TouchPhase.Moved) {
							
							
							// Find the difference in the distances between each frame.
							curDist = Input.GetTouch (0).position - Input.GetTouch (1).position; 
							prevDist = ((Input.GetTouch (0).position - Input.GetTouch (0).deltaPosition) - (Input.GetTouch (1).position - Input.GetTouch (1).deltaPosition));		
							touchDelta = curDist.magnitude - prevDist.magnitude;
							if (touchDelta != 0) {
								
								CameraControlScript.processPinch(Time.deltaTime, touchDelta);
							}
						}
					}
					moved = true;
				} else {
					Touch curTouch = Input.GetTouch(0);
					Vector3 touchPosition = new Vector3(curTouch.position.x,curTouch.position.y, 0);
					if(curTouch.phase==TouchPhase.Began)
					{
						
						
						moved = false;
					}
					
					if(curTouch.phase == TouchPhase.Moved) {
						
						moved = true;
						
						CameraControlScript.processSwipe(curTouch.deltaPosition.x, curTouch.deltaPosition.y, touchPosition);
						
					}//Moved
					else if(curTouch.phase == TouchPhase.Ended) {
						// Only an undragged single tap reaches the camera.
						if(curTouch.tapCount==1 && !moved) {
							// Make sure that it is not in restricted area and that the count of touches is only 1, otherwise moving will be recognized as a huge tap
							CameraControlScript.processTap(curTouch.deltaPosition.x, curTouch.deltaPosition.y, touchPosition);
							
							
						} 
					}//TouchEnded
				}
			}
		} else { /* no touch */
			
			// The mouse and keyboard are read only on non-mobile platforms and only on frames with
			// no touches.
			if (Application.platform != RuntimePlatform.Android &&
			    Application.platform != RuntimePlatform.IPhonePlayer &&
			    Application.platform != RuntimePlatform.WP8Player) {
				if (Input.GetMouseButton (0)) {
					// Axis deltas; swipes scale them by 12, and taps pass them unscaled.
					float moveX = Input.GetAxis("Mouse X");
					float moveY = Input.GetAxis("Mouse Y");
					
					Vector3 touchPosition = Input.mousePosition;
					
					if((GameState.Instance.GameRules == Enums.Rules.Tutorial) &&
					   (GameState.Instance.getCurrentGameFlowMode () == Enums.GameflowMode.M_AIMING)) {
						
						if (GameState.Instance.ActiveCPU) return;
						// The first frame of a press acts as the tap and fixes isWithinArea for
						// the rest of the drag.
						if (!mousePressed){
							if(touchPosition.x > GUIcontrScript.LockedX && (Screen.width - touchPosition.x) > GUIcontrScript.LockedX && !restrictedAreaCameraButton.Contains (touchPosition) 
							   && !restrictedAreaSlider.Contains (touchPosition) && !restrictedAreaSettings.Contains (touchPosition) && !restrictedAreaArrows.Contains (touchPosition)) {
								isWithinArea=true;
							} else {
								isWithinArea=false;
							}
							
							// Same step gate as for touch taps: past step 2 and not step 5.
							if(isWithinArea && TutorialState.Instance.Step > 2 && TutorialState.Instance.Step != 5) {
								CameraControlScript.processTap(moveX, moveY, touchPosition);
							}
						} else {
							if(isWithinArea) {
								if (TutorialState.Instance.Step != 5 && 
								    TutorialState.Instance.Step != 6 || (TutorialState.Instance.Step == 6 && TutorialState.Instance.GetSemistep (0))) 
								{
									// Same && / || precedence as the touch case: no swipe at step
									// 5, or at step 6 before semistep 0.
									CameraControlScript.processSwipe(moveX * 12, moveY * 12, touchPosition);
								}
								if (TutorialState.Instance.Step == 1 || (TutorialState.Instance.Step == 6 &&  TutorialState.Instance.GetSemistep(0))) {
									// Mouse movement is weighted into the tutorial tally; moveX
									// 0.5 and moveY -0.2 add 7.
									TutorialState.Instance.addMovesInStep(Mathf.Abs(moveX) * 10 + Mathf.Abs(moveY) * 10);
								}
							}
						}
					} else if	(GameState.Instance.getCurrentGameFlowMode () == Enums.GameflowMode.M_SET_FAUL ||
					             GameState.Instance.getCurrentGameFlowMode () == Enums.GameflowMode.M_SET_FIRST) { 
						
						// Returning here on a CPU turn also skips the mousePressed update and the
						// scroll and key handling below.
						if (GameState.Instance.ActiveCPU) return;
						
						if (!mousePressed){
							if(GUIcontrScript.CameraSwitchVisible && GUIcontrScript.SliderAndShootVisible && GUIcontrScript.ArrowsVisible) {
								if(touchPosition.x > GUIcontrScript.LockedX && (Screen.width - touchPosition.x) > GUIcontrScript.LockedX && !restrictedAreaCameraButton.Contains (touchPosition)
								   && !restrictedAreaSlider.Contains (touchPosition) && !restrictedAreaSettings.Contains (touchPosition) && !restrictedAreaArrows.Contains (touchPosition)) {
									isWithinArea=true;
								} else {
									isWithinArea=false;
								}
							} else if(GUIcontrScript.SetBallVisible && (touchPosition.x > Screen.width / 3f && touchPosition.y > Screen.height / 9f ||
							   touchPosition.x > Screen.width / 9f && touchPosition.y > Screen.height / 3.3f)  &&
							          touchPosition.y < Screen.height * 0.87f)
							{
								// Same ball-setting window as for touches: right third / above a
								// ninth, or right of a ninth / above height/3.3, and below 87% of
								// the height.
								isWithinArea=true;
							}
							else{
								isWithinArea=false;
							}
							if(isWithinArea) {
								CameraControlScript.processTap(moveX, moveY, touchPosition);
								
							}
						} else {
							if(isWithinArea) {
								CameraControlScript.processSwipe(moveX * 12, moveY * 12, touchPosition);
							}
						}
					} else if(GameState.Instance.getCurrentGameFlowMode () == Enums.GameflowMode.M_AIMING) {
						
						// Refreshed before the CPU check, so it runs on CPU turns too.
						GUIcontrScript.updateBallTarget();
						
						if (GameState.Instance.ActiveCPU) return;
						
						if (!mousePressed){
							if(touchPosition.x > GUIcontrScript.LockedX && (Screen.width - touchPosition.x) > GUIcontrScript.LockedX && !restrictedAreaCameraButton.Contains (touchPosition) 
							   && !restrictedAreaSlider.Contains (touchPosition) && !restrictedAreaSettings.Contains (touchPosition) && !restrictedAreaArrows.Contains (touchPosition)) {
								isWithinArea=true;
							} else {
								isWithinArea=false;
							}
							
							if(isWithinArea) {
								CameraControlScript.processTap(moveX, moveY, touchPosition);
							}
							
						} else {
							if(isWithinArea) {
								CameraControlScript.processSwipe(moveX * 12, moveY * 12, touchPosition);
							}
							
						}
					} else if(GameState.Instance.getCurrentGameFlowMode() == Enums.GameflowMode.M_MOVING) {
						// While the ball is moving, the mouse has no area or CPU check.
						if (!mousePressed) {
							CameraControlScript.processTap(moveX, moveY, touchPosition);
						}
						else {
							CameraControlScript.processSwipe(moveX * 12, moveY * 12, touchPosition);
						}
					}
					
					// Set after handling, so the next held frame takes the swipe path.
					mousePressed = true;
				} else {
					// Releasing re-arms the tap for the next press.
					mousePressed=false;
				}
				
				if (GameState.Instance.getCurrentGameFlowMode () == Enums.GameflowMode.M_AIMING || 
				    GameState.Instance.getCurrentGameFlowMode () == Enums.GameflowMode.M_SET_FAUL || 
				    GameState.Instance.getCurrentGameFlowMode () == Enums.GameflowMode.M_SET_FIRST || 
				    GameState.Instance.getCurrentGameFlowMode () == Enums.GameflowMode.M_MOVING) {
					
					// One scroll unit is scaled by 40 into a pinch delta; a wheel step of 0.1
					// zooms like a 4-pixel finger spread.
					float mouseScroolDelta = Input.GetAxis("Mouse ScrollWheel") ;
					if(mouseScroolDelta != 0) {
						CameraControlScript.processPinch(Time.deltaTime, mouseScroolDelta * 40);
					}
				}
				
				//Moving camera with keys
				if (GameState.Instance.getCurrentGameFlowMode () == Enums.GameflowMode.M_AIMING || 
				    GameState.Instance.getCurrentGameFlowMode () == Enums.GameflowMode.M_SET_FAUL || 
				    GameState.Instance.getCurrentGameFlowMode () == Enums.GameflowMode.M_SET_FIRST || 
				    GameState.Instance.getCurrentGameFlowMode () == Enums.GameflowMode.M_MOVING) {
					
					// Keys send a fixed ±5 swipe with a zero position on every frame they are
					// held, with no deltaTime scaling; opposite keys held together cancel out.
					if (!GameState.Instance.ActiveCPU) {
						if (Input.GetKey ("up") || Input.GetKey ("w")) {
							CameraControlScript.processSwipe (0, 5, Vector3.zero);
						}
						if (Input.GetKey ("down") || Input.GetKey ("s")) {
							CameraControlScript.processSwipe (0, -5, Vector3.zero);
						}
						if (Input.GetKey ("left") || Input.GetKey ("a")) {
							CameraControlScript.processSwipe (-5, 0, Vector3.zero);
						}
						if (Input.GetKey ("right") || Input.GetKey ("d")) {
							CameraControlScript.processSwipe (5, 0, Vector3.zero);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Empties the list in place and creates it if it is null; RemoveRange(0, Count) removes every
	/// element, and an empty list is left unchanged.
	/// </summary>
	public void clearTouches() {
		if (mainScreenTouches == null) {
			mainScreenTouches = new List<Touch> ();
		}else {
			mainScreenTouches.RemoveRange (0, mainScreenTouches.Count);
		}
	}
	
	/// <summary>
	/// Each getter returns one rectangle from the given PlayGUI and is called only from Start.
	/// </summary>
	private Rect getCameraButtonArea(PlayGUI GUIContr) {
		return GUIContr.CameraRect;
	}
	private Rect getShootButtonArea(PlayGUI GUIContr) {
		return GUIContr.ShootRect;
	}
	
	private Rect getSliderArea(PlayGUI GUIContr) {
		return GUIContr.SliderRect;
	}
	private Rect getArrowsArea(PlayGUI GUIContr) {
		return GUIContr.ArrowsRect;
	}
	
	private Rect getSettingsArea(PlayGUI GUIContr) {
		return GUIContr.SettingsRect;
	}
}
