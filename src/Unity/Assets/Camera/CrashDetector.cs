/*
 * Counts solid collisions with crash targets, chosen by tag, layer or either, and announces each
 * one. OnCollisionEnter drops ignored objects and filters by detectionType. crashed then
 * increments crashCounter, marks the hit object's Crashable component as crashed if it has one,
 * and raises onObjectCrashed with the new count.
 */
using UnityEngine;

public class CrashDetector : MonoBehaviour {
	
	public LayerMask detectionLayer;
	public GameObject[] ignoredObjects;
	/// <summary>
	/// NONE matches nothing, so no crash is ever recorded.
	/// </summary>
	public CrashDetection detectionType = CrashDetection.ANY;

	public int crashCounter;

	public string tagCrashableObject = "CrashableObject";
	
	public delegate void CrashDetectorEventHandler(GameObject crasher, GameObject crashedObject, int crashCounter); 
	/// <summary>
	/// The event is static and shared by all CrashDetector instances, so handlers use the crasher
	/// argument to know which one sent it.
	/// </summary>
	public static event CrashDetectorEventHandler onObjectCrashed;

	public enum CrashDetection {
		TAG,
		LAYER,
		ANY,
		NONE
	}

	void OnCollisionEnter(Collision collision){
		if(isObjectIgnored(collision.gameObject)){
			log("This object ignored - " + collision.gameObject.name);
			return;
		}

		if(detectionType == CrashDetection.TAG){
			if(collision.gameObject.tag == tagCrashableObject){
				log("Crashed to an object - " + collision.gameObject.name + " (By TAG)");
				crashed(collision.gameObject);
			}
		}else if(detectionType == CrashDetection.LAYER){
			if(((1 << collision.gameObject.layer) & detectionLayer.value) != 0){
				log("Crashed to an object - " + collision.gameObject.name + " (By LAYER)");
				crashed(collision.gameObject);
			}
		}else if(detectionType == CrashDetection.ANY){
			if(collision.gameObject.tag == tagCrashableObject || ((1 << collision.gameObject.layer) & detectionLayer) != 0){
				log("Crashed to an object - " + collision.gameObject.name + " (By TAG or LAYER)");
				crashed(collision.gameObject);
			}
		}
	}

	/// <summary>
	/// Public, so a crash can be recorded without a physics hit; objects without a Crashable
	/// component are still counted and broadcast.
	/// </summary>
	public void crashed(GameObject crashedObject){
		crashCounter++;
		log("Number of crashes: " + crashCounter);
		Crashable c = crashedObject.GetComponent<Crashable>();
		if(c != null){
			c.isCrashed = true;
		}
		
		broadcast(gameObject, crashedObject);
	}

	void broadcast(GameObject crasher, GameObject crashedObject){
		if (onObjectCrashed != null) { 
			onObjectCrashed(crasher, crashedObject, crashCounter);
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
		Debug.Log("CrashDectector " + info);
	}

	public void reset(){
		crashCounter = 0;
	}
}
