/*
 * Starts a run in a chosen mode: each restart method does its mode-specific setup, then shares
 * doCommons. Free mode hides the GPS arrow and challenge mode shows it, while traffic mode sets up
 * the first road and finds a taxi customer before the shared start.
 */
using UnityEngine;

public class GameStartManager : MonoBehaviour
{

    public void restartGame_Free_Mode()
    {
        Managers.Instance.gpsManager.setActiveArrow(false);
        doCommons();

    }

    public void restartGame_Challenge_Mode()
    {
        Managers.Instance.gpsManager.setActiveArrow(true);
        doCommons();
    }

    public void restartGame_Level_Mode()
    {
        doCommons();
    }

    public void restartGame_Parking_Mode()
    {
        doCommons();
    }

    public void restartGame_Traffic_Mode()
    {
        Managers.Instance.roadManager.initilizaFirstRoad();

        Managers.Instance.taxiCustomerManager.findCustomer();
        doCommons();
    }

    public void restartGame_Special_Mode()
    {
        doCommons();
    }

    void doCommons()
    {
        // Managers start before the session data reset and the RUNNING state, and the game-play UI
        // comes up after both; the car settings calls run last.
        Managers.Instance.startManagers();

        GameDataManager.Instance.resetForNewGame();

        GameStateManager.Instance.setGameState(GameStateManager.GameStates.RUNNING);

        UIManager.Instance.setUI(UIManager.UIType.GAME_PLAY, true);

        //only for start phase. otherwise in PlayerCarSettings.cs script there is infinite initialize
        Managers.Instance.playerCarSettings.updateDriftLevelForStartBugFix();

        Managers.Instance.playerCarSettings.setCarColor(false);


    }
}
