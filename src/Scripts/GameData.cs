/*
 * Plain per-game values kept on the GameDataManager object, which adds this component when none is
 * assigned: current fields track the running session and are zeroed by resetForNewGame, total and
 * best fields span sessions, and the car and player fields hold upgrades and progress.
 */
using UnityEngine;

public class GameData : MonoBehaviour
{

    public int currentScore;
    public int currentMoney;
    public int currentBestSpeed;
    public float curretnBestDriftTime;
    public float currentDistance;
    public int currentObjectCollected;

    public int totalScore;
    public int totalMoney;
    public float totalDistance;

    public int bestSpeed;
    public float bestDistance;
    public float bestDriftTime;
    public int bestScore;
    public int bestObjectCollected;

    public int carColorIndex;
    public int carSpoilerIndex;


    /// <summary>
    /// loadGameData replaces this 1 with the DB result, passing 2 as its second argument.
    /// </summary>
    public int playerCrashAllowance = 1;
    public int playerLastAcheivedLevel = 1;


    public int currentLevel = 1;

    /// <summary>
    /// Replaced on load by updateCrashAllowanceCost, so 250000 holds only until then.
    /// </summary>
    public int CRASH_ALLOWANCE_COST = 250000;



    //car settings
    public int carSteeringWheelLevel = 1;
    public int carDriftLevel = 1;
    public int carMotorPeakPerformanceLevel = 1;
    public int carBrakeMaxLevel = 1;
    public int carEspLevel = 1;
    public int carHeightLevel = 1;
    public bool carHasAbs = true;
    public bool carHasTc = true;
    public bool carHasEsp = true;
    public bool carHasSkidmarks = true;
    public bool carHasDamanage = true;
    public bool carHasSmoke = true;
}
