/*
 * Fires a 1000-unit raycast along the turret's forward axis. On a hit it spends ammo, counts
 * tagged targets and spawns an explosion at the hit point. A hit also starts a 0.75-second
 * cooldown that Update counts down.
 */
using UnityEngine;

public class Turret : MonoBehaviour
{

	public GameObject explosion;

	//  SHOOT
	public float timer;
	public int bulletCount = 3;
	public bool isTurretReady = true;

	private void Update ()
	{
		if (!isTurretReady) {
			timer += Time.deltaTime;
			if (timer > .75f) {
				isTurretReady = true;
				timer = 0f;
			}
		}
	}

	////  PUBLIC
	public void shoot (bool ignoreBulletCount)
	{ //  SIMULATE A SHOT USE RAYCAST


		// A miss leaves the turret ready and uses no ammo, since both happen only inside the hit
		// branch.
		if (isTurretReady) {

			bool shootSafety = false;

			//  CHECK FOR BULLET COUNT IF NOT IGNORED
			if (ignoreBulletCount) {
				shootSafety = true;
			} else if (bulletCount > 0) {
				shootSafety = true;
			}
	
			if (shootSafety) {
				//  RAYCAST
				RaycastHit hit;
				Physics.Raycast (transform.position, transform.forward, out hit, 1000f);

				if (hit.transform != null) {
					Debug.Log ("HIT POINT: " + hit.collider.gameObject.name);
					isTurretReady = false;

					//  SETTING COLLECTABLES
					if (hit.transform.tag == "TargetObject") {
						GameDataManager.Instance.gameData.currentObjectCollected++;
					}

					//  DECREASE AMMO COUNT IF NOT IGNORED
					if (!ignoreBulletCount) {
						bulletCount--;
						if (bulletCount <= 0) {
							bulletCount = 0;
						}
					}

					//  SIMULATE EXPLOSION
					Vector3 pos = new Vector3 (hit.point.x, hit.point.y, hit.point.z);
					// The spawned prefab must carry a Detonator component, whose Explode is called
					// at once.
					GameObject p = (GameObject)Instantiate (explosion, pos, Quaternion.identity);
					Detonator d = p.GetComponent ("Detonator") as Detonator;
					d.Explode ();
				}

			}
		}
	}
}
