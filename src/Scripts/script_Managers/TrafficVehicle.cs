/*
 * Moves a traffic car along its local forward axis at speed units per second while it is active,
 * and sets its material color from VehicleColors.
 */
using UnityEngine;
using System;
using System.Collections;

public class TrafficVehicle : MonoBehaviour
{
	//  COLORS STUFF
	public VehicleColors.ColorChoice colorChoice;
	public int vehicleID;
	public Material material;

	//  INFO
	public bool isVehicleActive = true;
	public float speed;

	//  EXTRA CAR PARTS - i.e. BED, AND STUFF
	public GameObject[] extraParts;

	//  COLOR SYSTEM
	private ArrayList colors;

	private void Update ()
	{
		if (isVehicleActive) {
			updateVehicleMovement ();
		}
	}

	private void updateVehicleMovement ()
	{
		transform.Translate (Vector3.forward * speed * Time.deltaTime);
	}

	public void setRandomColor ()
	{ //  PICK A RANDOM COLOR FROM BAKED ASSET COLOR LIST
		if (material != null) {
			material.color = VehicleColors.getRandomColor (colorChoice);
		}

	}

	public void reset ()
	{
		// Leaves the vehicle stopped; TrafficLane sets isVehicleActive and speed after calling
		// this.
		isVehicleActive = false;
		speed = 0f;
		setExtraPart ();
	}

	private void setExtraPart ()
	{
		foreach (GameObject extraPart in extraParts) {
			if (extraParts.Length > 0) {
				extraPart.SetActive (false);
			}
		}
		// Hides every extra part, then with 25% odds shows one chosen at random; an empty array
		// shows nothing.
		int r1 = UnityEngine.Random.Range (0, 100);
		int r2 = UnityEngine.Random.Range (0, extraParts.Length);
		if (r1 < 25 && extraParts.Length > 0) {
			extraParts [r2].SetActive (true);
		}

	}

}
