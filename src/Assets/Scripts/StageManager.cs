/*
 * Steps through 16 stages and writes each stage's maximum speed and fail distance into the follow
 * manager; nextStage stops advancing at 16.
 */
using UnityEngine;

public class StageManager: MonoBehaviour
{
    public const int NUMBER_OF_STAGES = 16;

    public int stage = 1;

    private bool isManagerActive = true;

    // go to the next stage
    public void nextStage()
    {
        if (stage + 1 <= StageManager.NUMBER_OF_STAGES)
        {
            stage++;
            setUpStage(stage);
        }
    }

    // repeats the stage
    public void repeatStage()
    {
        setUpStage(stage);
    }

    // sets up the stage
    private void setUpStage(int stageNumber)
    {
        // Stages 1 to 7 add 3 speed per stage (stage 7 gives 51) with a fixed fail distance of
        // 200. From stage 8 on, speed is 44 plus the stage number (52 at stage 8) and the fail
        // distance is 200 plus twice the stage number (216 at 8, 232 at 16).
        if (stageNumber <= 7)
        {
            Managers.Instance.followManager.speedMax = 30f + stageNumber * 3;
            Managers.Instance.followManager.distanceToFail = 200f;
        }else
        {
            Managers.Instance.followManager.speedMax = 44f + stageNumber;
            Managers.Instance.followManager.distanceToFail = 200f + stageNumber * 2;
        }

        log("Next stage: " + stage);
    }

    // starts stage manager
    public void startManager()
    {
        isManagerActive = true;
    }

    // stops stage manager   
    public void stopManager()
    {
        isManagerActive = false;
    }

    // stops and resets stage manager
    public void stopAndResetManager()
    {
        isManagerActive = false;
    }

    // logs
    private void log(string info)
    {
        Debug.Log("StageManager " + info);
    }
}
