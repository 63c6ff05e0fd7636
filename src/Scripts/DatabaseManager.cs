/*
 * Moves the game's lasting values between the GameData held by GameDataManager and DB, using one
 * string key per field, and keeps a single instance alive across scene loads. saveGame hands the
 * current fields to DB in four groups, and loadGameData (reached through setUp) assigns every
 * field from the matching DB load call, then recomputes the crash allowance cost from the loaded
 * allowance. Save and load name the same 24 keys with the same int, float or bool kind, so a key
 * renamed or a field added on only one side no longer matches its counterpart. GameEndManager
 * calls saveGame after it raises the best values.
 */
using UnityEngine;

public class DatabaseManager : MonoBehaviour
{

    //Singleton
    private static DatabaseManager mInstance = null;

    /// <summary>
    /// Reports whether an instance is registered without creating one, unlike Instance.
    /// </summary>
    public static bool isActive
    {
        get
        {
            return mInstance != null;
        }

    }

    public static DatabaseManager Instance
    {
        get
        {
            // Lazily resolves the instance: first any DatabaseManager already in the scene, and
            // only if there is none a new persistent GameObject with a fresh component.
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(DatabaseManager)) as DatabaseManager;

                if (mInstance == null)
                {
                    GameObject go = new GameObject("DatabaseManager");
                    DontDestroyOnLoad(go);
                    // AddComponent runs the new component's Awake, which registers it before this
                    // assignment stores the same reference.
                    mInstance = go.AddComponent<DatabaseManager>();
                }
            }

            return mInstance;
        }
    }

    /// <summary>
    /// The first instance to wake is kept and survives scene loads; any later one destroys its
    /// whole GameObject, taking other components on that object with it.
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

    public void setUp()
    {
        loadGameData();
    }

    /// <summary>
    /// Sends whatever GameData holds at call time, so best values must be updated before this is
    /// called, as GameEndManager does.
    /// </summary>
    public void saveGame()
    {
        savePlayerData();
        saveTotalData();
        saveBestData();
        saveCarData();
        log("Saved Game!");
    }

    public void savePlayerData()
    {
        // The crash allowance written here is the input updateCrashAllowanceCost uses after the
        // next load.
        DB.saveDataInt("KeyPlayerCrashAllowance", GameDataManager.Instance.gameData.playerCrashAllowance);
        DB.saveDataInt("KeyLastAchievedLevel", GameDataManager.Instance.gameData.playerLastAcheivedLevel);
    }

    public void saveTotalData()
    {
        DB.saveDataInt("KeyTotalScore", GameDataManager.Instance.gameData.totalScore);
        DB.saveDataInt("KeyTotalMoney", GameDataManager.Instance.gameData.totalMoney);
        DB.saveDataFloat("KeyTotalDistance", GameDataManager.Instance.gameData.totalDistance);
    }

    public void saveBestData()
    {
        DB.saveDataInt("KeyBestSpeed", GameDataManager.Instance.gameData.bestSpeed);
        DB.saveDataFloat("KeyBestDistance", GameDataManager.Instance.gameData.bestDistance);
        DB.saveDataInt("KeyBestScore", GameDataManager.Instance.gameData.bestScore);
        DB.saveDataFloat("KeyBestDriftTime", GameDataManager.Instance.gameData.bestDriftTime);
        DB.saveDataInt("KeyBestObjectCollected", GameDataManager.Instance.gameData.bestObjectCollected);
    }

    /// <summary>
    /// Upgrade levels and indexes go as ints and on/off features as bools; the key KeyCarHasDamage
    /// pairs with the field carHasDamanage.
    /// </summary>
    public void saveCarData()
    {
        DB.saveDataInt("KeyCarColorIndex", GameDataManager.Instance.gameData.carColorIndex);
        DB.saveDataInt("KeyCarSpoilerIndex", GameDataManager.Instance.gameData.carSpoilerIndex);
        DB.saveDataInt("KeyCarSteeringWheelLevel", GameDataManager.Instance.gameData.carSteeringWheelLevel);
        DB.saveDataInt("KeyCarDriftLevel", GameDataManager.Instance.gameData.carDriftLevel);
        DB.saveDataInt("KeyCarMotorPeekPerformanceLevel", GameDataManager.Instance.gameData.carMotorPeakPerformanceLevel);
        DB.saveDataInt("KeyCarBrakeMaxLevel", GameDataManager.Instance.gameData.carBrakeMaxLevel);
        DB.saveDataInt("KeyCarEspLevel", GameDataManager.Instance.gameData.carEspLevel);
        DB.saveDataInt("KeyCarHeightLevel", GameDataManager.Instance.gameData.carHeightLevel);
        DB.saveDataBool("KeyCarHasAbs", GameDataManager.Instance.gameData.carHasAbs);
        DB.saveDataBool("KeyCarHasTc", GameDataManager.Instance.gameData.carHasTc);
        DB.saveDataBool("KeyCarHasEsp", GameDataManager.Instance.gameData.carHasEsp);
        DB.saveDataBool("KeyCarHasSkidmarks", GameDataManager.Instance.gameData.carHasSkidmarks);
        DB.saveDataBool("KeyCarHasDamage", GameDataManager.Instance.gameData.carHasDamanage);
        DB.saveDataBool("KeyCarHasSmoke", GameDataManager.Instance.gameData.carHasSmoke);
    }

    /// <summary>
    /// Each call passes the key, a second value and true; the second value is a literal for the
    /// player, total and best fields and mostly a PlayerCarSettings member for the car fields, with
    /// height level taking the literal 5.
    /// </summary>
    public void loadGameData()
    {
        // Crash allowance is given 2 here, while GameData starts the field at 1.
        GameDataManager.Instance.gameData.playerCrashAllowance = DB.loadDataInt("KeyPlayerCrashAllowance", 2, true);
        GameDataManager.Instance.gameData.playerLastAcheivedLevel = DB.loadDataInt("KeyLastAchievedLevel", 1, true);

        GameDataManager.Instance.gameData.totalScore = DB.loadDataInt("KeyTotalScore", 0, true);
        GameDataManager.Instance.gameData.totalMoney = DB.loadDataInt("KeyTotalMoney", 0, true);
        GameDataManager.Instance.gameData.totalDistance = DB.loadDataFloat("KeyTotalDistance", 0f, true);

        GameDataManager.Instance.gameData.bestSpeed = DB.loadDataInt("KeyBestSpeed", 0, true);
        GameDataManager.Instance.gameData.bestDistance = DB.loadDataFloat("KeyBestDistance", 0f, true);
        GameDataManager.Instance.gameData.bestScore = DB.loadDataInt("KeyBestScore", 0, true);
        GameDataManager.Instance.gameData.bestDriftTime = DB.loadDataFloat("KeyBestDriftTime", 0f, true);
        GameDataManager.Instance.gameData.bestObjectCollected = DB.loadDataInt("KeyBestObjectCollected", 0, true);

        GameDataManager.Instance.gameData.carColorIndex = DB.loadDataInt("KeyCarColorIndex", PlayerCarSettings.carColorIndexDefault, true);
        GameDataManager.Instance.gameData.carSpoilerIndex = DB.loadDataInt("KeyCarSpoilerIndex", PlayerCarSettings.carSpoilerIndexDefault, true);
        GameDataManager.Instance.gameData.carSteeringWheelLevel = DB.loadDataInt("KeyCarSteeringWheelLevel", PlayerCarSettings.carSteeringWheelLevel, true);
        GameDataManager.Instance.gameData.carDriftLevel = DB.loadDataInt("KeyCarDriftLevel", PlayerCarSettings.carDriftLevelDefault, true);
        GameDataManager.Instance.gameData.carMotorPeakPerformanceLevel = DB.loadDataInt("KeyCarMotorPeekPerformanceLevel", PlayerCarSettings.carMotorPeakPerformanceLevelDefault, true);
        GameDataManager.Instance.gameData.carBrakeMaxLevel = DB.loadDataInt("KeyCarBrakeMaxLevel", PlayerCarSettings.carBrakeMaxLevelDefault, true);
        GameDataManager.Instance.gameData.carEspLevel = DB.loadDataInt("KeyCarEspLevel", PlayerCarSettings.carEspLevelDefault, true);
        GameDataManager.Instance.gameData.carHeightLevel = DB.loadDataInt("KeyCarHeightLevel", 5, true);
        GameDataManager.Instance.gameData.carHasAbs = DB.loadDataBool("KeyCarHasAbs", PlayerCarSettings.carHasAbsDefault, true);
        GameDataManager.Instance.gameData.carHasTc = DB.loadDataBool("KeyCarHasTc", PlayerCarSettings.carHasTcDefault, true);
        GameDataManager.Instance.gameData.carHasEsp = DB.loadDataBool("KeyCarHasEsp", PlayerCarSettings.carHasEspDefault, true);
        GameDataManager.Instance.gameData.carHasSkidmarks = DB.loadDataBool("KeyCarHasSkidmarks", PlayerCarSettings.carHasSkidmarksDefault, true);
        GameDataManager.Instance.gameData.carHasDamanage = DB.loadDataBool("KeyCarHasDamage", PlayerCarSettings.carHasDamanageDefault, true);
        GameDataManager.Instance.gameData.carHasSmoke = DB.loadDataBool("KeyCarHasSmoke", PlayerCarSettings.carHasSmoke, true);

        // Must come after the allowance is assigned, since the cost is derived from it; run
        // earlier, it would use whatever the field held before the load.
        updateCrashAllowanceCost();

        log("Loaded Game!");
    }

    public void updateCrashAllowanceCost()
    {
        // Cost is 200000 plus 100000 per allowance: an allowance of 2 gives 400000, and 0 gives
        // 200000.
        GameDataManager.Instance.gameData.CRASH_ALLOWANCE_COST = 200000 + (GameDataManager.Instance.gameData.playerCrashAllowance * 100000);
    }

    void log(string info)
    {
        // Prefixes the class name so these lines can be told apart in the Unity console.
        Debug.Log("DatabaseManager: " + info);
    }

}
