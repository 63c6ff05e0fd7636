/*
 * Ends a run and hands off to saving and resetting. A crash reported through
 * CrashDetector.onObjectCrashed first plays a slow-motion fade driven from Update, while a
 * finished TimeManager countdown or a user request ends at once; all three reach doCommonEnd,
 * which in god mode turns away every end except the user's. doFullEnd saves for crash, time-up and
 * user ends, shows the game-over menu with a cause message for the first two, and resets the
 * detectors and managers for every cause. gameEndType carries the cause from the trigger to
 * doFullEnd and is set back to NONE afterwards.
 */
using UnityEngine;

public class GameEndManager : MonoBehaviour
{
    //State
    public enum GameEndType
    {
        NONE,
        CRASH,
        FALL,
        BY_USER,
        COLLECTED_ITEMS,
        TIME_IS_UP
    }

    //set for test
    public bool godMode = false;

    /// <summary>
    /// Written by each trigger before doCommonEnd, and read there and in doFullEnd to pick the
    /// branch.
    /// </summary>
    public GameEndType gameEndType;

    private bool isSlowMotionEnd;
    private float timer;

    /// <summary>
    /// Each time timer passes 0.004 seconds of scaled time, timeScale drops by 0.02; from 1 it
    /// takes roughly 48 steps to fall below 0.05, and because deltaTime shrinks with timeScale,
    /// later steps need more frames.
    /// </summary>
    private const float slowMotionTickTime = 0.004f;
    private const float timeScaleDecraseNumber = 0.02f;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the static events from calling a
    /// disabled or destroyed manager.
    /// </summary>
    void OnEnable()
    {
        CrashDetector.onObjectCrashed += gameEndedByCrash;

        TimeManager.onCountDownCompleted += gameEndedByTimeIsUp;
    }

    void OnDisable()
    {
        CrashDetector.onObjectCrashed -= gameEndedByCrash;

        TimeManager.onCountDownCompleted -= gameEndedByTimeIsUp;
    }

    void Update()
    {
        if (isSlowMotionEnd)
        {
            timer += Time.deltaTime;
            if (timer > slowMotionTickTime)
            {
                Time.timeScale -= timeScaleDecraseNumber;
                timer = 0;
            }

            // The flag is cleared before doCommonEnd so the end runs only once; timeScale is left
            // at its low value here.
            if (Time.timeScale < 0.05f)
            {
                isSlowMotionEnd = false;
                timer = 0;
                doCommonEnd(0);
            }

        }
    }

    public void startSlowMotionEnd()
    {
        if (godMode == false)
        {
            // Starting from 1 gives every fade the same length; in god mode none of this runs, so
            // a crash does not end the run.
            Time.timeScale = 1f;
            UIManager.Instance.setUI(UIManager.UIType.GAME_PLAY, false);

            isSlowMotionEnd = true;
        }
    }


    public void gameEndedByCrash(GameObject crashingObject, GameObject crashedObject, int crashCounter)
    {
        // The crash arguments are unused; only the cause is recorded.
        gameEndType = GameEndType.CRASH;

        //slow motion crash action
        startSlowMotionEnd();
    }


    public void gameEndedByFall()
    {
    }

    public void gameEndedByUser()
    {
        log("Game ended by user (User pressed HOME BUTTON)");
        gameEndType = GameEndType.BY_USER;
        // A user end skips the slow-motion fade.
        doCommonEnd(0);
    }

    // Observer
    public void gameEndedByCollectedItems(GameObject thisObject, GameObject collecteObject, int numbeOfCollecteItems)
    {
    }


    public void gameEndedByTimeIsUp()
    {
        log("Game ended by time is up");
        gameEndType = GameEndManager.GameEndType.TIME_IS_UP;
        doCommonEnd(0);
    }

    public void doCommonEnd(int numberOfCollectedItems)
    {
        // BY_USER passes even in god mode, so the player can always leave.
        if (godMode == false || gameEndType == GameEndType.BY_USER)
        {
            GameStateManager.Instance.setGameState(GameStateManager.GameStates.GAME_OVER);
            

            doFullEnd(numberOfCollectedItems);
        }
        else
        {
            // Clearing the cause means a later trigger starts from NONE.
            gameEndType = GameEndType.NONE;
            log("!!! IN GOD MODE !!!");
        }


    }

    public void doFullEnd(int numberOfCollectedItems)
    {
        log("------------------------------------| FULL END |------------");

        // Crash and time-up differ only in the message shown; both save, set GAME_OVER again, open
        // the game-over menu and raise the ad fail count.
        if (gameEndType == GameEndType.CRASH)
        {
            calculateGameEndAndSaveTheGame();
            GameStateManager.Instance.setGameState(GameStateManager.GameStates.GAME_OVER);
            UIManager.Instance.setUI(UIManager.UIType.MAIN_MENU_GAME_OVER, true);
            UIManager.Instance.uiManinMenu.lblGameEnd.text = "YOU SHALL NOT CRASH, OR EVEN SCRACTH!";
			
			AdManager.Instance.adStrategies.increaseCountForGameFail();
        }
        else if (gameEndType == GameEndType.TIME_IS_UP)
        {
            calculateGameEndAndSaveTheGame();
            GameStateManager.Instance.setGameState(GameStateManager.GameStates.GAME_OVER);
            UIManager.Instance.setUI(UIManager.UIType.MAIN_MENU_GAME_OVER, true);
            UIManager.Instance.uiManinMenu.lblGameEnd.text = "YOU WERE TO SLOW, WATCH YOUR TIME!";
			
			AdManager.Instance.adStrategies.increaseCountForGameFail();
        }
        else if (gameEndType == GameEndType.BY_USER)
        {
            // User ends save but open no menu here.
            calculateGameEndAndSaveTheGame();
        }


        // Runs for every cause, including NONE, which neither saves nor shows a menu.
        resetGame();
    }

    //Calculates game data. Basically it calculates best data for a session
    public void calculateGameEndAndSaveTheGame()
    {

        // Session values come from playerManager; bestSpeed is cast to int, so 87.9 is stored as
        // 87.
        GameDataManager.Instance.gameData.currentBestSpeed = (int)Managers.Instance.playerManager.bestSpeed;
        GameDataManager.Instance.gameData.curretnBestDriftTime = Managers.Instance.playerManager.bestDriftTime;
        GameDataManager.Instance.gameData.currentDistance = Managers.Instance.playerManager.distance;

        // Each best value only rises: it is replaced when the session value is strictly greater,
        // so a tie keeps the stored one; the save call after these checks writes the raised
        // values.
        if (Managers.Instance.playerManager.distance > GameDataManager.Instance.gameData.bestDistance)
        {
            GameDataManager.Instance.gameData.bestDistance = Managers.Instance.playerManager.distance;
        }

        if (Managers.Instance.playerManager.bestSpeed > GameDataManager.Instance.gameData.bestSpeed)
        {
            GameDataManager.Instance.gameData.bestSpeed = (int)Managers.Instance.playerManager.bestSpeed;
        }

        if (Managers.Instance.playerManager.bestDriftTime > GameDataManager.Instance.gameData.bestDriftTime)
        {
            GameDataManager.Instance.gameData.bestDriftTime = Managers.Instance.playerManager.bestDriftTime;
        }

        // The collected count is compared from gameData's own current field, not from
        // playerManager.
        if (GameDataManager.Instance.gameData.currentObjectCollected > GameDataManager.Instance.gameData.bestObjectCollected)
        {
            GameDataManager.Instance.gameData.bestObjectCollected = GameDataManager.Instance.gameData.currentObjectCollected;
        }




        //save game
        DatabaseManager.Instance.saveGame();


    }

    public void resetGame()
    {
        log("Resetting All Game!...");
        gameEndType = GameEndType.NONE;

        // Detectors are reset before the managers.
        Managers.Instance.resetDetecors();
        Managers.Instance.resetManagers();
    }

    void log(string info)
    {
        Debug.Log("GameEndManager: " + info);
    }

}
