/*
 * Streams road pieces along the x axis, using the RoadPool pool of PathologicalGames PoolManager.
 * Each active frame it drags a back-end barrier behind the player and spawns a random piece when
 * the newest piece's end comes within distanceCreate. It despawns the oldest piece once the player
 * is more than distanceDestroy past its end. activeRoads holds the spawned pieces oldest first, so
 * only index 0 is checked for removal. initilizaFirstRoad must set currentRoad before any piece is
 * created.
 */
using UnityEngine;
using System.Collections;

public class RoadManager : MonoBehaviour
{
    public GameObject roadStartPrefab;
    public GameObject roadBackEnd;
    public GameObject[] roadPrefabs;
    private GameObject currentRoad;
    /// <summary>
    /// Counts pieces spawned since the last reset, not the pieces still active.
    /// </summary>
    public int roadCounter = 0;
    public GameObject player;

    public float distanceCreate;
    public float distanceDestroy;
    public float distanceBackEnd;

    public ArrayList activeRoads;

    // defines whether it is stopped
    private bool isManagerActive = true;

    // initislizes array
    void Awake()
    {
        // Only the list is created here; currentRoad stays null, so updateRoads spawns nothing
        // until initilizaFirstRoad runs.
        activeRoads = new ArrayList();
    }

    // used for test purposes
    private void Start()
    {
    }

    // used when a new level starts
    public void initilizaFirstRoad()
    {
        Transform spawned = PathologicalGames.PoolManager.Pools["RoadPool"].Spawn(roadStartPrefab.transform);
        spawned.transform.position = new Vector3(0f, 0f, 0f);

        currentRoad = spawned.gameObject;

        roadBackEnd.transform.position = new Vector3(-25f, 0f, 0f);

        activeRoads.Add(currentRoad);
        roadCounter++;
        log("New road added " + roadCounter);
    }

    // updates roads
    private void Update()
    {
        if (isManagerActive)
        {
            updateRoads();
        }
    }

    // updates roads
    public void updateRoads()
    {
        if (roadBackEnd != null)
        {
            // The barrier only moves forward. With distanceBackEnd 30, the player at x 100 and the
            // barrier at 50, the gap of 50 exceeds 30 and the barrier jumps to 70. It never moves
            // back if the player reverses.
            if (player.transform.position.x - roadBackEnd.transform.position.x > distanceBackEnd)
            {
                roadBackEnd.transform.position = new Vector3(player.transform.position.x - distanceBackEnd, 0f, 0f);
            }

        }


        // creates if necessary
        if (currentRoad != null)
        {
            Road road = currentRoad.GetComponent("Road") as Road;

            if (road.endPoint.position.x - player.transform.position.x < distanceCreate)
            {
                int index = Random.Range(0, roadPrefabs.Length);
                GameObject newRoad = roadPrefabs[index];

                Transform spawned = PathologicalGames.PoolManager.Pools["RoadPool"].Spawn(newRoad.transform);
                // A new piece is placed at the current piece's creation point x, with y and z set
                // to 0.
                spawned.transform.position = new Vector3(road.creationPoint.transform.position.x, 0f, 0f);
                
                // Decoration counts shrink as traffic grows, and at 7 or more vehicles no
                // randomize calls are made. These calls act on the piece that was current before
                // the spawn. Integer Random.Range excludes its upper bound, so Range(2, 6) gives 2
                // to 5.
                if(Managers.Instance.trafficManager.vehicleCount < 4)
                {
                    road.randomizeSign(Random.Range(2, 6));
                    road.randomizeStructure(Random.Range(2, 4));
                    road.randomizeExtra(Random.Range(2, 4));
                }
                else if(Managers.Instance.trafficManager.vehicleCount < 5)
                {
                    road.randomizeSign(Random.Range(1, 3));
                    road.randomizeStructure(Random.Range(1, 3));
                    road.randomizeExtra(Random.Range(1, 3));
                }
                else if (Managers.Instance.trafficManager.vehicleCount < 6)
                {
                    road.randomizeSign(Random.Range(1, 3));
                    road.randomizeStructure(Random.Range(1, 1));
                }
                else if (Managers.Instance.trafficManager.vehicleCount < 7)
                {
                    road.randomizeSign(Random.Range(1, 2));
                    road.randomizeStructure(Random.Range(1, 1));
                }

                currentRoad = spawned.gameObject;

                activeRoads.Add(currentRoad);
                roadCounter++;
                log("New road added " + roadCounter);
            }
        }

        // destroys if necessary
        if (activeRoads.Count > 0)
        {
            Road oldRoad = ((GameObject)activeRoads[0]).GetComponent("Road") as Road;
            oldRoad.setActiveRandomAll(false);

            // At most one piece is despawned per frame.
            if (player.transform.position.x - oldRoad.endPoint.transform.position.x > distanceDestroy)
            {
                PathologicalGames.PoolManager.Pools["RoadPool"].Despawn(((GameObject)activeRoads[0]).transform);

                activeRoads.Remove(activeRoads[0]);
            }
        }
    }

    // starts road manager
    public void startManager()
    {
        isManagerActive = true;
    }

    // stops road manager   
    public void stopManager()
    {
        isManagerActive = false;
    }

    // stops and resets road manager
    public void stopAndResetManager()
    {
        isManagerActive = false;
        currentRoad = null;

        roadBackEnd.transform.position = new Vector3(0f, 0f, 0f);

        roadCounter = 0;

        PathologicalGames.PoolManager.Pools["RoadPool"].DespawnAll();

        // The list is cleared before initilizaFirstRoad runs; that call adds the new start piece,
        // moves the barrier to x -25 and leaves roadCounter at 1.
        activeRoads.Clear();
        initilizaFirstRoad();
    }

    // logs
    private void log(string info)
    {
        Debug.Log("RoadManager " + info);
    }
}
