/*
 * Global entry point for ads, kept as a single persistent instance. setUp builds the interstitial
 * strategy and, on Android only, an AdManagerAndroid that receives the adCompanies assigned in the
 * inspector. Each show call is gated by isAdManagerConstructed and then forwarded to that
 * sub-manager. OnGUI can draw a scaled debug panel whose buttons drive the same calls.
 */
using UnityEngine;

public class AdManager: MonoBehaviour
{
	public enum AdType
	{
		BANNER,
		INTERSTITIAL,
		APP_WALL,
		VIDEO
	}
	
	public bool GUITest = false;
	public AdCompanies adCompanies;
	public AdStrategies adStrategies;

	private static AdManager instance;
	private AdManagerAndroid adManagerAndroid;
	private AdManagerIOS adManagerIOS;

	private float btnWidth = 150;
	private float btnHeight = 55;

	/// <summary>
	/// Finds an AdManager already in the scene or creates a persistent one. AddComponent runs Awake
	/// at once, so a newly created instance registers itself and runs setUp, but its adCompanies
	/// field stays unset.
	/// </summary>
	public static AdManager Instance {
		get{
			if(instance == null){
				notify("Instance is NULL, looking for the game object...");
				instance = FindObjectOfType (typeof(AdManager)) as AdManager;
				if (instance == null) {
					GameObject go = new GameObject ("AdManager");
					DontDestroyOnLoad (go);
					instance = go.AddComponent<AdManager> ();
					notify ("Instance not found, creating new game object for it");
				} else {
					notify ("Instance found, not creating new game object");
				}
			}
			return instance;
		}
	}

	public void Awake()
	{
		// The first instance wins and survives scene loads. Any later copy destroys its whole
		// GameObject.
		if(instance == null){
			instance = this;
			DontDestroyOnLoad(gameObject);
			notify("Instance Awake!");
			notify("Constructed!");
			setUp();
		}else{
			notify("Destroying Duplicate!");
			Destroy(gameObject);
		}
	}

	private void setUp(){
		setScreenRatioForButtons ();
		// adStrategies stays null until this line runs, so callers such as GameMainManager.Start
		// depend on Awake having run first.
		adStrategies = new AdStrategies ();

		if(Application.platform == RuntimePlatform.Android){
			adManagerAndroid = new AdManagerAndroid();
			adManagerAndroid.adCompanies = adCompanies;
			notify("Constructing Android Ad Manager");
		}else{
			notify("Cannot construct sub manager, platform is not Android");
		}
	}

	public void showBanner(bool isActive){
		if(isAdManagerConstructed()){
			adManagerAndroid.showBanner (isActive);
		}
	}
	public void showInterstitial(bool isActive){
		if(isAdManagerConstructed()){
			adManagerAndroid.showInterstitial(isActive);
		}
	}
	
	public void showAppWall(bool isActive){
		if(isAdManagerConstructed()){
			adManagerAndroid.showAppWall(isActive);
		}
	}
	public void showVideo(bool isActive){
		if(isAdManagerConstructed()){
			adManagerAndroid.showVideo(isActive);
		}
	}

	private static void notify(string info){
		Debug.Log ("AdManager: " + info);
	}

	/// <summary>
	/// Returns true only on Android when the sub-manager has been built. On every other platform,
	/// each show call becomes a log line instead.
	/// </summary>
	private bool isAdManagerConstructed(){
		bool isConstructed = false;
		if(Application.platform == RuntimePlatform.Android){
			if(adManagerAndroid != null){
				isConstructed = true;
			}
			else{
				notify("AdManagerAndroid is NULL");
				isConstructed = false;
			}
		}else{
			notify("Wont show AD! Platfrom is " + Application.platform.ToString());
			isConstructed = false;
		}

		return isConstructed;
	}
	void OnGUI()
	{
		if(GUITest){
			// Buttons sit in two columns, at x = 10 and x = btnWidth + 20. Row n sits at y = 10 +
			// n × (btnHeight + 10).
			if(GUI.Button(new Rect(10,10, btnWidth,btnHeight), "Show Banner")) showBanner(true);
			if(GUI.Button(new Rect(btnWidth + 20,10, btnWidth ,btnHeight), "Hide Banner")) showBanner(false);
			
			if(GUI.Button(new Rect(10, btnHeight+20, btnWidth ,btnHeight), "Show Interstitial")) showInterstitial(true);
			if(GUI.Button(new Rect(btnWidth + 20,btnHeight+20, btnWidth ,btnHeight), "Hide Intersitial")) showInterstitial(false);
			
			if(GUI.Button(new Rect(10,btnHeight*2 + 30, btnWidth,btnHeight), "Show App Wall")) showAppWall(true);
			if(GUI.Button(new Rect(btnWidth + 20, btnHeight*2 + 30, btnWidth ,btnHeight), "Hide App Wall")) showAppWall(false);
			
			if(GUI.Button(new Rect(10,btnHeight*3 + 40, btnWidth,btnHeight), "Show Video")) showVideo(true);
			if(GUI.Button(new Rect(btnWidth + 20,btnHeight*3 + 40, btnWidth ,btnHeight), "Hide Video")) showVideo(false);
			
			if(GUI.Button(new Rect(10,btnHeight*4 + 50, btnWidth,btnHeight), "CLOSE")) GUITest = false;
		}
	}

	void setScreenRatioForButtons(){
		// Both sizes scale by screen width against a 720 px reference. On a 1080 px wide screen
		// the factor is 1.5, which gives 225 × 82.5 buttons.
		btnWidth = btnWidth * ( Screen.width / 720f );
		btnHeight = btnHeight * (Screen.width / 720f);
	}
}
