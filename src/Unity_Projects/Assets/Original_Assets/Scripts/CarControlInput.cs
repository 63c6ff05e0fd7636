/*
 * Smooths on-screen button input for the player's car and sends it every frame. setSteerWheel,
 * setMotorEngine and setHandBrake store raw values. Update ramps steerInputFinal and
 * motorInputFinal toward them within -1 to 1 and eases them back to zero when no button is held.
 * The result goes to CarMain.SendInputCustom for Managers.Instance.playerManager.carControl.
 */
using UnityEngine;

public class CarControlInput : MonoBehaviour {
	public float steerInput = 0;
	public float steerInputFinal = 0;
	public bool isSteerButtonLeftPressing = false;
	public bool isSteerButtonRightPressing = false;
	public float steerSpeed = 3;

	public float motorInput = 0;
	public float motorInputFinal = 0;
	public bool isSteerButtonGasPressing = false;
	public bool isSteerButtonReversePressing = false;
	public float motorSpeed = 3;

	public float brakeInput = 0;
	public bool isBreakButtonPressing = false;

	void Update () {
		// A raw value is kept only while its pressing flag is set, so callers must set both the
		// flag and the value.
		if(!isSteerButtonLeftPressing && !isSteerButtonRightPressing){
			steerInput = 0;
		}
		
		//=========== Calculate the Steering Input ================
		if(steerInput != 0){
			// e.g. steerSpeed 3, input 1 and deltaTime 0.02 add 0.06 per frame, so full lock takes
			// about 0.33 seconds.
			steerInputFinal += steerSpeed * Time.deltaTime * steerInput;
			if(steerInputFinal >= 1){
				steerInputFinal = 1;
			}
			if(steerInputFinal <= -1){
				steerInputFinal = -1;
			}
		}else{
			if(steerInputFinal != 0){
				if(steerInputFinal > 0){
					// Return to center runs at twice the ramp rate and snaps to zero below 0.1:
					// from 0.5 in steps of 0.12 it goes 0.38, 0.26, 0.14, 0.02, then 0.
					steerInputFinal -= steerSpeed * 2 * Time.deltaTime;
					if(steerInputFinal < 0.1f){	
						steerInputFinal = 0;
					}
				}else{
					steerInputFinal += steerSpeed * 2 * Time.deltaTime;
					if(steerInputFinal > -0.1f){	
						steerInputFinal = 0;
					}
				}
			}
		}
		
		if(!isSteerButtonGasPressing && !isSteerButtonReversePressing){
			motorInput = 0;
		}
		
		//=========== Calculate the Motor Input ================
		if(motorInput != 0){
			motorInputFinal += motorSpeed * Time.deltaTime * motorInput;
			if(motorInputFinal >= 1){
				motorInputFinal = 1;
			}
			if(motorInputFinal <= -1){
				motorInputFinal = -1;
			}
		}else{
			if(motorInputFinal != 0){
				if(motorInputFinal > 0){
					motorInputFinal -= motorSpeed * 2 * Time.deltaTime;
					if(motorInputFinal < 0.1f){	
						motorInputFinal = 0;
					}
				}else{
					motorInputFinal += motorSpeed * 2 * Time.deltaTime;
					if(motorInputFinal > -0.1f){	
						motorInputFinal = 0;
					}
				}
			}
		}

		if(!isBreakButtonPressing){
			brakeInput = 0;
		}

		//Send the input to the vehicle..
		if(motorInputFinal > 0){
			// Forward goes in the first motor slot and reverse goes in the second as a positive
			// magnitude, so SendInputCustom never receives a negative motor value.
			CarMain.SendInputCustom(Managers.Instance.playerManager.carControl, false, false, motorInputFinal,0, brakeInput, steerInputFinal);
		}else if(motorInputFinal < 0){
			CarMain.SendInputCustom(Managers.Instance.playerManager.carControl, false, false, 0, -motorInputFinal, brakeInput, steerInputFinal);
		}else{
			CarMain.SendInputCustom(Managers.Instance.playerManager.carControl, false, false, 0, 0, brakeInput, steerInputFinal);
		}
	}

	public void setMotorEngine(float value){
		motorInput = value;
	}
	
	public void setSteerWheel(float value){
		steerInput = value;
	}
	
	public void setHandBrake(float value){
		brakeInput = value;
	}
	
	public void reset(){
		steerInput = 0;
		steerInputFinal = 0;
		isSteerButtonLeftPressing = false;
		isSteerButtonRightPressing = false;
		
		motorInput = 0;
		motorInputFinal = 0;
		isSteerButtonGasPressing = false;
		isSteerButtonReversePressing = false;
	}
}
