/*
 * Spins the object about its local y axis at speed degrees per second.
 */
using UnityEngine;

public class RotateY : MonoBehaviour {
	
	public float speed = 100f;
	
	private void Update(){
		transform.Rotate(new Vector3(0f,1f,0f) * Time.deltaTime * speed);
	}
}
