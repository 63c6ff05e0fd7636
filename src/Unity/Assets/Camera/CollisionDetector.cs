/**
 * 	Description: This script is for general proximity detection (collision and trigger). For the car it is meant to be used on the car 
 * 	to detect collision with any objects that have tags CRASHABLE_OBJECT_TAG. By this way when the car near the CRASHABLE_OBJECT_TAG 
 * 	tag the event can be handled.
 * 	
 * 	Requirement: None
 * 
 * */

using UnityEngine;

public class CollisionDetector : MonoBehaviour {
	
	private string detectorName = "CollisionDetector";
	/// <summary>
	/// Bit mask of the layers that count; an object on layer 8 matches when bit 256 is set.
	/// </summary>
	public LayerMask detectionLayer;
	/// <summary>
	/// Objects here are matched by reference and skipped before any tag or layer test; an empty
	/// array ignores nothing.
	/// </summary>
	public GameObject[] ignoredObjects;
	/// <summary>
	/// TAG tests only the tag, LAYER only the layer and ANY either one; NONE matches nothing, so no
	/// hit is counted or sent.
	/// </summary>
	public CollisionLevel collisionLevel = CollisionLevel.ANY;
	/// <summary>
	/// Picks which Unity callbacks react: solid collisions, trigger overlaps or both; NONE disables
	/// both.
	/// </summary>
	public CollisionType collisionType = CollisionType.ANY;
	public string tagCollisionObject = "CollidableObject";
	
	/// <summary>
	/// Counts matched hits; it goes back to zero only through reset.
	/// </summary>
	public int collisonCounter = 0;
	
	public delegate void CollisionDetectorEventHandler(GameObject thisObject, GameObject collidedObject, int collideCounter); 
	/// <summary>
	/// The event is static, so it carries hits from every CollisionDetector; subscribers tell them
	/// apart by the thisObject argument.
	/// </summary>
	public static event CollisionDetectorEventHandler onObjectCollided;
	
	public enum CollisionLevel {
		TAG,
		LAYER,
		ANY,
		NONE
	}
	
	public enum CollisionType {
		COLLISION_ENTER,
		TRIGGER_ENTER,
		ANY,
		NONE
	}
	
	void OnCollisionEnter(Collision collision){
		if(collisionType == CollisionType.COLLISION_ENTER || collisionType == CollisionType.ANY){
			if(isObjectIgnored(collision.gameObject)){
				log("This object ignored - " + collision.gameObject.name);
				return;
			}
			if(collisionLevel == CollisionLevel.TAG){
				if(collision.gameObject.tag == tagCollisionObject){
					log("Collided (ENTER) to an object - " + collision.gameObject.name + " (By TAG)");
					collided();
					broadcast(gameObject, collision.gameObject);
				}
			}else if(collisionLevel == CollisionLevel.LAYER){
				if(((1 << collision.gameObject.layer) & detectionLayer.value) != 0){
					log("Collided (ENTER) to an object - " + collision.gameObject.name + " (By LAYER)");
					collided();
					broadcast(gameObject, collision.gameObject);
				}
			}else if(collisionLevel == CollisionLevel.ANY){
				// In ANY mode the LayerMask converts implicitly to its int value, so this is the
				// same bit test as in LAYER mode.
				if(collision.gameObject.tag == tagCollisionObject || ((1 << collision.gameObject.layer) & detectionLayer) != 0){
					log("Collided (ENTER) to an object - " + collision.gameObject.name + " (By TAG or LAYER)");
					collided();
					broadcast(gameObject, collision.gameObject);
				}
			}
		}
	}
	
	void OnTriggerEnter(Collider collision){
		if(collisionType == CollisionType.TRIGGER_ENTER || collisionType == CollisionType.ANY){
			if(isObjectIgnored(collision.gameObject)){
				log("This object ignored - " + collision.gameObject.name);
				return;
			}
			if(collisionLevel == CollisionLevel.TAG){
				// Trigger hits also require the other object to be active, and the object is then
				// deactivated, so a pickup counts once and cannot fire again until it is
				// reactivated.
				if(collision.gameObject.activeSelf && collision.gameObject.tag == tagCollisionObject){
					log("Collided (TRIGGER) to an object - " + collision.gameObject.name + " (By TAG)");
					collision.gameObject.SetActive(false);
					// Counting comes before the broadcast so subscribers get the updated total:
					// the first hit sends 1.
					collided();
					broadcast(gameObject, collision.gameObject);
				}
			}else if(collisionLevel == CollisionLevel.LAYER){
				if(collision.gameObject.activeSelf && ((1 << collision.gameObject.layer) & detectionLayer.value) != 0){
					log("Collided (TRIGGER) to an object - " + collision.gameObject.name + " (By LAYER)");
					collision.gameObject.SetActive(false);
					collided();
					broadcast(gameObject, collision.gameObject);
				}
			}else if(collisionLevel == CollisionLevel.ANY){
				if(collision.gameObject.activeSelf && (collision.gameObject.tag == tagCollisionObject || ((1 << collision.gameObject.layer) & detectionLayer) != 0)){
					log("Collided (TRIGGER) to an object - " + collision.gameObject.name + " (By TAG or LAYER)");
					collision.gameObject.SetActive(false);
					collided();
					broadcast(gameObject, collision.gameObject);
				}
			}
		}
	}
	
	/// <summary>
	/// Public, so other code can add a hit; calling it only counts and does not broadcast.
	/// </summary>
	public void collided(){
		collisonCounter++;
		log("Number of collisions: " + collisonCounter);
	}
	
	void broadcast(GameObject thisObject, GameObject collidedObject){
		if (onObjectCollided != null) { 
			onObjectCollided(thisObject, collidedObject, collisonCounter);
		} else {
			log("Target event is null! (No Subscribers)");
		}
	}
	
	/// <summary>
	/// Linear search over ignoredObjects that stops at the first match.
	/// </summary>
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
		// The GameObject name is prefixed so the output of several detectors can be told apart.
		Debug.Log(name + ": " + info);
	}
	
	public void reset(){
		collisonCounter = 0;
	}
}
