/*
 * Turns a held on-screen button into continuous car input. OnPress records whether the button is
 * held, and while it is held each Update frame sets this button's pressing flag on the shared car
 * control input and feeds a motor, hand brake or steer value. Gas also shakes the follow camera on
 * every held frame. Once released, only the flag is cleared; the motor, brake or steer value last
 * sent is not touched here. reset clears local state and all five shared flags.
 */
using UnityEngine;

public class BtnVehicle : MonoBehaviour {
	public enum Type {GAS, REVERSE, BREAK, LEFT, RIGHT};
	
	public BtnVehicle.Type type;
	
	private bool isPressing;
	/// <summary>
	/// Stays true until the first held frame, so a button that was never pressed leaves the shared
	/// flags untouched. Only reset sets it back to true.
	/// </summary>
	private bool isNoAction					= true;

	void OnPress (bool isPressed) {
    	isPressing = isPressed;
	}
	
	/// <summary>
	/// The action is reapplied on every frame the button is held, not once per press.
	/// </summary>
	void Update () {
		if(isPressing) {
			isNoAction = false;
			
			switch (type) {
				case BtnVehicle.Type.GAS:
					performGas();
				break;
				
				case BtnVehicle.Type.REVERSE:
					performReverse();
				break;
				
				case BtnVehicle.Type.BREAK:
					performBreak();
				break;
				
				case BtnVehicle.Type.LEFT:
					performLeft();
				break;
				
				case BtnVehicle.Type.RIGHT:
					performRight();
				break;
				
				default:
				break;
			}
		}
		else {
			noAction();	
		}
	}
	
	void performGas() {
		Managers.Instance.carControlInput.isSteerButtonGasPressing = true;
		// Gas and reverse drive one motor channel with opposite signs, +1 and -1, and left and
		// right share the steer channel the same way.
		Managers.Instance.carControlInput.setMotorEngine(1.0f);
		
		// shake camera
		Managers.Instance.camera.gameObject.GetComponent<CamSmoothFollow>().startShake(2.8f);
	}
	
	void performReverse() {
		Managers.Instance.carControlInput.isSteerButtonReversePressing = true;
		Managers.Instance.carControlInput.setMotorEngine(-1.0f);
	}
	
	void performBreak() {
		Managers.Instance.carControlInput.isBreakButtonPressing = true;
		Managers.Instance.carControlInput.setHandBrake(1.0f);
	}
	
	void performLeft() {
		Managers.Instance.carControlInput.isSteerButtonLeftPressing = true;
		Managers.Instance.carControlInput.setSteerWheel(-1.0f);
	}
	
	void performRight() {
		Managers.Instance.carControlInput.isSteerButtonRightPressing = true;
		Managers.Instance.carControlInput.setSteerWheel(1.0f);
	}
	
	void noAction() {
		// prevent multiple calls
		if (!isNoAction) {
			// Only this button's own flag is cleared, so releasing LEFT does not cancel a GAS
			// button that is still held.
			if(type == BtnVehicle.Type.LEFT) {
				Managers.Instance.carControlInput.isSteerButtonLeftPressing = false;
			}
			if(type == BtnVehicle.Type.RIGHT) {
				Managers.Instance.carControlInput.isSteerButtonRightPressing = false;
			}
			if(type == BtnVehicle.Type.GAS) {
				Managers.Instance.carControlInput.isSteerButtonGasPressing = false;
			}
			if(type == BtnVehicle.Type.REVERSE) {
				Managers.Instance.carControlInput.isSteerButtonReversePressing = false;
			}
			if(type == BtnVehicle.Type.BREAK) {
				Managers.Instance.carControlInput.isBreakButtonPressing = false;
			}
		}
	}
	
	/// <summary>
	/// Unlike noAction, this clears all five shared flags whatever this button's type is. It also
	/// re-arms isNoAction, so release handling stays idle until the next press.
	/// </summary>
	public void reset() {
		isPressing = false;
		isNoAction = true;
		
		Managers.Instance.carControlInput.isSteerButtonLeftPressing 		= false;
		Managers.Instance.carControlInput.isSteerButtonRightPressing 	= false;
		Managers.Instance.carControlInput.isSteerButtonGasPressing 		= false;
		Managers.Instance.carControlInput.isSteerButtonReversePressing 	= false;
		Managers.Instance.carControlInput.isBreakButtonPressing 			= false;
	}
}
