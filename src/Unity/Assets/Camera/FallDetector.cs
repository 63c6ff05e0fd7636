/**
 * 	Description: This script is for general Fall detection. For the car it is meant to be used on the car 
 * 	to detect fall from the track.
 * 	
 * 	Requirement: None
 * 
 * */
using UnityEngine;

public class FallDetector : MonoBehaviour {
	
	public bool isFallen = false;
	public float fallAxisY = -100;
	
	public delegate void FallDetectorEventHandler(); 
	public static event FallDetectorEventHandler onObjectFalled;
	
	/// <summary>
	/// Fires once when the object drops below fallAxisY. isFallen stays set until reset().
	/// </summary>
	void Update () {
		if(!isFallen){
			if(gameObject.transform.position.y < fallAxisY){
				log("Game object fallen more than " + fallAxisY);
				broadcast();
				// Set after the broadcast, so a handler that calls reset() during the event is
				// overridden here.
				isFallen = true;
			}
		}
	}
	
	void broadcast(){
		if (onObjectFalled != null) { 
			onObjectFalled();
		} else {
			log("Target event is null!");
		}
	}
	
	void log(string info){
		Debug.Log("FallDetector " + info);
	}
	
	public void reset(){
		isFallen = false;
	}
}
