using UnityEngine;
using System.Collections;

/// <summary>
/// Cycles the CamSmoothFollow between five fixed distance/height presets, from a button click or
/// the C key in the editor.
/// </summary>
public class BtnCamera : MonoBehaviour {
	
	// Our camera has "Camera Smooth Follow"
	// we can change between some predefined set of distance-height variables
	// the variables will be stored in "CameraSet" class
	
	// It is used to change the camera
	public CamSmoothFollow camera;
	
	// array index to iterate between camera sets
	private int currentCameraSetIndex;
	
	// camera sets will be in this array
	private ArrayList cameraSetList;

	public class CameraSet {
		public float distance;
		public float height;
	}
	
	// Use this for initialization
	void Start () {
		addCameraSets();
	}
	
	void OnClick() {
		setNextCameraSet();
	}
	
	void Update() {
		// this works only in the editor - NOT on mobile
		// this button implements C key functionality
		if ( Application.platform == RuntimePlatform.WindowsEditor 
			|| Application.platform == RuntimePlatform.OSXEditor ) {
			
			if( Input.GetKeyDown( "c" ) ) {
				setNextCameraSet();
			}
		}
	}
	
	/// <summary>
	/// Set A copies the camera's values at Start, so cycling back to it restores the starting view.
	/// This must run before any setNextCameraSet call, because the list is null until then.
	/// </summary>
	void addCameraSets() {
		cameraSetList = new ArrayList();
		
		// a
		CameraSet cameraSetA = new CameraSet();
		cameraSetA.distance 	= camera.distance;
		cameraSetA.height		= camera.height;

		// b
		CameraSet cameraSetB = new CameraSet();
		// Set B keeps set A's distance and changes only the height.
		cameraSetB.distance 	= cameraSetA.distance;
		cameraSetB.height 		= 6.2f;
		
		// c
		CameraSet cameraSetC = new CameraSet();
		cameraSetC.distance 	= 10.0f;
		cameraSetC.height 		= 8.0f;
		
		// d
		CameraSet cameraSetD = new CameraSet();
		cameraSetD.distance 	= 10.0f;
		cameraSetD.height 		= 12.0f;	
		
		// e
		CameraSet cameraSetE = new CameraSet();
		cameraSetE.distance 	= 16.0f;
		cameraSetE.height 		= 18.0f;
		
		cameraSetList.Add(cameraSetA);
		cameraSetList.Add(cameraSetB);
		cameraSetList.Add(cameraSetC);
		cameraSetList.Add(cameraSetD);
		cameraSetList.Add(cameraSetE);
	}
	
	void setNextCameraSet() {
		// The index starts at 0, which is set A, so the first press selects B. After E (index 4)
		// it wraps back to A.
		++currentCameraSetIndex;
		if(currentCameraSetIndex >= cameraSetList.Count) {
			currentCameraSetIndex = 0;
		}
		
		CameraSet tmpCamSet = (CameraSet)cameraSetList[currentCameraSetIndex];
		camera.distance 	= tmpCamSet.distance;
		camera.height		= tmpCamSet.height;
	}
}
