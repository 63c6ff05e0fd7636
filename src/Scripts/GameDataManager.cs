using UnityEngine;

public class GameDataManager : MonoBehaviour
{

    //Singleton
    private static GameDataManager mInstance = null;

    public static bool isActive
    {
        get
        {
            return mInstance != null;
        }

    }

    public static GameDataManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(GameDataManager)) as GameDataManager;

                if (mInstance == null)
                {
                    GameObject go = new GameObject("GameDataManager");
                    DontDestroyOnLoad(go);
                    mInstance = go.AddComponent<GameDataManager>();
                }
            }

            return mInstance;
        }
    }

    /// <summary>
    /// Also accepts mInstance == this, because the Instance getter may already have found this
    /// object before Awake ran. setUp must still run in that case.
    /// </summary>
    void Awake()
    {
        if (mInstance == null || mInstance == this)
        {
            mInstance = this;
            setUp();
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    //Game data which stores all the info/data about game
    //It is singleton, so it will be accesible from anywhere
    //Adding itself to the gameobject that it is attached is to the object
    public GameData gameData;

    /// <summary>
    /// Adds GameData to this same persistent GameObject only when no reference is assigned, so the
    /// data survives scene loads with the manager.
    /// </summary>
    void setUp()
    {
        if (gameData == null)
        {
            gameData = (GameData)gameObject.AddComponent(typeof(GameData));
        }
    }

    //resets game data when game is over
    public void resetForNewGame()
    {
        gameData.currentScore = 0;
        gameData.currentMoney = 0;
        gameData.currentBestSpeed = 0;
        gameData.currentDistance = 0f;
        gameData.curretnBestDriftTime = 0f;
        gameData.currentObjectCollected = 0;
        log("Game data reset for new game");
    }

    void log(string info)
    {
        Debug.Log("GameDataManager: " + info);
    }


}
