/*
 * Decides that a vehicle has parked when a matching object stays inside this trigger for parkTime
 * seconds. Entry or exit of an object that passes the tag or layer test sets or clears
 * isVehicleInParkingLot. Update adds frame time while that flag is set and parking is not done,
 * and restarts the timer otherwise. onVehicleParked is raised once, when the timer reaches
 * parkTime.
 */
using UnityEngine;

public class ParkDetector : MonoBehaviour {
	
	public LayerMask detectionLayer;
	public GameObject[] ignoredObjects;
	public ParkDetection detectionType = ParkDetection.ANY;
	
	/// <summary>
	/// A single bool rather than a count, so any matching exit clears it, even if another matching
	/// collider is still inside.
	/// </summary>
	public bool isVehicleInParkingLot = false;
	public bool isVehicleParked = false;
	public float parkingTimer = 0f;
	
	public string tagParkableObject = "ParkableObject";
	/// <summary>
	/// Measured in seconds; at 60 frames per second the default 3 takes about 180 frames.
	/// </summary>
	public float parkTime = 3f;

	public delegate void ParkDetectorEventHandler(); 
	public static event ParkDetectorEventHandler onVehicleParked;
	
	public enum ParkDetection {
		TAG,
		LAYER,
		ANY,
		NONE
	}

	void OnTriggerEnter(Collider other){
		if(isObjectIgnored(other.gameObject)){
			log("This object ignored - " + other.gameObject.name);
			return;
		}
		
		if(detectionType == ParkDetection.TAG){
			if(other.gameObject.tag == tagParkableObject){
				isVehicleInParkingLot = true;
			}
		}else if(detectionType == ParkDetection.LAYER){
			if(((1 << other.gameObject.layer) & detectionLayer.value) != 0){
				isVehicleInParkingLot = true;
			}
		}else if(detectionType == ParkDetection.ANY){
			if(other.gameObject.tag == tagParkableObject || ((1 << other.gameObject.layer) & detectionLayer) != 0){
				isVehicleInParkingLot = true;
			}
		}
	}

	void OnTriggerExit(Collider other){
		if(isObjectIgnored(other.gameObject)){
			log("This object ignored - " + other.gameObject.name);
			return;
		}

		if(detectionType == ParkDetection.TAG){
			if(other.gameObject.tag == tagParkableObject){
				isVehicleInParkingLot = false;
			}
		}else if(detectionType == ParkDetection.LAYER){
			if(((1 << other.gameObject.layer) & detectionLayer.value) != 0){
				isVehicleInParkingLot = false;
			}
		}else if(detectionType == ParkDetection.ANY){
			if(other.gameObject.tag == tagParkableObject || ((1 << other.gameObject.layer) & detectionLayer) != 0){
				isVehicleInParkingLot = false;
			}
		}
	}

	void Update () {
		if(isVehicleInParkingLot && !isVehicleParked){
			updateTimer();
		}else{
			// This branch also runs after parking and holds the timer at zero; isVehicleParked
			// stays true, so the event fires only once until reset.
			resetTimer();
		}
	}
	
	void updateTimer(){
		log("Parking vehicle: " + parkingTimer);
		parkingTimer += Time.deltaTime;
		if(parkingTimer >= parkTime){
			log("Vehicle parked!");
			isVehicleInParkingLot = true;
			isVehicleParked = true;
			broadcast();
		}		
	}

	void resetTimer(){
		parkingTimer = 0f;
	}

	void broadcast(){
		if (onVehicleParked != null) { 
			onVehicleParked();
		} else {
			log("Target event is null!");
		}
	}

	bool isObjectIgnored(GameObject go){
		bool b = false;
		foreach(GameObject g in ignoredObjects){
			if(g == go){
				b = true;
				break;
			}else{
				b = false;
			}
		}
		return b;
	}
	
	void log(string info){
		Debug.Log("ParkDetector " + info);
	}

	/// <summary>
	/// Clears both flags, so the next stay can park and broadcast again.
	/// </summary>
	public void reset(){
		resetTimer();
		isVehicleInParkingLot = false;
		isVehicleParked = false;
	}
}
