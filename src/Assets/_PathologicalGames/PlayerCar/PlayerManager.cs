/*
 * Sits on a player car and turns its component readings into game stats. Each active frame it
 * advances timers, copies speed from CarTelemetry, adds up distance, formats the gear from
 * CarSound and times drifts reported by CarVisuals. Drifts of at least 1.5 seconds raise
 * onDriftCompleted. Start records the spawn pose, which stopAndResetManager restores along with
 * zeroed physics and stats. Awake builds the color palette that PlayerCarSettings indexes into.
 */
using UnityEngine;
using System.Collections;

public class PlayerManager : MonoBehaviour
{
    private float startAngle;
    private float currentTimer;
    private float timer;
    private float timerSecondForDistance;
    private float timerForDrift;

    public CarControl carControl;
    public CarSettings carSettings;
    public CarDamage carDamage;
    public CarTelemetry carTelemetry;
    public CarSteeringWheel carSteeringWheel;
    public CarSound carSound;
    public CarVisuals carVisuals;
    public GameObject carMesh;
    public GameObject carMaterial;
    public Skidmarks skidmarks;
    public GameObject smoke;

    private Vector3 startPosition;
    private Vector3 startRotation;

    public float maxRotateAngle = 60f;
    public float speed;
    public float distance;
    public float bestSpeed;
    public float driftTime;
    public float bestDriftTime;
    public string gear;

    /// <summary>
    /// Boxed Color values in a fixed order; PlayerCarSettings saves a position in this list, so
    /// reordering changes saved choices.
    /// </summary>
    public ArrayList colors;

    // defines whether it is stopped
    private bool isManagerActive = true;


    // delegates
    public delegate void PlayerManagerEventHandler(float seconds);
    public static event PlayerManagerEventHandler onDriftCompleted;


    // called before Start()
    void Awake()
    {
        setCarColors();

        // On Android and iOS players, CarControl's own input reading is turned off.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            carControl.readUserInput = false;
        }
    }

    // set defaults
    private void Start()
    {
        startAngle = transform.rotation.eulerAngles.y;
        // Captured once at Start as the pose a reset returns to.
        startPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        startRotation = new Vector3(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
    }

    // update info
    private void Update()
    {
        if (isManagerActive)
        {
            updateRotateAngle();
            updateTimers();
            updateTelemetry();
        }
    }

    // updates car telemetry
    public void updateTelemetry()
    {
        speed = carTelemetry.speed;
        if (speed > bestSpeed)
        {
            bestSpeed = speed;
        }

        // Distance is added about once per second of scaled time, as speed per hour divided by
        // 3600 times the elapsed seconds; 90 over 1.02 s adds 0.0255 in the speed's distance unit.
        // While speed is 0 the timer keeps growing, and the next moving update multiplies the
        // whole interval by the current speed.
        if (timerSecondForDistance > 1f && speed > 0f)
        {
            distance += (carTelemetry.speed / 3600f) * timerSecondForDistance;
            timerSecondForDistance = 0f;
        }

        // Positive gears show their number, 0 shows N and any negative value shows R.
        if (carSound.currentGear > 0)
        {
            gear = "" + carSound.currentGear;
        }
        else if (carSound.currentGear == 0)
        {
            gear = "N";
        }
        else
        {
            gear = "R";
        }

        if (carVisuals.isDrifting)
        {

            // driftTime follows the running drift and keeps its last value after the drift ends,
            // until the next drift starts.
            timerForDrift += Time.deltaTime;
            driftTime = timerForDrift;
            if (bestDriftTime < timerForDrift)
            {
                bestDriftTime = timerForDrift;
            }

        }
        else
        {
            // The first frame without drifting decides the outcome. Drifts shorter than 1.5 s end
            // silently; longer ones report driftTime, which still holds the value from the last
            // drifting frame.
            if (timerForDrift >= 1.5f)
            {
                if (onDriftCompleted != null)
                {
                    onDriftCompleted(driftTime);
                }
                else
                {
                    log("No drift subscribers");
                }
            }
            // Reset on every non-drifting frame, so the event fires once per drift.
            timerForDrift = 0f;
        }
    }

    public void updateRotateAngle()
    {

    }

    // update the timers
    private void updateTimers()
    {
        timer += Time.deltaTime;
        timerSecondForDistance += Time.deltaTime;
    }

    // starts player manager manager
    public void startManager()
    {
        isManagerActive = true;
    }

    // stops player manager manager   
    public void stopManager()
    {
        isManagerActive = false;
    }

    // stops and resets player manager manager
    public void stopAndResetManager()
    {
        isManagerActive = false;
        timer = 0f;
        timerSecondForDistance = 0f;
        timerForDrift = 0f;
        // Velocities are cleared along with the pose so the car does not keep moving from its
        // spawn point.
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;
        transform.position = new Vector3(startPosition.x, startPosition.y, startPosition.z);
        transform.rotation = Quaternion.Euler(startRotation.x, startRotation.y, startRotation.z);



        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;
        transform.position = new Vector3(startPosition.x, startPosition.y, startPosition.z);
        transform.rotation = Quaternion.Euler(startRotation.x, startRotation.y, startRotation.z);

        // The front wheel colliders are straightened so the car does not restart with the steering
        // angle it had at reset.
        carControl.WheelFL.getWheelCollider().steerAngle = 0f;
        carControl.WheelFR.getWheelCollider().steerAngle = 0f;

        speed = 0f;
        distance = 0f;
        // Best speed and best drift time are cleared too, so these records only cover the time
        // since the last reset.
        bestSpeed = 0f;
        gear = "N";
        driftTime = 0f;
        bestDriftTime = 0f;
    }

    // adds color options
    public void setCarColors()
    {

        // Each call replaces the old list with a new one. Every entry has full alpha, and the 35
        // entries give indices 0 to 34.
        colors = new ArrayList();
        colors.Add(new Color(1f, 1f, 1f, 1f));
        colors.Add(new Color(0.2f, 1f, 1f, 1f));
        colors.Add(new Color(0.4f, 1f, 1f, 1f));
        colors.Add(new Color(0.4f, 0.6f, 0.8f, 1f));
        colors.Add(new Color(0.7f, 0.2f, 0.1f, 1f));
        colors.Add(new Color(0.1f, 0.8f, 0.9f, 1f));
        colors.Add(new Color(0.5f, 0.9f, 0.1f, 1f));
        colors.Add(new Color(0.75f, 0.75f, 0.75f, 1f));
        colors.Add(new Color(0.3f, 0.3f, 0.3f, 1f));
        colors.Add(new Color(0.88f, 0.22f, 0.56f, 1f));
        colors.Add(new Color(0.77f, 0.222f, 0.945f, 1f));
        colors.Add(new Color(0.41f, 0.555f, 0.64f, 1f));
        colors.Add(new Color(0.6f, 0.36f, 0.06f, 1f));
        colors.Add(new Color(0.3f, 0.66f, 0.95f, 1f));
        colors.Add(new Color(0.5f, 1f, 1f, 1f));
        colors.Add(new Color(1f, 0.5f, 1f, 1f));
        colors.Add(new Color(0.5f, 0.5f, 0.5f, 1f));
        colors.Add(new Color(0.1f, 0.1f, 0.1f, 1f));
        colors.Add(new Color(0.7f, 0.2f, 0.9f, 1f));

        colors.Add(new Color(0f, 0f, 0.1f, 1f));
        colors.Add(new Color(0f, 0f, 0.9f, 1f));

        colors.Add(new Color(0.1f, 0f, 0f, 1f));
        colors.Add(new Color(0.8f, 0f, 0f, 1f));

        colors.Add(new Color(0f, 0f, 0f, 1f));
        colors.Add(new Color(0f, 0.75f, 0f, 1f));

        colors.Add(new Color(0f, 0.11f, 0f, 1f));
        colors.Add(new Color(0f, 0.4f, 0f, 1f));

        colors.Add(new Color(0.88f, 0.98f, 0.34f, 1f));
        colors.Add(new Color(1f, 1f, 0f, 1f));

        colors.Add(new Color(0f, 0.9f, 0.9f, 1f));
        colors.Add(new Color(0.1f, 0f, 0.5f, 1f));

        colors.Add(new Color(0.8f, 0.8f, 0f, 1f));
        colors.Add(new Color(0f, 0.55f, 0.99f, 1f));

        colors.Add(new Color(0.97f, 0f, 0.45f, 1f));
        colors.Add(new Color(0.33f, 0.11f, 0f, 1f));
    }

    // logs
    private void log(string info)
    {
        Debug.Log("PlayerManager " + info);
    }
}
