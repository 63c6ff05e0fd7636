/*
 * Feeds traffic into random lanes at a rate that rises over time, and despawns vehicles that fall
 * out of range. Each Update, while active, runs creation, then per-lane removal, then sums the
 * lane counts into vehicleCount, which the next creation checks against the cap of 9.
 * VehicleColors is filled in Awake so the banks exist before Start recolors the prefabs.
 */
using UnityEngine;
using System;

public class TrafficManager : MonoBehaviour
{
	//  TRAFFIC LANE
	public GameObject player;
	public GameObject[] trafficLanes;

	//  TRAFFIC VEHICLES PREFABS
	public GameObject[] trafficVehicles;

	//  TIMERS
	private float minTime;
	private float maxTime = 5f;
	private float createTime = 3f;
	public float timerCreate;
	public float timerGeneral;

	//  SPEED
	private float minSpeed = 20f;
	private float maxSpeed = 50f;

	//  INFO
	public int vehicleCount;

	private bool isManagerActive = true; 

	private void Awake ()
	{
		VehicleColors.setUpColors ();
	}

	private void Start ()
	{
		resetTrafficVehicleColors ();
	}

	private void Update ()
	{
		if (isManagerActive) { 
			updateTrafficVehiclesCreation ();
			updateTrafficVehiclesDestruction ();
			updateInfo (); 
		}
	} 

	private void updateTrafficVehiclesCreation ()
	{ 
		timerCreate += Time.deltaTime;
		timerGeneral += Time.deltaTime;

		// Every 10 seconds the upper spawn delay drops by 1: 5, 4, 3, 2, 1, then 0 becomes 0.5,
		// and later drops land back on 0.5.
		if (timerGeneral > 10f) { 
			maxTime--;
			if (maxTime <= 0f) {
				maxTime = 0.5f;
			}
			timerGeneral = 0f;
		}

		if (timerCreate > createTime) { 
			updateTrafficVehicles ();
			// The next delay is random between minTime, 0 by default, and the current maxTime.
			createTime = UnityEngine.Random.Range (minTime, maxTime);
			timerCreate = 0f;
		}
	} 

	private void updateTrafficVehicles ()
	{ 
		// vehicleCount is the sum from the previous frame's updateInfo, because updateInfo runs
		// after creation.
		if (vehicleCount < 9) {

			int r1 = UnityEngine.Random.Range (0, trafficVehicles.Length);
			GameObject vehicle = trafficVehicles [r1];

			int r = UnityEngine.Random.Range (0, trafficLanes.Length);
			GameObject lane = trafficLanes [r]; 

			changeVehicleColorIfPossible (vehicle); 

			manageLane (lane, vehicle);
		}
	}

	private void updateTrafficVehiclesDestruction ()
	{
		foreach (GameObject laneObj in trafficLanes) { 
			TrafficLane tl = laneObj.GetComponent ("TrafficLane") as TrafficLane;
			tl.tryToRemoveVehicle (player);
		}
	}

	private void updateInfo ()
	{
		int c = 0;
		foreach (GameObject lane in trafficLanes) {
			TrafficLane tl = lane.GetComponent ("TrafficLane") as TrafficLane;
			c += tl.vehicleCount;
		}
		vehicleCount = c; 
	}

	private void manageLane (GameObject lane, GameObject vehicle)
	{
		//  ADD VEHICLE
		TrafficLane tl = lane.GetComponent ("TrafficLane") as TrafficLane; 
		tl.addVehicle (vehicle, player); //  VEHICLE ACTIVATION IS HERE

		//  SPEED
		int r = UnityEngine.Random.Range (0, 100);
		// About 16% of calls raise the whole lane's speed by 5 and about 17% lower it by 5. The
		// change is kept only if it stays strictly between minSpeed and maxSpeed (20 and 50 at
		// start), so a lane at 45 stays at 45. This runs even when addVehicle spawned nothing.
		if (r < 33) {
			float newSpeed = tl.laneSpeed;
			if (r < 16) {
				newSpeed += 5f;
				if (newSpeed < maxSpeed) {
					tl.setLaneSpeed (newSpeed);
				}
			} else {
				newSpeed -= 5f;
				if (newSpeed > minSpeed) {
					tl.setLaneSpeed (newSpeed);
				}
			}
		}
	}

	private void resetTrafficVehicleColors ()
	{
		foreach (GameObject laneVehicle in trafficVehicles) {
			TrafficVehicle tv = laneVehicle.GetComponent ("TrafficVehicle") as TrafficVehicle;
			tv.setRandomColor (); 
		}

	}

	private void changeVehicleColorIfPossible (GameObject vehicle)
	{
		TrafficVehicle tv = vehicle.GetComponent ("TrafficVehicle") as TrafficVehicle;
		// The prefab is recolored only when no live vehicle on any lane has the same vehicleID.
		int id = tv.vehicleID;

		//  CHECK IF VEHICLES IN LANE HAS THE SAME ID
		int matchFound = 0;
		foreach (GameObject lane in trafficLanes) {
	
			TrafficLane tl = lane.GetComponent ("TrafficLane") as TrafficLane;

			foreach (GameObject laneVehicle in tl.trafficVehicles) {
				TrafficVehicle ltv = laneVehicle.GetComponent ("TrafficVehicle") as TrafficVehicle;
			
					if (id == ltv.vehicleID) {
						matchFound++;
					}
			


			}
		}

			if (matchFound == 0) {
				tv.setRandomColor ();
			}
		
	}

	//  PUBLIC
	public void startManager ()
	{
		isManagerActive = true;
	}

	public void stopManager ()
	{
		isManagerActive = false;
	}

	public void stopAndResetManager ()
	{
		isManagerActive = false;
		resetTrafficVehicleColors ();
		minSpeed = 50f;
		maxSpeed = 20f;
		minTime = 0f;
		maxTime = 5f;
		createTime = 3f;
		timerCreate = 0f;
		timerGeneral = 0f;
		vehicleCount = 0;
		// Every pooled vehicle is despawned before the lanes clear their lists, since the lanes'
		// reset does not despawn.
		PathologicalGames.PoolManager.Pools ["TrafficVechiclePool"].DespawnAll ();

		foreach (GameObject lane in trafficLanes) {
			TrafficLane tl = lane.GetComponent ("TrafficLane") as TrafficLane; 
			tl.reset ();
		}

	}

	private void log (string info)
	{
		Debug.Log ("TrafficManager " + info);
	}
}
