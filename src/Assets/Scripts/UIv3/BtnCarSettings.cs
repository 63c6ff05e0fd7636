/*
 * Binds one car-settings widget, picked by its type, to a field of the shared game data. Start
 * hooks the slider's change callback if the object has a slider, then copies the stored value into
 * the slider or toggle. Toggle types write their value back on click, and slider types write it
 * back on each change. After either write, a static event tells subscribers that the settings
 * changed.
 */
using UnityEngine;
using System;

public class BtnCarSettings : MonoBehaviour {
	public enum Type {COLOR_INDEX, SPOILER_INDEX, STEERING_WHEEL, DRIFT, 
		MOTOR_PEAK_PERFORMANCE, BRAKE_MAX, ESP, HAS_ABS, HAS_TC, 
		HAS_ESP, HAS_SKIDMARKS, HAS_DAMAGE, HEIGHT, HAS_SMOKE};
	
	public BtnCarSettings.Type type;
	
	public delegate void BtnCarSettingsEventHandler();
	
	/// <summary>
	/// Static, so one subscription hears changes from every instance. With no subscribers,
	/// broadcast only logs.
	/// </summary>
	public static event BtnCarSettingsEventHandler onCarSettingsChanged;
	
	void Awake() {
		
	}
	
	/// <summary>
	/// The slider hook is registered first, and the stored values are loaded into the widget
	/// afterward.
	/// </summary>
	void Start() {
		UISlider sliderNGUI = gameObject.GetComponent<UISlider>();

		if(sliderNGUI != null) {
			EventDelegate.Add(sliderNGUI.onChange, doSliderUpdate);
		}
		
		setValuesFromDb();
	}
	
	/// <summary>
	/// COLOR_INDEX and the HAS_* types act here. Slider types fall to default but still broadcast.
	/// </summary>
	void OnClick() {
		switch (type)  {
			case BtnCarSettings.Type.COLOR_INDEX:
				doColorIndex();
				break;
			case BtnCarSettings.Type.HAS_ABS:
				doHasAbs();
				break;
			case BtnCarSettings.Type.HAS_TC:
				doHasTc();
				break;
			case BtnCarSettings.Type.HAS_ESP:
				doHasEsp();
				break;
			case BtnCarSettings.Type.HAS_SKIDMARKS:
				doHasSkidmarks();
				break;
			case BtnCarSettings.Type.HAS_DAMAGE:
				doHasDamage();
				break;
			case BtnCarSettings.Type.HAS_SMOKE:
				doHasSmoke();
				break;
			default:
			break;
		}
		
		// fire an event about rebuilding data
		broadcast();
	}
	
	void doColorIndex() {
		Managers.Instance.playerCarSettings.setCarColor(true);
	}
	
	void doSliderUpdate() {
		UISlider sliderNGUI = gameObject.GetComponent<UISlider>();

		// NGUI slider starts from 0 to 1 - round the values
		int value = 0;
		if(sliderNGUI != null) {
            // Maps the 0..1 slider to a level by scaling by 10 and truncating, so 0.35 gives 3 and
            // 0.99 gives 9. It reads the static UIProgressBar.current rather than sliderNGUI.
            value = (int)(UIProgressBar.current.value*10.0f);
			
			// avoid error, min is 1 - max is 11
			if(value <= 0) {
				// this set the editor value
				value = 1;
				// A truncated 0, for example from 0.05, is raised to level 1 and the slider is
				// pushed back to 0.1, so the lowest stored level is 1.
				UIProgressBar.current.value = 0.1f;
			}
			else if(value >= 10) {
				// Only a full slider at 1.0 reaches 10, which is stored as 11. Stored levels
				// therefore run 1 to 9, then 11.
				value = 11;
			}
		}

		// Toggle types and COLOR_INDEX match no case here, so for them only the broadcast runs.
		switch(type)  {
			case BtnCarSettings.Type.DRIFT:
				GameDataManager.Instance.gameData.carDriftLevel = value;
				break;
			case BtnCarSettings.Type.STEERING_WHEEL:
				GameDataManager.Instance.gameData.carSteeringWheelLevel = value;
				break;
			case BtnCarSettings.Type.MOTOR_PEAK_PERFORMANCE:
				GameDataManager.Instance.gameData.carMotorPeakPerformanceLevel = value;
				break;
			case BtnCarSettings.Type.BRAKE_MAX:
				GameDataManager.Instance.gameData.carBrakeMaxLevel = value;
				break;
			case BtnCarSettings.Type.ESP:
				GameDataManager.Instance.gameData.carEspLevel = value;
				break;
			case BtnCarSettings.Type.HEIGHT:
				GameDataManager.Instance.gameData.carHeightLevel = value;
				break;
			
		}		

		// fire an event about rebuilding data
		broadcast();
	}
	
	void doHasAbs() {
		UIToggle toggleNGUI = gameObject.GetComponent<UIToggle>();

		if(toggleNGUI != null) {
			GameDataManager.Instance.gameData.carHasAbs 			= toggleNGUI.value;	
		}
	}
	
	void doHasTc() {
		UIToggle toggleNGUI = gameObject.GetComponent<UIToggle>();

		if(toggleNGUI != null) {
			GameDataManager.Instance.gameData.carHasTc 			= toggleNGUI.value;	
        }
	}
	
	void doHasEsp() {
		UIToggle toggleNGUI = gameObject.GetComponent<UIToggle>();

		if(toggleNGUI != null) {
			GameDataManager.Instance.gameData.carHasEsp 		= toggleNGUI.value;	
        }
	}
	
	void doHasSkidmarks() {
		UIToggle toggleNGUI = gameObject.GetComponent<UIToggle>();

		if(toggleNGUI != null) {
			GameDataManager.Instance.gameData.carHasSkidmarks 	= toggleNGUI.value;	
        }
	}
	
	void doHasDamage() {
		UIToggle toggleNGUI = gameObject.GetComponent<UIToggle>();

		if(toggleNGUI != null) {
			GameDataManager.Instance.gameData.carHasDamanage 	= toggleNGUI.value;	
        }
	}
	
	void doHasSmoke() {
		UIToggle toggleNGUI = gameObject.GetComponent<UIToggle>();

		if(toggleNGUI != null) {
			GameDataManager.Instance.gameData.carHasSmoke 	= toggleNGUI.value;	
        }
	}
	
	// BROADCAST
	void broadcast() {
		if(onCarSettingsChanged != null) { 
			onCarSettingsChanged(); 
		}
		else {
			Debug.Log("BtnCarSettings: No subscribers");
		}
	}
	
	// set init values 
	void setValuesFromDb() {
		UISlider sliderNGUI = gameObject.GetComponent<UISlider>();

		if(sliderNGUI != null) {
			switch(type)  {
				case BtnCarSettings.Type.DRIFT:
					// Inverse of doSliderUpdate: level 3 shows as 0.3, while a stored 11 gives
					// 1.1, which is beyond 1.
					sliderNGUI.value = 0.1f * GameDataManager.Instance.gameData.carDriftLevel;
				break;
				case BtnCarSettings.Type.STEERING_WHEEL:
					sliderNGUI.value = 0.1f * GameDataManager.Instance.gameData.carSteeringWheelLevel;
				break;
				case BtnCarSettings.Type.MOTOR_PEAK_PERFORMANCE:
					sliderNGUI.value = 0.1f * GameDataManager.Instance.gameData.carMotorPeakPerformanceLevel;
				break;
				case BtnCarSettings.Type.BRAKE_MAX:
					sliderNGUI.value = 0.1f * GameDataManager.Instance.gameData.carBrakeMaxLevel;
				break;
				case BtnCarSettings.Type.ESP:
					sliderNGUI.value = 0.1f * GameDataManager.Instance.gameData.carEspLevel;
				break;
				case BtnCarSettings.Type.HEIGHT:
					sliderNGUI.value = 0.1f * GameDataManager.Instance.gameData.carHeightLevel;
				break;
			}	
			
			sliderNGUI.ForceUpdate();
		}
		
		// The slider and toggle lookups are independent, so an object with neither component is
		// left unchanged.
		UIToggle toggleNGUI = gameObject.GetComponent<UIToggle>();
			
		if(toggleNGUI != null) {
			switch(type)  {
				case BtnCarSettings.Type.HAS_ABS:
					toggleNGUI.value 			= GameDataManager.Instance.gameData.carHasAbs;
				break;
				case BtnCarSettings.Type.HAS_TC:
					toggleNGUI.value 			= GameDataManager.Instance.gameData.carHasTc;
				break;
				case BtnCarSettings.Type.HAS_ESP:
					toggleNGUI.value 			= GameDataManager.Instance.gameData.carHasEsp;
				break;
				case BtnCarSettings.Type.HAS_SKIDMARKS:
					toggleNGUI.value 			= GameDataManager.Instance.gameData.carHasSkidmarks;
				break;
				case BtnCarSettings.Type.HAS_DAMAGE:
					toggleNGUI.value 			= GameDataManager.Instance.gameData.carHasDamanage;
				break;
				case BtnCarSettings.Type.HAS_SMOKE:
					toggleNGUI.value			= GameDataManager.Instance.gameData.carHasSmoke;
				break;
			}	
        }
	}

}
