/*
 * Fixed orthographic view of the table along the axis named by the public axis string ("x", "y" or
 * "z"), starting disabled. setTableSize moves the camera 0.4 outside the table edge and scales its
 * view size to the table.
 */
using UnityEngine;

public class OrthoCamera : BaseCamera
{
	public string axis;
	
	private void Awake() {
		thisCamera = gameObject.GetComponent<Camera>();
		type = "Ortho";
		defaultPosition = transform.position;
		defaultRotation = transform.rotation;
		defaultSize = 10f;
		fullScreenSize = defaultSize;
		// For x and y the size is scaled by twice the screen height over width. For example, 1080
		// by 1920 gives 10 × 2 × 1080 / 1920 = 11.25.
		if(axis == "x" || axis == "y") {
			fullScreenSize = defaultSize * 2 * Screen.height / Screen.width;
		}
		thisCamera.enabled = false;
		thisCamera.orthographicSize = fullScreenSize;
	}
	
	public void setTableSize(float tWidth, float tHeight) {
		if(axis == "x") {
			transform.position = new Vector3(-tWidth/2 - 0.4f, 0, 0);
			// A square table scales from the default size, tWidth × 10 / 15. Otherwise the current
			// size is scaled by tHeight / 30, so repeated calls compound.
			if(tWidth == tHeight) {
				thisCamera.orthographicSize = defaultSize;
				thisCamera.orthographicSize = tWidth * thisCamera.orthographicSize/15;
			}	
			else {
				thisCamera.orthographicSize = tHeight * thisCamera.orthographicSize/30;
			}
		}
		else if(axis == "y") {
			transform.position = new Vector3(0, tWidth/2 + 0.4f, 0);	
			if(tWidth == tHeight) {
				thisCamera.orthographicSize = defaultSize;
				thisCamera.orthographicSize = tWidth * thisCamera.orthographicSize/15;
			}	
			else {
				thisCamera.orthographicSize = tHeight * thisCamera.orthographicSize/30;
			}
		}
		else if(axis == "z") {
			transform.position = new Vector3(0, 0, -tHeight/2 - 0.4f);
			// The z view always scales the current size by tWidth / 15.
			thisCamera.orthographicSize = tWidth * thisCamera.orthographicSize/15;
		}
	}
}
