/*
 * Each LateUpdate puts the camera distance behind and height above its target; startShake adds a
 * jitter of up to amount × 0.05 in x and y for shakeTime seconds, and resetAll stops it and
 * repositions at once.
 */
using UnityEngine;

public class CamSmoothFollow : MonoBehaviour {
	
	public Transform target;
	public float distance = 6.0f;
	public float height = 3.0f;
	
	public float shakeTime = 0.2f;
	private float shakeAmount;
	private float shakeTimer;
	
	void LateUpdate () {
		Vector3 position = target.position - target.forward * distance + Vector3.up * height;
		
		if(shakeTimer > 0){
			shakeTimer -= Time.deltaTime;
			position += new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f) * shakeAmount * 0.05f;
		}
		
		transform.position = position;
	}
	
	public void startShake(float amount){
		shakeAmount = amount;
		shakeTimer = shakeTime;
	}
	
	public void resetAll(){
		shakeAmount = 0;
		shakeTimer = 0;
		LateUpdate();
	}
}
