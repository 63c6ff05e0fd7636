// Stand-in for the vehicle physics package's telemetry, sound, visuals, settings, damage and skid
// marks (an Asset Store package, not on any registry here): read off the car's Rigidbody and input.
using UnityEngine;

public class CarTelemetry : MonoBehaviour {
	// km/h
	public float speed { get { return rigidbody.velocity.magnitude * 3.6f; } }
}

public class CarSound : MonoBehaviour {
	// -1 backwards, 0 standing, then one gear for each 40 km/h, up to 6.
	public int currentGear {
		get {
			float v = Vector3.Dot(rigidbody.velocity, transform.forward);
			if (v < -0.5f) return -1;
			if (v < 0.5f) return 0;
			return (int)Mathf.Min(6f, 1f + (int)(v * 3.6f / 40f));
		}
	}
}

public class CarVisuals : MonoBehaviour {
	// The hand brake at speed, or full steer at high speed.
	public bool isDrifting {
		get {
			CarControl car = GetComponent<CarControl>();
			float speed = rigidbody.velocity.magnitude * 3.6f;
			return (car.handBrakeInput > 0f && speed > 30f) || (Mathf.Abs(car.steerInput) >= 1f && speed > 100f);
		}
	}
}

public class CarSettings : MonoBehaviour {
}

public class CarDamage : MonoBehaviour {
}

public class Skidmarks : MonoBehaviour {
}
