using UnityEngine;

/// <summary>
/// Singleton holding scene references. Every field must be assigned in the scene, since the reset
/// and start methods use them without null checks. An instance created by the Instance getter has
/// none of them set.
/// </summary>
public class Managers : MonoBehaviour
{


    //Singleton
    private static Managers mInstance = null;

    public static bool isActive
    {
        get
        {
            return mInstance != null;
        }

    }

    public static Managers Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(Managers)) as Managers;

                if (mInstance == null)
                {
                    GameObject go = new GameObject("Managers");
                    DontDestroyOnLoad(go);
                    mInstance = go.AddComponent<Managers>();
                }
            }

            return mInstance;
        }
    }

    /// <summary>
    /// The first instance to wake becomes the singleton and survives scene loads. Later copies
    /// destroy their whole GameObject.
    /// </summary>
    void Awake()
    {
        if (mInstance == null)
        {
            mInstance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    //Main Camera, follows the player
    public Camera camera;

    //Drop Item Manager
    public DropItemManager dropItemManager;

    //Follow Manager
    public FollowManager followManager;

    //Player Manager
    public PlayerManager playerManager;

    //Road Manager
    public RoadManager roadManager;

    //Time Manager
    public TimeManager timeManager;

    //Difficulty Manager
    public DifficultyManager difficultyManager;

    //Near Miss Manager
    public NearMissManager nearMissManager;

    //Stage Manager
    public StageManager stageManager;

    //Level Manager
    public LevelManager levelManager;

    //Player Car Setttings
    public PlayerCarSettings playerCarSettings;

    //GPS Manager
    public GpsManager gpsManager;

    //Turret
    public Turret turret;

    //Game Play Mode Manager
    public GamePlayModeManager gamePlayModeManager;

    //Traffic Manager
    public TrafficManager trafficManager;

    //Taxi Customer Manager
    public TaxiCustomerManager taxiCustomerManager;

    //Game End Manager
    public GameEndManager gameEndManager;

    //Game Start Manager
    public GameStartManager gameStartManager;

    //Steering Wheeel
    public CarControlInput carControlInput;

    //Steering Wheels
    public CarSteeringWheel carSteeringWheel;

    //Steering Wheel Buttons
    public BtnVehicle[] buttonsVehicle;

    //very important detectror/triggers
    public CrashDetector crashDetector;
    public FallDetector fallDetector;

    /// <summary>
    /// GameEndManager.resetGame calls this before resetManagers.
    /// </summary>
    public void resetDetecors()
    {
        log("Resetting detectors...");
        crashDetector.reset();
        fallDetector.reset();
    }

    /// <summary>
    /// The camera object must carry a CamSmoothFollow component, and buttonsVehicle must not be
    /// null; an empty array is fine.
    /// </summary>
    public void resetManagers()
    {
        //reset camera smoothing
        camera.gameObject.GetComponent<CamSmoothFollow>().resetAll();

        //reset steering wheel
        carControlInput.reset();

        foreach (BtnVehicle buttonVehile in buttonsVehicle)
        {
            buttonVehile.reset();
        }

        //reset player manager
        playerManager.stopAndResetManager();

        //reset time manager
        timeManager.stopAndResetManager();

        //reset road manager
        roadManager.stopAndResetManager();

        // reset traffic manager
        trafficManager.stopAndResetManager();

        // reset latest customer
        taxiCustomerManager.stopAndResetManager();

        //reset time manager
        timeManager.stopAndResetManager();

        log("Resetting managers...");

    }

    /// <summary>
    /// Counterpart of resetManagers for the managers that are started for each run.
    /// </summary>
    public void startManagers()
    {
        //set input device steering wheel
        carControlInput.reset();

        //start player manager
        playerManager.startManager();

        //start time manager
        timeManager.startManager();

        //start road manager
        roadManager.startManager();

        // start traffic manager
        trafficManager.startManager();

        // start latest customer
        taxiCustomerManager.startManager();

        //start time manager
        timeManager.startManager();

        log("Starting managers...");
    }

    void log(string info)
    {
        Debug.Log("Managers: " + info);
    }


}
