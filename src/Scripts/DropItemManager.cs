using UnityEngine;
using System.Collections;

/// <summary>
/// Spawns pooled items at active pivots ahead of the player, throws them, and despawns them once
/// the player is far enough past.
/// </summary>
public class DropItemManager : MonoBehaviour
{

    /// <summary>
    /// difficultyLevel never exceeds this. At this level the last pivot is switched on for every
    /// drop.
    /// </summary>
    const int MAX_DIFFIUCULTY_LEVEL = 8;

    //player
    public GameObject player;

    //pivot points to throw with the car
    public GameObject[] pivots;

    public int minTime = 1;
    public int maxTime = 5;

    public int minPower = 2000;
    public int maxPower = 10000;

    //Drop List
    //car from traffic or player
    //must have rigidbody
    public GameObject[] dropItemList;

    //Objects with rigidbody falls
    private ArrayList activeDroppedItems;

    //Timers
    private float currentTimer;
    private float timer;

    //distance to destroy droped items.
    public float distanceDestroy = 10f;

    //distance between follow manger
    public float distanceFollow = 50f;

    //State
    private bool isManagerActive = true;

    public int difficultyLevel = 1;

    //Original values for reset
    private int minTimeOriginal;
    private int maxTimeOriginal;

    void Awake()
    {
        activeDroppedItems = new ArrayList();

        //First random time
        currentTimer = Random.Range(minTime, maxTime);

        //assign original values
        minTimeOriginal = minTime;
        // Originals are captured before any increaseDifficulty call, so stopAndResetManager can
        // restore the inspector values.
        maxTimeOriginal = maxTime;
    }

    void Update()
    {
        if (isManagerActive)
        {
            updateFollow();
            updateDropItems();
            updateTimers();
        }
    }

    //Updates follow
    //Static distance
    void updateFollow()
    {
        // Only x follows the player, staying distanceFollow ahead; y and z stay where they were
        // placed.
        transform.position = new Vector3(player.transform.position.x + distanceFollow,
                                          transform.position.y,
                                          transform.position.z);
    }

    //Updates the timer
    void updateTimers()
    {
        timer += Time.deltaTime;
        if (timer >= currentTimer)
        {

            // With ints, Random.Range excludes the maximum: minTime 1 and maxTime 5 give a delay
            // of 1 to 4 seconds. Once maxTime is down to 1, both bounds are 1 and the delay is
            // always 1.
            currentTimer = Random.Range(minTime, maxTime);
            timer = 0;

            // The timer restarts even when this check fails, so that drop is skipped rather than
            // delayed. Drops need a non-empty list and a player speed above 99.
            if (dropItemList.Length > 0 && Managers.Instance.playerManager.speed > 99f)
            {
                //activate most right pivot
                if (difficultyLevel == MAX_DIFFIUCULTY_LEVEL)
                {
                    // pivots must not be empty. The pivot stays active until stopAndResetManager
                    // turns it off.
                    pivots[pivots.Length - 1].SetActive(true);
                }

                for (int i = 0; i < pivots.Length; i++)
                {
                    if (pivots[i].activeSelf)
                    {
                        createDropItem(pivots[i]);
                    }

                }
            }

        }

    }


    //Updates drop items
    public void updateDropItems()
    {
        // Items are appended in spawn order, so index 0 is the oldest. At most one item is
        // despawned per frame.
        if (activeDroppedItems.Count > 0)
        {
            GameObject droppedItem = (GameObject)activeDroppedItems[0];
            if ((player.transform.position.x - droppedItem.transform.position.x) > distanceDestroy)
            {
                PathologicalGames.PoolManager.Pools["DropItemPool"].Despawn(droppedItem.transform);
                activeDroppedItems.Remove(droppedItem);
            }
        }
    }

    //Creates game object by stage and pivot placement
    public GameObject createDropItem(GameObject pivot)
    {

        // Stage is 1-based: stage 3 uses dropItemList[2]. Below stage 11 the list needs at least
        // stage entries. From stage 11 on, a random item is used.
        int stage = Managers.Instance.stageManager.stage - 1;

        if (stage >= 10)
        {
            stage = Random.Range(0, dropItemList.Length);
        }
        Transform dropItem = PathologicalGames.PoolManager.Pools["DropItemPool"].Spawn(dropItemList[stage].transform);
        dropItem.transform.position = new Vector3(pivot.gameObject.transform.position.x,
                                              pivot.gameObject.transform.position.y,
                                              pivot.gameObject.transform.position.z);
        dropItem.gameObject.transform.rotation = Quaternion.Euler(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360));

        //if there is force then add force and set velocity
        if (dropItem.gameObject.rigidbody != null)
        {

            // Pooled objects keep their last velocities, so these are zeroed before the new force
            // is applied.
            dropItem.gameObject.rigidbody.velocity = Vector3.zero;
            dropItem.gameObject.rigidbody.angularVelocity = Vector3.zero;

            // The pivot's yaw is randomized to -30..29 degrees before its right vector is read, so
            // each throw goes in a different direction.
            pivot.transform.rotation = Quaternion.Euler(pivot.transform.rotation.eulerAngles.x,
                                                        Random.Range(-30, 30),
                                                        pivot.transform.rotation.eulerAngles.z);

            // Force is scaled by mass so the change in speed does not depend on how heavy the item
            // is.
            dropItem.rigidbody.AddForce(-pivot.gameObject.transform.right * (Random.Range(minPower, maxPower) * dropItem.gameObject.rigidbody.mass));

            dropItem.rigidbody.AddTorque(((new Vector3(40, 40, 40)) * (Random.Range(minPower, maxPower) * dropItem.gameObject.rigidbody.mass)));
        }

        //set crised property to false so it can be added once again.
        Crashable crashable = dropItem.GetComponent<Crashable>();

        if (crashable != null)
        {
            // Pooled items may have crashed in an earlier run; clearing the flag lets them count
            // again.
            crashable.isCrashed = false;
        }

        //add to active dropped items
        activeDroppedItems.Add(dropItem.gameObject);

        log("Created drop item: " + dropItem.name);

        return dropItem.gameObject;
    }


    //Increases drop item difficulty
    public void increaseDifficulty()
    {
        // Each step shortens the longest delay by one second, never below 1; minTime is unchanged.
        // With maxTime 5, it reaches 1 after four steps.
        if (difficultyLevel < MAX_DIFFIUCULTY_LEVEL)
        {
            maxTime = maxTime - 1;
            if (maxTime < 1) maxTime = 1;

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
        // Despawns everything in the pool, not only the tracked items, and then empties the list
        // to match.
        isManagerActive = false;

        timer = 0f;

        //reset
        minTime = minTimeOriginal;
        maxTime = maxTimeOriginal;

        difficultyLevel = 1;

        //deactivate most right pivot
        pivots[pivots.Length - 1].SetActive(false);

        //despawn all from obj pool
        PathologicalGames.PoolManager.Pools["DropItemPool"].DespawnAll();
        activeDroppedItems.Clear();

    }

    void log(string info)
    {
    }



}
