/*
 * Development helper that saves a numbered PNG each time R is pressed. The next number is kept in
 * PlayerPrefs, so a new session continues where the last one stopped.
 */
using UnityEngine;
using System.IO;

public class TakeScreenShot : MonoBehaviour {
	
	private const string inputKey_TakeScreenShot = "r";
	private const string path = "ScreenShots/";
	
	private const string databaseKeyFirstSet = "KeyTestScreenShotsFirstTime";
	private const string databaseKeyCounter = "KeyTestScreenShotsCounter";
	
	private int counter = 1;

	void Awake () {
		int isFirstTimeRun = PlayerPrefs.GetInt(databaseKeyFirstSet, 0);
		// On the first run only, it makes the relative ScreenShots folder and stores the starting
		// number 1.
		if(isFirstTimeRun == 0){
			Directory.CreateDirectory(path);
			PlayerPrefs.SetInt(databaseKeyFirstSet, 1);
			PlayerPrefs.SetInt(databaseKeyCounter, counter);
		}else{
			counter = PlayerPrefs.GetInt(databaseKeyCounter, counter);
		}
	}

	void Update () {
		if (Input.GetKeyDown (inputKey_TakeScreenShot)) {
			Application.CaptureScreenshot (path + "Screenshot_" + getCounter() + ".png");
			Debug.Log("Taken ScreenShot: " + getCounter() + " (Press r for more...)");
			counter++;
			PlayerPrefs.SetInt(databaseKeyCounter, counter);
		}
	}
	
	/// <summary>
	/// Pads to two digits below 10: 7 gives "07", 12 gives "12" and 100 gives "100".
	/// </summary>
	private string getCounter(){
		if(counter < 10)
			return "0" + counter;
		else
			return "" +  counter;
	}
}
