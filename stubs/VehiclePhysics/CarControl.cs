// Stand-in for the vehicle physics package (an Asset Store package, not on any registry here): a
// plain car that speeds its Rigidbody up and down along its heading and turns it with steer.
using UnityEngine;

public class CarControl : MonoBehaviour {
	public bool readUserInput = true;
	public CarWheel WheelFL;
	public CarWheel WheelFR;

	public float acceleration = 5f;		// m/s² at full motor
	public float braking = 15f;			// m/s² at full hand brake
	public float drag = 0.05f;			// share of the speed lost a second
	public float topSpeed = 55.5f;		// m/s, near 200 km/h
	public float topSpeedReverse = 15f;
	public float turnRate = 60f;		// degrees a second at full steer
	public float maxSteerAngle = 35f;

	public float motorInput;
	public float reverseInput;
	public float handBrakeInput;
	public float steerInput;

	void FixedUpdate() {
		float dt = Time.deltaTime;
		float v = Vector3.Dot(rigidbody.velocity, transform.forward) + (motorInput - reverseInput) * acceleration * dt;
		float slowDown = (handBrakeInput * braking + Mathf.Abs(v) * drag) * dt;
		v = v > 0f ? Mathf.Max(0f, v - slowDown) : Mathf.Min(0f, v + slowDown);
		v = Mathf.Clamp(v, -topSpeedReverse, topSpeed);
		if (Mathf.Abs(v) > 0.5f) transform.Rotate(new Vector3(0f, steerInput * turnRate * dt * Mathf.Sign(v), 0f));
		rigidbody.velocity = transform.forward * v;
		WheelFL.getWheelCollider().steerAngle = steerInput * maxSteerAngle;
		WheelFR.getWheelCollider().steerAngle = steerInput * maxSteerAngle;
	}
}

public class CarWheel : MonoBehaviour {
	public WheelCollider getWheelCollider() { return GetComponent<WheelCollider>(); }
}

public static class CarMain {
	// The two flags are passed as false by the game and not used here.
	public static void SendInputCustom(CarControl car, bool flagA, bool flagB, float motor, float reverse, float handBrake, float steer) {
		car.motorInput = motor;
		car.reverseInput = reverse;
		car.handBrakeInput = handBrake;
		car.steerInput = steer;
	}
}
