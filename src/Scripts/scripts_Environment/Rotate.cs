/*
 * Spins the object about its local negative x axis at speed degrees per second.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

	public float speed  = 1000f;

	private void Update(){
		transform.Rotate(new Vector3(-1f,0f,0f) * Time.deltaTime * speed);
	}
}
