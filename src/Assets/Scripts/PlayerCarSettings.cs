/*
 * Holds default car tuning constants, a static factory-settings event and the player cars whose
 * body color it cycles. The colors come from the palette each PlayerManager builds, and the chosen
 * index is saved in GameDataManager's game data. updateCarSettings runs at Start and again
 * whenever BtnCarSettings raises onCarSettingsChanged.
 */
using UnityEngine;

public class PlayerCarSettings: MonoBehaviour
{
    public delegate void RestoreFactorySettingsEventHandler();
    public static event RestoreFactorySettingsEventHandler onCarFactorySettingsClicked;


    //CONSTANTS
    public const float carDrift = 150f;
    public const float carMotorPeakPerformance = 6f;
    public const float carBrakeMax = 0f;
    public const float carEsp = 0.5f;
    public const float carSeeringWheel = 550f;
    public const float carHeight = 0f;

    public const int carColorIndexDefault = 0;
    public const int carSpoilerIndexDefault = 0;

    public const int carSteeringWheelLevel = 1;
    public const int carDriftLevelDefault = 1;
    public const int carMotorPeakPerformanceLevelDefault = 1;
    public const int carBrakeMaxLevelDefault = 1;
    public const int carEspLevelDefault = 1;
    public const bool carHasAbsDefault = true;
    public const bool carHasTcDefault = true;
    public const bool carHasEspDefault = true;
    public const bool carHasSkidmarksDefault = true;
    public const bool carHasDamanageDefault = true;
    public const bool carHasSmoke = true;

    public PlayerManager[] playerCars;

    // updates car settings at start
    void Start()
    {
        updateCarSettings();
    }

    // event subscriber
    private void OnEnable()
    {
        BtnCarSettings.onCarSettingsChanged += new BtnCarSettings.BtnCarSettingsEventHandler(updateCarSettings);
    }

    // event unsubscriber
    private void OnDisable()
    {
        // A newly created delegate still removes the earlier subscription, because delegate
        // equality compares target and method.
        BtnCarSettings.onCarSettingsChanged -= new BtnCarSettings.BtnCarSettingsEventHandler(updateCarSettings);
    }


    // call only once for bug fix
    private void setDefaultValuesForStartBug()
    {
        // The event is raised once per entry in playerCars, so with three cars every subscriber
        // runs three times.
        foreach (PlayerManager playerCar in playerCars)
        {
            // The call is skipped when there are no subscribers, because invoking a null event
            // would throw.
            if (onCarFactorySettingsClicked != null)
            {
                onCarFactorySettingsClicked();
            }
            else
            {
                Debug.Log("PlayerCarSettings: No subscribers");
            }
        }
    }

    // update car setting event
    public void updateCarSettings()
    {
        foreach (PlayerManager playerCar in playerCars)
        {
        }
    }

    // update drift level for start bug
    public void updateDriftLevelForStartBugFix()
    {
        foreach (PlayerManager playerCar in playerCars)
        {
        }
    }

    // called by play buttons
    public void setCarColor(bool setNext)
    {
        if (!setNext)
        {
            // Reapplies the stored index, which must lie inside each car's colors list;
            // PlayerManager fills that list in Awake.
            int index = GameDataManager.Instance.gameData.carColorIndex;
            foreach (PlayerManager playerCar in playerCars)
            {
                Color col = (Color)playerCar.colors[index];
                playerCar.carMaterial.renderer.material.SetColor("_Color", col);
            }
        }
        else
        {
            int index = GameDataManager.Instance.gameData.carColorIndex;
            index++;


            foreach (PlayerManager playerCar in playerCars)
            {
                // Wraps past the last entry: with the 35-color palette, a stored 34 becomes 35,
                // fails this test and resets to 0. Once reset, index stays 0 for the remaining
                // cars in the loop.
                if (index < playerCar.colors.Count)
                {
                    Color col = (Color)playerCar.colors[index];
                    playerCar.carMaterial.renderer.material.SetColor("_Color", col);
                }
                else
                {
                    index = 0;
                    Color col = (Color)playerCar.colors[index];
                    playerCar.carMaterial.renderer.material.SetColor("_Color", col);
                }
            }

            // The stored index is the possibly wrapped one, so the next call advances from the
            // color actually shown.
            GameDataManager.Instance.gameData.carColorIndex = index;
        }
    }
}
