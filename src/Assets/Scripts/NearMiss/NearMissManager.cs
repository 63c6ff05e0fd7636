/*
 * Detects near misses through a trigger collider. Each entering object is checked against an
 * ignore list, then against the tag, the layer mask or either one, depending on detectionType.
 * nearMiss counts a hit only on a Crashable object that has not crashed, drops Time.timeScale to
 * 0.1 and raises the static onNearMiss event. Update then ramps the time scale back to 1 and
 * re-arms detection after a 3-second cooldown. stopAndResetManager also restores normal time and
 * clears the counter.
 */
using UnityEngine;

public class NearMissManager : MonoBehaviour
{
    /// <summary>
    /// Subscribers get the GameObject this manager sits on first and the nearly hit object second.
    /// </summary>
    public delegate void NearMissEventHandler(GameObject thisObject, GameObject nearMissedObject);
    public static event NearMissEventHandler onNearMiss;

    // detection type of the collider object: tag, layer or any of both.
    public enum NearMissDetection{ TAG, LAYER, ANY, NONE};

    // detection type
    public NearMissManager.NearMissDetection detectionType = NearMissDetection.ANY;

    // the tag of the collider object
    public string tagObject = "NearMissObject";

    // the layer of the collider object
    public LayerMask detectionLayer;

    // the player object in the scene
    public GameObject player;

    // ignored colliders
    public GameObject[] ignoredObjects;

    // timer for availibility
    private bool isNearMissAvailable = true;

    // near miss score
    public int nearMissCounter;

    // slow motion bolean
    private bool startSlowMotion = false;

    private const float slowMotionTickTime = 0.001f;

    private float timer = 0f;

    /// <summary>
    /// Per-step increase of Time.timeScale during the ramp; nearMiss sets it to 0.0025 and it grows
    /// 5% after each step.
    /// </summary>
    private float timeScaleNumber = 0f;

    private float timerAvaliability = 0f;
    /// <summary>
    /// Cooldown length in seconds; Time.deltaTime is scaled, so slow motion stretches this cooldown
    /// in real time.
    /// </summary>
    private float timerAvaliabilityRange = 3f;

    // defines whether it is stopped
    private bool isManagerActive = true;

	// evenets and parameters
    private void OnTriggerEnter(Collider collision)
    {
        if(isObjectIgnored(collision.gameObject))
        {
            log("This object ignored - " + collision.gameObject.name);
            return;
        }
        switch (detectionType)
        {
            case NearMissDetection.TAG:
                    if (collision.gameObject.tag == tagObject)
                    {
                        log("Near miss  to an object - " + collision.gameObject.name + " (By TAG)");
                        nearMiss(collision.gameObject);
                    }
                break;
            case NearMissDetection.LAYER:
                    // Shifting 1 by the object's layer gives that layer's bit, which is tested
                    // against the mask: an object on layer 8 gives 256 and passes only if the mask
                    // includes layer 8.
                    if (((1 << collision.gameObject.layer) & detectionLayer.value) != 0)
                    {
                        log("Near miss  to an object - " + collision.gameObject.name + " (By LAYER)");
                        nearMiss(collision.gameObject);
                    }
                break;
            case NearMissDetection.ANY:
                    if (collision.gameObject.tag == tagObject || ((1 << collision.gameObject.layer) & detectionLayer) != 0)
                    {
                        log("Near miss to an object - " + collision.gameObject.name + " (By TAG or LAYER)");
                        nearMiss(collision.gameObject);
                    }
                break;
            default:
                break;
        }
    }

    // update
    private void Update()
    {
        if (isManagerActive)
        {
            // calculates near miss availability
            timerAvaliability += Time.deltaTime;
            // This timer grows on every active frame, hit or not, and re-arms availability each
            // time it passes 3. nearMiss zeroes it, so the next near miss needs more than 3 scaled
            // seconds.
            if (timerAvaliability > timerAvaliabilityRange)
            {
                isNearMissAvailable = true;
                timerAvaliability = 0f;
            }

            // slow motion mechanism
            if (startSlowMotion)
            {
                timer += Time.deltaTime;
                if (timer > slowMotionTickTime)
                {
                    // Starting from 0.1 with steps of 0.0025 growing by 5%, the scale after n
                    // steps is 0.1 plus 0.05 times (1.05^n minus 1). After 59 steps it is about
                    // 0.94, and the 60th step brings it to about 0.98, which trips the snap below.
                    Time.timeScale += timeScaleNumber;
                    timeScaleNumber *= 1.05f;
                    timer = 0f;
                }
                if (Time.timeScale > 0.95f)
                {
                    Time.timeScale = 1f;
                    timer = 0f;
                    startSlowMotion = false;
                }
            }
        }
    }

    // near miss call back method
    public void nearMiss(GameObject nearMissedObject)
    {
        // While the cooldown runs, further triggers are ignored entirely and the counter does not
        // change.
        if (isNearMissAvailable)
        {
            Crashable crashableObject = nearMissedObject.GetComponent<Crashable>();
            // Objects without a Crashable component, or already crashed, are never counted, even
            // if they passed the tag or layer test.
            if (crashableObject != null)
            {
                if (!crashableObject.isCrashed)
                {
                    timeScaleNumber = 0.0025f;
                    nearMissCounter++;

                    startSlowMotion = true;
                    Time.timeScale = 0.1f;
                    isNearMissAvailable = false;
                    timerAvaliability = 0f;

                    broadcast(nearMissedObject);
                } 
            }
        }
    }

    // sends near miss event to subscribers
    private void broadcast(GameObject nearMissedObject)
    {
        if (onNearMiss != null)
        {
            onNearMiss(this.gameObject, nearMissedObject);
        }
        else
        {
            log("No subscribers");
        }
    }

    // returns true if the object is ignored for near miss calculation
    private bool isObjectIgnored(GameObject go)
    {
        bool isObjectIgnored = false;
        foreach (GameObject g in ignoredObjects)
        {
            if (g == go)
            {
                isObjectIgnored = true;
                break;
            }
            else
            {
                isObjectIgnored = false;
            }
        }
        return isObjectIgnored;
    }

    // starts nearmiss  manager
    public void startManager()
    {
        isManagerActive = true;
    }

    // stops nearmiss  manager   
    public void stopManager()
    {
        // Update stops running its logic, so a slow-motion ramp in progress freezes and
        // Time.timeScale keeps its current value until startManager or stopAndResetManager.
        isManagerActive = false;
    }

    // stops and resets nearmiss  manager
    public void stopAndResetManager()
    {
        isManagerActive = false;
        nearMissCounter = 0;

        // slow motion mechanism
        if (startSlowMotion)
        {
            // Time.timeScale is forced back to 1 only if a ramp was running; any other scale is
            // left untouched.
            Time.timeScale = 1f;
        }
        startSlowMotion = false;

        timer = 0f;
        isNearMissAvailable = true;
        timerAvaliability = 0f;
    }

	// nearmiss manager logs
	private void log(string info)
	{
        Debug.Log("NearMissManager " + info);
	}
}
