/*
 * Turns a touch drag around an NGUI widget into a clamped wheel rotation and a -1 to 1 steering
 * value, then springs the wheel back to center after release. OnPress records the angle of the
 * starting touch. Each OnDrag adds the change in angle to wheelAngle and rotates the widget.
 * Update eases wheelAngle back to zero once the press ends.
 */
using UnityEngine;

public class CarSteeringWheel : MonoBehaviour {
	public Camera camera;
	UIWidget uiWidget;

	/// <summary>
	/// Kept in screen pixels so it can be compared directly with UICamera.lastTouchPosition; it
	/// goes stale if the widget or camera moves after OnEnable or Start.
	/// </summary>
	Vector3 wheelCenter;
	float wheelAngle;
	public float wheelAngleMax = 500;
	
	float wheelOldAngle;
	public float wheelAngleScaledToOne;

	bool isReset = false;
	
	public float speedRotateBack = 1000;
	bool isPressed = false;
	
	void Awake () {
		uiWidget = GetComponent<UIWidget>();
		wheelCenter = camera.WorldToScreenPoint(uiWidget.worldCenter);

	}

	void Start () {
		wheelCenter = camera.WorldToScreenPoint(uiWidget.worldCenter);
	}
	
	void OnEnable (){
		uiWidget = GetComponent<UIWidget>();
		wheelCenter = camera.WorldToScreenPoint(uiWidget.worldCenter);
		wheelCenter = camera.WorldToScreenPoint(uiWidget.worldCenter);
		log("Widget Center: " + wheelCenter);
	}

	void Update () {
		if(!isPressed && !isReset){
			resetWheel();
		}
	}
	
	void OnPress(bool isPressed){
		this.isPressed = isPressed;
		// Sets the baseline for the first drag step, so the wheel turns only by movement after the
		// touch, not by where the touch landed; clearing isReset lets spring-back run again after
		// release.
		wheelOldAngle = Vector2.Angle(Vector2.up, new Vector3(UICamera.lastTouchPosition.x - wheelCenter.x, UICamera.lastTouchPosition.y - wheelCenter.y));
		isReset = false;
	}
	
	void OnDrag(Vector2 delta){
		if(isPressed){
			doSteeringCalculations();
			doSteeringWidgetRotation();	
		}
	}

	void doSteeringCalculations(){

		float angle = Vector2.Angle(Vector2.up, new Vector3(UICamera.lastTouchPosition.x - wheelCenter.x, UICamera.lastTouchPosition.y - wheelCenter.y));
		
		//Check whether the drag is too close to the center.
		//This would create a bad calculation (e.g. when one straight down, it would normally be 386 and suddenly become 0 (due to show angle).
		if(Vector2.Distance(new Vector2(UICamera.lastTouchPosition.x, UICamera.lastTouchPosition.y), new Vector2(wheelCenter.x, wheelCenter.y)) > 10){
			// Vector2.Angle is unsigned (0 to 180 from straight up), so the side of the center
			// decides the direction: on the right a growing angle means clockwise motion, which
			// lowers the Z rotation; e.g. moving from the top to the right edge takes angle from 0
			// to 90, so wheelAngle -= 90.
			if(UICamera.lastTouchPosition.x > wheelCenter.x){
				wheelAngle -= (angle - wheelOldAngle);
			}else{
				wheelAngle += (angle - wheelOldAngle);
			}
		}
		
		if(wheelAngle > wheelAngleMax){
			wheelAngle = wheelAngleMax;
		}else if(wheelAngle < -wheelAngleMax){
			wheelAngle = -wheelAngleMax;
		}
		
		// Updated even when the touch is within 10 pixels of center, so the next drag step
		// measures from here.
		wheelOldAngle = angle;

		log("Wheel Angle: " + wheelAngle);
	}
	
	void doSteeringWidgetRotation(){
		transform.rotation = Quaternion.Euler(0, 0, wheelAngle);
		if(wheelAngle != 0){
			// Sign is flipped so clockwise turns come out positive; e.g. wheelAngle -250 with max
			// 500 gives 0.5, and the clamp keeps the result within -1 to 1.
			wheelAngleScaledToOne = -wheelAngle / wheelAngleMax;
		}else{
			wheelAngleScaledToOne = 0;
		}
		log("Wheel Angle Scale To One: " + wheelAngleScaledToOne);
	}

	void resetWheel(){
		if(!Mathf.Approximately(0, wheelAngle)){
			log("Resetting wheel angle: " + wheelAngle);
			// The rotation is applied before the step, so the widget shows the previous frame's
			// angle.
			doSteeringWidgetRotation();
			// Step in degrees for this frame; e.g. 1000 * 0.016 = 16 turns a 30 degree wheel to
			// 14, the next frame snaps it to 0 because 16 > 14, and the frame after that takes the
			// else branch and sets isReset.
			float angle = speedRotateBack * Time.deltaTime;
			
			if(Mathf.Abs(angle) > Mathf.Abs(wheelAngle)){
				wheelAngle = 0;
				return;
			}
			
			if(wheelAngle > 0){
				wheelAngle -= angle;
			}else{
				wheelAngle += angle;
			}
		}else{
			wheelAngle = 0;
			wheelAngleScaledToOne = 0;
			doSteeringWidgetRotation();
			isReset = true;
		}
	}

	/// <summary>
	/// Leaves the transform alone; with isPressed and isReset both false, the next Update runs
	/// resetWheel, which sees a zero angle and rotates the widget to zero.
	/// </summary>
	public void reset(){
		wheelAngleScaledToOne = 0;
		wheelAngle = 0;
		wheelOldAngle = 0;
		isReset = false;
		isPressed = false;
	}

	void log(string info){
	}
}
