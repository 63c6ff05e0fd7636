/*
 * Drives the in-game HUD. OnEnable scales it down on iPads, subscribes to drift completions and
 * hides the drift bonus popup, and OnDisable unsubscribes, so the two must stay paired. Each
 * physics step writes speed and gear, toggles the time-left warning and shows the taxi panels for
 * finding or carrying a customer. Panel objects switch only when the state changes, but the
 * countdown and distance text refresh every step. A drift completed in challenge mode grants a
 * bullet and extra time and flashes the bonus.
 */
using UnityEngine;

public class UI_GamePlay : MonoBehaviour {
	public UILabel lblSpeed;
	public UILabel lblDistance;
	public UILabel lblTime;
	public UILabel lblGear;
	public UILabel lblDrift;
	
	public UILabel lblBestSpeed;
	public UILabel lblBestDrift;

	public UILabel lblCollectedItems;
	public UILabel lblBulletCount;
	
	public GameObject driftExtraTimeHud;
	public UILabel lblDriftExtraTime;
	
	// Challende - Level mode Hud - Start
	public GameObject boxLevelMode; 
	
	public GameObject findCustomer;
	public GameObject carryCustomer;
	
	public GameObject redLight;
	public GameObject greenLight;
	
	public GameObject timeLeft;
	/// <summary>
	/// Each flag stays true while its panel is shown. Entering one state clears the other's flag,
	/// so the next switch redraws.
	/// </summary>
	private bool stateChanged_Find;
	private bool stateChanged_Carry;
	/// <summary>
	/// Despite its name, true marks the warning as hidden with more than 15 s left. Each branch
	/// flips it, so SetActive runs only when the countdown crosses 15 s.
	/// </summary>
	private bool isUnderTimeLimit;
	
	public UILabel lblFindCountdown;
	public UILabel lblCarryCountdown;
	
	public UILabel lblDistanceToCarry;
	// Challende - Level mode Hud - End
	
	public float ipadRatio= 0.65f;
	
	void OnEnable() {
		isUnderTimeLimit = false;
		
		if(isDeviceIpad()) {
			transform.localScale = new Vector3(ipadRatio, ipadRatio, ipadRatio);
		}
		
		// setup events
		PlayerManager.onDriftCompleted += driftCompleted;
		
		NGUITools.SetActiveSelf(driftExtraTimeHud, true);
		// A duration of 0 sets the popup's alpha to 0 at once, leaving it active but invisible
		// until a drift bonus fades it in.
		TweenAlpha.Begin(driftExtraTimeHud, 0, 0.0f);
	}
	
	void OnDisable() {
		PlayerManager.onDriftCompleted -= driftCompleted;
	}
	
	void driftCompleted(float seconds) {
		if(GameStateManager.Instance.gamePlayMode == GameStateManager.GamePlayMode.CHALLENGE_MODE) {
			
			Managers.Instance.turret.bulletCount++;
			
			// extra time
			Managers.Instance.timeManager.countDown += seconds*3.0f;
			
			lblDriftExtraTime.text = "" + seconds.ToString("0.0");
				 
			NGUITools.SetActiveSelf(driftExtraTimeHud, true);
				
			TweenAlpha.Begin(driftExtraTimeHud, 0.0f, 1.0f);
			
       		// After the instant fade-in, a one-second fade back to invisible is started with a 3
       		// second delay.
       		TweenAlpha tweenAlpha = TweenAlpha.Begin(driftExtraTimeHud, 1.0f, 0.0f);
       		tweenAlpha.delay = 3.0f;
		}
	}
    
	/// <summary>
	/// Runs at the physics rate, not once per rendered frame.
	/// </summary>
	void FixedUpdate () {
		lblSpeed.text = ( Managers.Instance.playerManager.speed ).ToString("0");
		lblGear.text = Managers.Instance.playerManager.gear;
		
		// The warning shows at 15 s or less and hides above that, so 15.0 shows it and 15.1 hides
		// it.
		if(Managers.Instance.timeManager.countDown <= 15.0f) {
			if(isUnderTimeLimit) {
				timeLeft.SetActive(true);
				isUnderTimeLimit = false;
			}
		}
		else {
			if(!isUnderTimeLimit) {
				timeLeft.SetActive(false);
				isUnderTimeLimit = true;
			}
		}
		
		lblCollectedItems.text = "+" + GameDataManager.Instance.gameData.currentObjectCollected;
		
		// Challenge mode hud - START
		if(Managers.Instance.taxiCustomerManager.state == TaxiCustomerManager.State.FIND_CUSTOMER) {
			if(!stateChanged_Find) {
				findCustomer.SetActive(true); 
				carryCustomer.SetActive(false);
				
				redLight.SetActive(true);
				greenLight.SetActive(false);
				
				stateChanged_Find = true;
				stateChanged_Carry = false;
			}
			
			lblFindCountdown.text = ( TimeManager.getGameTime( Managers.Instance.timeManager.countDown ) ).ToString();
		}
		else if(Managers.Instance.taxiCustomerManager.state == TaxiCustomerManager.State.CARRYING_CUSTOMER) {
			if(!stateChanged_Carry) {
				findCustomer.SetActive(false); 
				carryCustomer.SetActive(true);
				
				redLight.SetActive(false);
				greenLight.SetActive(true);
				
				stateChanged_Carry = true;
				stateChanged_Find = false;
			}
			
			lblCarryCountdown.text = ( TimeManager.getGameTime( Managers.Instance.timeManager.countDown ) ).ToString();
			
			// convert m to km
			float carriedKm = Managers.Instance.taxiCustomerManager.distanceCarried / TaxiCustomerManager.UNIT_CONVERSION;
			float carryingTotalKm = Managers.Instance.taxiCustomerManager.distanceToCarry / TaxiCustomerManager.UNIT_CONVERSION;
			lblDistanceToCarry.text = carriedKm.ToString("0.0") + " / " + carryingTotalKm.ToString("0.0") + " KM";
		}
		// Challenge mode hud - END
	}
	
	/// <summary>
	/// True for the listed iPad and iPad mini generations and for an unknown iPad; any other
	/// generation returns false.
	/// </summary>
	public static bool isDeviceIpad() {
		bool isIpad = false;
		
		if(iPhoneSettings.generation == iPhoneGeneration.iPad1Gen) {
			isIpad = true;
		}
		else if(iPhoneSettings.generation == iPhoneGeneration.iPad2Gen) {
			isIpad = true;
		}
		else if(iPhoneSettings.generation == iPhoneGeneration.iPad3Gen) {
			isIpad = true;
		}
		else if(iPhoneSettings.generation == iPhoneGeneration.iPad4Gen) {
			isIpad = true;
		}
		else if(iPhoneSettings.generation == iPhoneGeneration.iPad5Gen) {
			isIpad = true;
		}
		else if(iPhoneSettings.generation == iPhoneGeneration.iPadMini1Gen) {
			isIpad = true;
		}
		else if(iPhoneSettings.generation == iPhoneGeneration.iPadMini2Gen) {
			isIpad = true;
		}
		else if(iPhoneSettings.generation == iPhoneGeneration.iPadUnknown) {
			isIpad = true;
		}
		
		return isIpad;
	}
}
