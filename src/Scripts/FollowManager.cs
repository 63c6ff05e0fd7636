using UnityEngine;

/// <summary>
/// Moves the chaser along +x behind the player with growing speed and a random tilt. It raises
/// onChaseFailed once when the chaser gets more than distanceToFail ahead.
/// </summary>
public class FollowManager : MonoBehaviour
{

    //static distance
    private float followDistance = 120f;
    //magic number
    private float catchDistance = 60f;

    private float catchMoveEachTime = 5f;
    private float minMoveSideTime = 1f;
    private float maxMoveSideTime = 2f;


    //player
    public GameObject player;

    //Timers
    private float currentTimer;
    private float timer;
    private float timerSpeedUp;

    public int difficultyLevel = 1;

    //Move police car left or right, but not
    //move him up or down.
    private bool isMoveSideToSide;

    //State
    private bool isManagerActive = true;

    public float speed = 10f;
    public float speedMax = 30f;

    /// <summary>
    /// Derived in Awake and after a reset: (120 - 60) / 5 = 12 levels with the defaults.
    /// </summary>
    private int MAX_DIFFIUCULTY_LEVEL;

    //Speed Max flag
    private bool isSpeedMax = false;

    //Original values for reset
    private float speedOriginal;
    private float speedMaxOriginal;

    //Max coming distance to player for failing
    public float distanceToFail = 200f;

    //chase is failed when police car reach us
    public bool isChaseFailed = false;


    //distance between player. if distance is great then zero it means police car is behind us.
    public float distanceToPlayer;

    //Observer pattern to inform game is over
    public delegate void ChaseFailedEventHandler(float distanceFailed);
    public static event ChaseFailedEventHandler onChaseFailed;

    //original starting values
    private Vector3 startPosition;
    private Vector3 startRotation;

    /// <summary>
    /// Start position, rotation and speeds are recorded here so stopAndResetManager can restore
    /// them.
    /// </summary>
    void Awake()
    {
        //The most difficult level depends on follow, catch distance and speed
        MAX_DIFFIUCULTY_LEVEL = (int)((followDistance - catchDistance) / catchMoveEachTime);

        //original starting values
        startPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        startRotation = new Vector3(transform.rotation.eulerAngles.x,
                                    transform.rotation.eulerAngles.y,
                                    transform.rotation.eulerAngles.z);

        speedOriginal = speed;
        speedMaxOriginal = speedMax;
    }

    void Update()
    {
        if (isManagerActive)
        {
            updateTimers();
            updateDistance();

            updateFollow();


        }
    }

    //Updates the timers
    void updateTimers()
    {
        timer += Time.deltaTime;
        timerSpeedUp += Time.deltaTime;

        if (timer >= currentTimer)
        {
            timer = 0;
            currentTimer = Random.Range(minMoveSideTime, maxMoveSideTime);
            moveSide();
        }

        // Speed rises by 1 every 0.2 seconds until it reaches speedMax. From 10 to 30 that takes
        // 20 steps, about 4 seconds.
        if (timerSpeedUp > 0.2f && isSpeedMax == false)
        {
            timerSpeedUp = 0;
            speed = speed + 1;
            if (speed >= speedMax) //set flag
            {
                isSpeedMax = true;
            }
        }

    }

    // translates to(forward) with a speed
    public void updateFollow()
    {
        transform.Translate(Vector3.right * Time.deltaTime * speed);

        //stays no further behind the player than the follow distance
        if (player.transform.position.x - transform.position.x > followDistance)
        {
            transform.position = new Vector3(player.transform.position.x - followDistance, transform.position.y, transform.position.z);
        }


    }

    //updates distance
    public void updateDistance()
    {
        // Positive means the chaser is ahead of the player.
        distanceToPlayer = transform.position.x - player.transform.position.x;

        //initiate an event for chase is failed
        if (distanceToPlayer > distanceToFail && isChaseFailed == false)
        {
            // The flag makes the event fire only once until stopAndResetManager clears it.
            isChaseFailed = true;
            broadcast();
        }
    }

    public void moveSide()
    {
        isMoveSideToSide = true;
        // A new tilt target of -5..5 degrees on x is picked every 1 to 2 seconds. This usually
        // happens before the previous 5-second rotation ends.
        float randomRotateValue = Random.Range(-5f, 5f);
        iTween.RotateTo(gameObject, new Vector3(randomRotateValue, 0, 0), 5);
    }

    private void broadcast()
    {

        if (onChaseFailed != null)
        {
            // Static event: subscribers stay registered across instances until they remove
            // themselves.
            onChaseFailed(distanceToPlayer);
        }
        else
        {
            log("No subscribers");
        }
    }


    //Increases follow difficulty
    public void increaseDifficulty()
    {
        // Each step moves the chaser 5 units closer, with a floor of 30. With the defaults, 11
        // steps from 120 end at 65, so the floor is not reached.
        if (difficultyLevel < MAX_DIFFIUCULTY_LEVEL)
        {
            followDistance = followDistance - catchMoveEachTime;
            if (followDistance < 30)
            {
                followDistance = 30;
            }

            difficultyLevel = difficultyLevel + 1;

            log("Diffuculty increased to " + difficultyLevel);
        }

    }

    //start manager
    public void startManager()
    {
        isManagerActive = true;
    }

    //stop manager but not reset
    public void stopManager()
    {
        isManagerActive = false;
    }

    //stop manager and reset it. It puts in the initial state
    public void stopAndResetManager()
    {
        isManagerActive = false;

        //reset timer
        difficultyLevel = 1;
        timer = 0f;
        // These must match the field initializers, or a reset run plays differently from the
        // first. The level cap below is recomputed from them.
        followDistance = 120f;
        catchDistance = 60f;
        catchMoveEachTime = 5f;

        //set initial position
        transform.position = new Vector3(startPosition.x, startPosition.y, startPosition.z);

        //set initial rotation
        transform.rotation = Quaternion.Euler(startRotation.x, startRotation.y, startRotation.z);

        isSpeedMax = false;
        speed = speedOriginal;

        MAX_DIFFIUCULTY_LEVEL = (int)((followDistance - catchDistance) / catchMoveEachTime);

        isChaseFailed = false;
        distanceToPlayer = 0f;
    }

    private void log(string info)
    {
    }



}
