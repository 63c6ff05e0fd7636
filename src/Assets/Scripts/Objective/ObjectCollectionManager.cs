using UnityEngine;
using System.Collections;

/// <summary>
/// Moves a single collectable object between spawn points and points the gps target at it after
/// each move.
/// </summary>
public class ObjectCollectionManager : MonoBehaviour
{
    // spawn points list parent object
    public GameObject spawnPointsListParentObject;

    // spawn points
    public ArrayList spawnPoints;

    // start spawn point
    public Transform startSpawnPoint;

    // last spawn point
    public Transform lastSpawnPoint;

    // object to collect
    public GameObject objectToCollect;

    // spawn point count
    public int spawnPointCount;

    // defines whether it is stopped
    private bool isManagerActive = true;

    // called before Start()
    void Awake()
    {
        setSpawnPoints();

        objectToCollect.SetActive(false);
    }

    // event subscriber
    private void OnEnable()
    {
        // Removal with a new delegate instance works because delegates compare equal by target and
        // method.
        CollisionDetector.onObjectCollided += new CollisionDetector.CollisionDetectorEventHandler(collectObject);
    }

    // event unsubscriber
    private void OnDisable()
    {
        CollisionDetector.onObjectCollided -= new CollisionDetector.CollisionDetectorEventHandler(collectObject);
    }

    // sets the spawn points
    private void setSpawnPoints()
    {
        spawnPoints = new ArrayList();
        // Only the direct children of the parent object become spawn points, in hierarchy order.
        foreach (Transform spawnPoint in spawnPointsListParentObject.transform)
        {
            spawnPoints.Add(spawnPoint.transform);
        }
        spawnPointCount = spawnPoints.Count;
    }


    // event handler for object collection
    public void collectObject(GameObject thisObject, GameObject touchedObject, int touchCount)
    {
        if (isManagerActive)
        {
            objectToCollect.SetActive(false);
            spawnObject(false);
        }
    }

    // spawns a random object if it is not equal to previous one
    public void spawnObject(bool isStartSpawnPoint)
    {
        // The integer Random.Range excludes its max, so this picks 0 to Count-1.
        int index = Random.Range(0, spawnPoints.Count);
        Transform spawnPoint = (Transform)spawnPoints[index];

        // The start point overrides the random pick. Clearing lastSpawnPoint makes sure it is
        // always used.
        if (isStartSpawnPoint)
        {
            lastSpawnPoint = null;
            spawnPoint = startSpawnPoint;
        }

        // The previous point is never reused. On a repeat, the method picks again until a
        // different point comes up.
        if (lastSpawnPoint != spawnPoint)
        {
            lastSpawnPoint = spawnPoint;
            objectToCollect.SetActive(true);
            objectToCollect.transform.position = new Vector3(spawnPoint.position.x, spawnPoint.position.y, spawnPoint.position.z);

            Managers.Instance.gpsManager.setGpsTarget(objectToCollect);
        }
        else
        {
            spawnObject(false);
        }
    }

    // starts  object collection manager
    public void startManager()
    {
        isManagerActive = true;
    }

    // stops  object collection manager   
    public void stopManager()
    {
        isManagerActive = false;
    }

    // stops and resets  object collection manager
    public void stopAndResetManager()
    {
        isManagerActive = false;
    }

    // logs
    private void log(string info)
    {
        Debug.Log("BusStopManager " + info);
    }
}
