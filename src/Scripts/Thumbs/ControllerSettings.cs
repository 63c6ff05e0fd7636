/*
 * Keeps three on-screen controller settings, two sizes and one transparency, in a persistent
 * singleton backed by DB. Awake loads them and writes them straight back. Each setter updates its
 * value, fires the static onControllerSettingsChanged event with no arguments, so listeners must
 * read values through the getters, and then saves all three. Static helpers handle iPad detection
 * and slider scaling.
 */
using UnityEngine;

public class ControllerSettings : MonoBehaviour {
	public delegate void ControllerEventHandler ();
	/// <summary>
	/// The event is static, so subscribers attach without an instance and stay attached across
	/// scenes until they unsubscribe.
	/// </summary>
	public static event ControllerEventHandler onControllerSettingsChanged;
	
	public const string KEY_FLOAT_CONTROLLER_SIZE_01 = "KeyControllerSize01";
	public const string KEY_FLOAT_CONTROLLER_SIZE_02 = "KeyControllerSize02";
	public const string KEY_FLOAT_CONTROLLER_TRANSPARENCY_01 = "KeyControllerTransparency01";
	
	/// <summary>
	/// These inspector defaults match the load defaults below, but setUp overwrites them with
	/// whatever loadDataFloat returns.
	/// </summary>
	public float controllerSize01 = 0.5f;
	public float controllerSize02 = 0.5f;
	public float controllerTransparency01 = 1f;

	private static ControllerSettings mInstance;

	public static ControllerSettings Instance {
		get{
			if(mInstance == null){
				mInstance = FindObjectOfType (typeof(ControllerSettings)) as ControllerSettings;
				if(mInstance == null){
					GameObject go = new GameObject("ControllerSettings");
					DontDestroyOnLoad(go);
					mInstance = go.AddComponent<ControllerSettings>();
				}
			}
			return mInstance;
		}
	}
	
	public static bool isActive{	
		get{ return mInstance != null; }
	}

	void Awake () {
		if(mInstance == null){
			mInstance = this;
			DontDestroyOnLoad (this.gameObject);
			setUp();
		}else{
			Destroy (gameObject);
		}
	}
	
	public void setUp(){
		controllerSize01 = DB.loadDataFloat(KEY_FLOAT_CONTROLLER_SIZE_01, 0.5f);
		controllerSize02 = DB.loadDataFloat(KEY_FLOAT_CONTROLLER_SIZE_02, 0.5f);
		controllerTransparency01 = DB.loadDataFloat(KEY_FLOAT_CONTROLLER_TRANSPARENCY_01, 1f);
		// Writing back right after loading stores whatever loadDataFloat returned under all three
		// keys.
		saveData ();
	}
	public void saveData(){
		DB.saveDataFloat (KEY_FLOAT_CONTROLLER_SIZE_01, controllerSize01);
		DB.saveDataFloat (KEY_FLOAT_CONTROLLER_SIZE_02, controllerSize02);
		DB.saveDataFloat (KEY_FLOAT_CONTROLLER_TRANSPARENCY_01, controllerTransparency01);
	}

	public void broadcast(){
		// With no subscribers the event is null, so it is checked before invoking, and a log line
		// is written instead.
		if(onControllerSettingsChanged != null){
			onControllerSettingsChanged.Invoke();
		}else{
			log("Target event is null!");
		}
	}
	
	public float getControllerSize01(){
		return controllerSize01;
	}
	public float getControllerSize02(){
		return controllerSize02;
	}
	public float getControllerTransparency01(){
		return controllerTransparency01;
	}
	
	public void setControllerSize01(float amount){
		controllerSize01 = amount;
		log ("Size 01 changed: " + amount);
		// Listeners run before the save, but the new value is already in the field when they read
		// it.
		broadcast ();
		saveData ();
	}
	public void setControllerSize02(float amount){
		controllerSize02 = amount;
		log ("Size 02 changed: " + amount);
		broadcast ();
		saveData ();
	}
	public void setControllerTransparency01(float amount){
		controllerTransparency01 = amount;
		log ("Transparency 01 changed: " + amount);
		broadcast ();
		saveData ();
	}

	public void log(string info){
		Debug.Log ("ControllerSettings: " + info);
	}

	//iPad support
	public static float calculateValue(float sliderValue, float sliderMaxValue, float divider){
		// Example: a slider value of 0.5, a max of 1 and a divider of 2 give 1 + 0.25 = 1.25.
		return sliderMaxValue + (sliderValue / divider);
	}
	
	public static bool isDeviceIpad(){
		
		bool isDeviceIpad = false;
		
		// Returns true for the listed iPad generations, including iPadUnknown. Any other
		// generation returns false.
		if(iPhoneSettings.generation == iPhoneGeneration.iPad1Gen){
			isDeviceIpad = true;
		}else if(iPhoneSettings.generation == iPhoneGeneration.iPad2Gen){
			isDeviceIpad = true;
		}else if(iPhoneSettings.generation == iPhoneGeneration.iPad3Gen){
			isDeviceIpad = true;
		}else if(iPhoneSettings.generation == iPhoneGeneration.iPad4Gen){
			isDeviceIpad = true;
		}else if(iPhoneSettings.generation == iPhoneGeneration.iPadAir1){
			isDeviceIpad = true;
		}else if(iPhoneSettings.generation == iPhoneGeneration.iPadMini1Gen){
			isDeviceIpad = true;
		}else if(iPhoneSettings.generation == iPhoneGeneration.iPadMini2Gen){
			isDeviceIpad = true;
		}else if(iPhoneSettings.generation == iPhoneGeneration.iPadUnknown){
			isDeviceIpad = true;
		}
		
		return isDeviceIpad;
	}
}
