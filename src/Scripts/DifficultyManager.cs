using UnityEngine;

/// <summary>
/// Raises difficulty on the follow and drop managers once every increaseTime seconds while active.
/// </summary>
public class DifficultyManager : MonoBehaviour
{

    public float increaseTime = 5;

    //Timers
    private float timer;

    //State
    private bool isManagerActive = true;

    void Update()
    {
        if (isManagerActive)
        {
            updateTimers();
        }
    }


    //Updates the timer
    void updateTimers()
    {
        timer += Time.deltaTime;
        if (timer >= increaseTime)
        {
            // The timer is set to zero rather than reduced by increaseTime, so overshoot from the
            // last frame is dropped. With the default of 5 this gives one step about every 5
            // seconds.
            timer = 0;
            increaseManagerDifficulties();
        }

    }

    //increaseManagerDifficulties
    void increaseManagerDifficulties()
    {
        Managers.Instance.followManager.increaseDifficulty();
        Managers.Instance.dropItemManager.increaseDifficulty();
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
        isManagerActive = false;
        timer = 0f;
    }



}
