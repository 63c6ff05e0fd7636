/*
 * Keeps one lane's vehicles in spawn order, with the oldest at index 0 and the newest at the end,
 * spawning them from the shared pool and despawning them back to it. addVehicle places each new
 * vehicle a set distance ahead of the newest one, or 150 units ahead of the player on an empty
 * lane. tryToRemoveVehicle returns vehicles that fall out of range. laneSpeed is applied to new
 * vehicles, and setLaneSpeed also applies it to existing ones.
 */
using UnityEngine;
using System;
using System.Collections;

public class TrafficLane : MonoBehaviour
{
	public int laneNumber;
	public float laneSpeed;
	public int vehicleCount;
	public ArrayList trafficVehicles;

	private void Awake ()
	{
		trafficVehicles = new ArrayList ();

	}

	private void Update ()
	{
		vehicleCount = trafficVehicles.Count;
	}

	public void addVehicle (GameObject vehiclePrefab, GameObject player)
	{
		//  SPAWN/CLONE VEHICLE
		if (getFrontVehicle () != null) { //  FOR EXISTING TRAFFIC
			float frontDistance = 0f;
			bool isOkToSpawn = false;

			//  CHECK IF SAFE DISTANCE
			if (getFrontVehicle ().transform.position.x - 75f < player.transform.position.x) { //  EXTRA SPECIAL SAFE INTERVAL - MIRROR EYE FIX
				isOkToSpawn = true;
				frontDistance = UnityEngine.Random.Range (175f, 205f);

			} else if (getFrontVehicle ().transform.position.x - 125f < player.transform.position.x) { //  FAILSAFE - HARD TO SEE VEHICLES SHOULD BE FAR
				isOkToSpawn = true;
				frontDistance = UnityEngine.Random.Range (55f, 85f);
			} 

			if (isOkToSpawn) {
				Transform v = PathologicalGames.PoolManager.Pools ["TrafficVechiclePool"].Spawn (vehiclePrefab.transform);
				TrafficVehicle tv = v.GetComponent ("TrafficVehicle") as TrafficVehicle;
				tv.reset ();
				tv.isVehicleActive = true;
				tv.speed = laneSpeed;
				v.transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z);
				v.transform.position = new Vector3 (getFrontVehicle ().transform.position.x + frontDistance, transform.position.y, transform.position.z);
				// Yaw 90 turns the local forward axis to world +x, the direction in which
				// TrafficVehicle moves.
				v.transform.rotation = Quaternion.Euler (0f, 90f, 0f);
				trafficVehicles.Add (v.gameObject);
			}


		} else { //  FOR INITIAL TRAFFIC
			Transform v = PathologicalGames.PoolManager.Pools ["TrafficVechiclePool"].Spawn (vehiclePrefab.transform);
			TrafficVehicle tv = v.GetComponent ("TrafficVehicle") as TrafficVehicle;
			tv.reset ();
			tv.isVehicleActive = true;
			tv.speed = laneSpeed;
			v.transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z);
			v.transform.position = new Vector3 (player.transform.position.x + 150f, transform.position.y, transform.position.z);
			v.transform.rotation = Quaternion.Euler (0f, 90f, 0f);
			trafficVehicles.Add (v.gameObject);
		}
	}

	public void tryToRemoveVehicle (GameObject player)
	{ 
		// Walking backwards keeps the indices of unvisited entries valid while entries are
		// removed.
		for (int i = trafficVehicles.Count - 1; i >= 0; i--) { 
			GameObject vehicle = (GameObject)trafficVehicles [i];

					//  NORMAL DESTRUCTION UPFRONT
					if (player.transform.position.x - 18f > vehicle.transform.position.x) { //  ORIGINAL DISTANCE
						// Vehicles more than 18 units behind the player, or more than 300 ahead,
						// go back to the pool.
						PathologicalGames.PoolManager.Pools ["TrafficVechiclePool"].Despawn (vehicle.transform);
						print ("d1");
						trafficVehicles.Remove (vehicle);
					}

					//  FAIL SAFE
					if (vehicle.transform.position.x > player.transform.position.x + 300f) { //  ORIGINAL DISTANCE
						PathologicalGames.PoolManager.Pools ["TrafficVechiclePool"].Despawn (vehicle.transform);
						print ("d2");
						trafficVehicles.Remove (vehicle);
					}

		}
	} 

	public void removeRearVehice ()
	{
		if (trafficVehicles.Count > 0) {
			// Only the list entry is dropped; the vehicle itself is not despawned.
			trafficVehicles.RemoveAt (0);
		}
	}

	//  GET
	public GameObject getRearVehicle ()
	{ //  THIS IS PLAYERS VEHICLE FRONT SIDE
		if (trafficVehicles.Count > 0) {
			return (GameObject)trafficVehicles [0];
		}
		return null;
	}

	public GameObject getFrontVehicle ()
	{
		if (trafficVehicles.Count > 0) {
			return (GameObject)trafficVehicles [trafficVehicles.Count - 1];
		}
		return null;
	}

	//  SET
	public void setLaneSpeed (float speed)
	{
		laneSpeed = speed;
		foreach (GameObject vehicle in trafficVehicles) {
			TrafficVehicle tv = vehicle.GetComponent ("TrafficVehicle") as TrafficVehicle;
			tv.speed = speed;
		}
	}

	public void reset ()
	{
		// Clears the list without despawning; TrafficManager despawns the whole pool before
		// calling this.
		trafficVehicles.Clear ();
		vehicleCount = 0;
	}

}
