/*
 * Keeps an elapsed-time clock and a one-shot countdown, both advanced in Update while the manager
 * is active. startCountDown arms the countdown. When the countdown reaches zero it is clamped and
 * disarmed, and onCountDownCompleted fires once. getGameTime formats a number of seconds for
 * display.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour
{
	public static event CountDownEventHandler onCountDownCompleted;
	public delegate void CountDownEventHandler ();

	public float timer;
	public float countDown; 

	private static int mySeconds;
	private static int myHours;
	private static int myMinutes;
	private static string mySec;
	private static string myMin;
	private static string myHou;

	private bool isCountDownActive;
	private bool isManagerActive = true;

	private void Update ()
	{
		if (isManagerActive) {
			updateGameTime ();
			updateCountDown ();
		}

	}

	private void updateGameTime ()
	{
		timer += Time.deltaTime;
	}

	private void updateCountDown ()
	{
		if (isCountDownActive) {

			countDown -= Time.deltaTime;

			// Clamping and disarming before the broadcast keeps the event from firing again on
			// later frames.
			if (countDown <= 0f) {
				countDown = 0f;
				isCountDownActive = false;
				broadcast ();
			}
		}
	}

	////  PUBLIC
	public void startCountDown (int seconds)
	{
		countDown = seconds;
		isCountDownActive = true;
	} 

	public void resetCountDownForBugFix ()
	{
		// Disarms the countdown without broadcasting; a later startCountDown overwrites the 10.
		isCountDownActive = false;
		countDown = 10;
	}

	public void broadcast ()
	{
		if (onCountDownCompleted != null) {
			onCountDownCompleted ();
		}
	}

	public static string getGameTime (float timeSeconds)
	{
		// Convert.ToInt32 rounds to the nearest integer, e.g. 125.4 gives 0 h, 2 min, 5 s and
		// returns "02:05".
		mySeconds = System.Convert.ToInt32 (timeSeconds);
		myHours = mySeconds / 3600;
		mySeconds %= 3600;
		myMinutes = mySeconds / 60; 
		mySeconds %= 60; 
		mySec = mySeconds.ToString ();
		myMin = myMinutes.ToString ();
		myHou = myHours.ToString ();
		if (myHours < 10) {
			myHou = myHou.Insert (0, "0");
		}
		if (myMinutes < 10) {
			myMin = myMin.Insert (0, "0");
		}
		if (mySeconds < 10) {
			mySec = mySec.Insert (0, "0");
		}

		return myMin + ":" + mySec;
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

		timer = 0f;
		countDown = 0f;
		isCountDownActive = false;

	}

}
