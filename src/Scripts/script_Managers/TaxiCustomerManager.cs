/*
 * Runs the taxi loop each physics step: it places a customer ahead of the player, starts a timed
 * trip when a collision event arrives, and counts a delivery when the player passes the drop
 * point. takeCustomer sets isCarryingCustomer and moves dropObject, and updateCustomers reads that
 * flag to either respawn the customer or track trip progress. TimeManager holds the countdown that
 * both sides restart. isManagerActive gates all of it, and stopAndResetManager returns every field
 * to its start value so the first customer is created again.
 */
using UnityEngine;

public class TaxiCustomerManager : MonoBehaviour
{

	//  GAME INFO / CONSONANCE
	public const float UNIT_CONVERSION = 1000f;
	public const int MIN_SECONDS_INTERVAL = 20;
	public const int MAX_SECONDS_INTERVAL = 27;

	//  GAME INFO   
	public State state;

	//  PLAYER  
	public GameObject player;

	//  CUSTOMER OBJECTS
	public GameObject customerObject;
	public GameObject dropObject;
	public Transform leftPoint;
	public Transform rightPoint;
	public Transform dropPoint;

	//  CUSTOMER INFO
	public bool isFirstCustomerCreated;
	public bool isCarryingCustomer;
	public bool isDriverFailed;
	public float distanceToCarry;
	public float distanceCarried;
	public float distanceOnTheMomentCustomerTaken;

	public float countdown;
	public int customerCarried;

	private bool isManagerActive = true;

	private void OnEnable ()
	{
		// The handler ignores its arguments, so every onObjectCollided event raised while this
		// component is enabled starts a new trip.
		CollisionDetector.onObjectCollided += takeCustomer;
	}

	private void OnDisable ()
	{
		CollisionDetector.onObjectCollided -= takeCustomer;
	}

	private void FixedUpdate ()
	{
		if (isManagerActive) {
			updateCustomers ();
		}
	}

	private void updateCustomers ()
	{
		if (!isFirstCustomerCreated) { //   CREATE THE FIRST CUSTOMER
			createCustomer ();
			isFirstCustomerCreated = true;
		}

		// When the player is more than 30 units past the customer in x, the customer is moved
		// ahead of the player again.
		if (!isCarryingCustomer) {
			//   TRY TO CREATE CUSTOMER
			if (player.transform.position.x - 30 > customerObject.transform.position.x) {
				createCustomer ();
			}

		} else { //  CARRYING STATE

			state = State.CARRYING_CUSTOMER;

			//  IF PLAYER IS CLOSE TO DROP POINT, DROP THE CUSTOMER
			distanceCarried = distanceToCarry - (dropObject.transform.position.x - Managers.Instance.playerManager.transform.position.x);

			// Delivery happens once the drop point's x falls behind the player's x.
			// distanceCarried above is the trip length minus the gap still left, e.g. 3000 - 800 =
			// 2200.
			if (dropObject.transform.position.x - Managers.Instance.playerManager.transform.position.x < 0f) {
				customerCarried++;

				findCustomer ();

				GameDataManager.Instance.gameData.currentObjectCollected++;


				isCarryingCustomer = false;
			}

			countdown = Managers.Instance.timeManager.countDown;



		}

	}

	//  PUBLIC
	public void findCustomer ()
	{
		// Between trips the countdown restarts at 46 seconds.
		state = State.FIND_CUSTOMER;

		//  RESET COUNTDOWN
		Managers.Instance.timeManager.startCountDown (46); 
	}

	private void createCustomer ()
	{
		customerObject.SetActive (true); 
		int roll = Random.Range (0, 100);
		// The customer goes 250 to 450 units ahead of the player in x, taking y and z from the
		// chosen side point.
		float dist = Random.Range (250f, 450f);

		if (roll < 50) { //  PUT ON LEFT
			customerObject.transform.position = new Vector3 (leftPoint.transform.position.x, leftPoint.transform.position.y, leftPoint.transform.position.z);
			customerObject.transform.position = new Vector3 (player.transform.position.x + dist, leftPoint.transform.position.y, leftPoint.transform.position.z);
		} else { //  PUT ON RIGHT
			customerObject.transform.position = new Vector3 (rightPoint.transform.position.x, rightPoint.transform.position.y, rightPoint.transform.position.z);
			customerObject.transform.position = new Vector3 (player.transform.position.x + dist, rightPoint.transform.position.y, rightPoint.transform.position.z);
		}
	}

	public void takeCustomer (GameObject thisObject, GameObject collidedObject, int collideCounter)
	{
		//  SET LOCATION FOR DROP OBJECT
		distanceToCarry = Random.Range (2100f, 4500f);
		if (distanceToCarry < 1f) {
			distanceToCarry = 1f;
		}

		//  SET COUNTDOWN
		int maxSeconds = MAX_SECONDS_INTERVAL;
		// Each delivered customer takes one second off the per-unit allowance, floored at 20:
		// after 3 deliveries it is 27 - 3 = 24.
		maxSeconds -= customerCarried;
		if (maxSeconds <= MIN_SECONDS_INTERVAL) {
			maxSeconds = MIN_SECONDS_INTERVAL;
		}
		// The cast truncates the distance to whole units of 1000, so with 24 seconds per unit a
		// 3700 trip gives 24 * 3 = 72 seconds.
		int sec = maxSeconds * (int)(distanceToCarry / UNIT_CONVERSION);
		if (sec <= 0) {
			sec = MIN_SECONDS_INTERVAL;
		}

		////  BUG FIX
		Managers.Instance.timeManager.resetCountDownForBugFix ();

		Managers.Instance.timeManager.startCountDown (sec);

		float distFromPlayer = player.transform.position.x + distanceToCarry;
		dropObject.transform.position = new Vector3 (dropPoint.transform.position.x, dropPoint.transform.position.y, dropPoint.transform.position.z);
		dropObject.transform.position = new Vector3 (distFromPlayer, dropPoint.transform.position.y, dropPoint.transform.position.z);

		isCarryingCustomer = true;
	}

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

		isFirstCustomerCreated = false;
		isCarryingCustomer = false;
		isDriverFailed = false;
		distanceToCarry = 0f;
		distanceCarried = 0f;
		distanceOnTheMomentCustomerTaken = 0f;
		countdown = 0f;

		customerCarried = 0;
		state = State.NONE;
	}

	private void log (string info)
	{
		Debug.Log ("TaxiCustomerManager " + info);
	}

	public enum State
	{
		NONE,
		FIND_CUSTOMER,
		CARRYING_CUSTOMER,
	}

}
