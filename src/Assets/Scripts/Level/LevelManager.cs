using UnityEngine;

// this class provides a manager for collider objects in level series game play.
public class LevelManager : MonoBehaviour
{
    // check mode
    public bool isPlayingLevelMode;

    // all levels
    public Level[] levels;

    // the current level
    public int currentLevel;

    // the amount of current level to collect
    public int currentLevelObjects;

    // the maximum level number
    public int numberOfLevels;

    // defines whether it is stopped
    private bool isManagerActive = true;

    // called before Start()
    void Awake()
    {
        // numberOfLevels is refreshed from levels.Length here, in startLevel and in stopManager,
        // so it always mirrors the array size.
        numberOfLevels = levels.Length;
        setActiveAllLevels(false);
    }

    // starts level selected and sets all levels inactive
    public void startLevel(int levelNumber)
    {
        log("TRYING TO START LEVEL... " + levelNumber);
        setActiveAllLevels(false);
        // Must come after setActiveAllLevels, which always clears this flag.
        isPlayingLevelMode = true;
        // Hides the previous level. After stopManager currentLevel is 0, so this only logs an
        // out-of-range message and changes nothing.
        setActiveLevel(currentLevel, false);
        numberOfLevels = levels.Length;


        // On failure all levels stay hidden and currentLevel keeps its previous value.
        if(setActiveLevel(levelNumber, true))
        {
            log("LEVEL NUMBER: " + levelNumber + " SUCCESSFULLY STARTED");
            log("Count Down: " + Managers.Instance.timeManager.countDown);
        }else
        {
            log("SOME ERROR OCCURED IN THE LEVEL START PROCESS PLEASE CHECK");
        }
    }

    // sets all levels active or inactive and sets playingLevelMode
    public void setActiveAllLevels(bool active)
    {
        log("TRYING TO RESET ALL LEVELS...");
        isPlayingLevelMode = false;
        foreach (Level levelItem in levels)
        {
            // Null slots are skipped so that one unassigned entry does not stop the rest from
            // being toggled.
            if(levelItem == null)
            {
                log("NULL LEVEL IN SERIES MANAGER LEVEL ARRAY, PLEASE CHECK AND ASSIGN LEVEL");
                continue;
            }
            levelItem.gameObject.SetActive(active);
        }
    }

    // sets the level active or inactive, it activates its all objects
    private bool setActiveLevel(int levelNumber, bool active)
    {
        log("TRYING TO ACTIVATE LEVEL..." + levelNumber);
        if (isLevelExist(levelNumber))
        {
            Level level = levels[levelNumber - 1];
            level.gameObject.SetActive(active);
            // Only activation records the level as current and copies its object count.
            // Deactivating leaves currentLevel and currentLevelObjects untouched.
            if(active)
            {
                level.resetLevelObjects();
                currentLevel = levelNumber;
                currentLevelObjects = level.levelObjectsCount;
            }
            return true;
        }
        return false;
    }

    // resets the current level
    public void resetLevel()
    {
        log("TRYING TO RESET LEVEL..." + currentLevel);
        if (isLevelExist(currentLevel))
        {
            Level level = levels[currentLevel - 1];
            // Shows the level again even if it was hidden. currentLevelObjects is not refreshed
            // here.
            level.gameObject.SetActive(true);
            level.resetLevelObjects();
        }
    }

    // checks out of index
    private bool isLevelExist(int levelNumber)
    {
        bool isLevelExist = false;

        // Level numbers are 1-based, from 1 to levels.Length inclusive. With 5 levels, 0 and 6 are
        // rejected before indexing, and an empty array rejects every number.
        if (levelNumber < (levels.Length + 1) && levelNumber > 0)
        {
            Level level = levels[levelNumber - 1];
            if (level != null)
            {
                isLevelExist = true;
            }
            else
            {
                log("Level NOT found: Level Number: " + levelNumber + " - Indexed array should be: " + (levelNumber - 1));
                isLevelExist = false;
            }
        } else
        {
            log("OUT OF INDEX LEVEL: Requested Level: " + levelNumber + " - Range should be [1-" + levels.Length + "] INCLUSIVE");
        }
        return isLevelExist;
    }


    // starts LevelManager manager
    public void startManager()
    {
        isManagerActive = true;
    }

    // stops LevelManager manager   
    public void stopManager()
    {
        isManagerActive = false;
        isPlayingLevelMode = false;
        currentLevel = 0;
        currentLevelObjects = 0;
        numberOfLevels = levels.Length;
    }

    // stops and resets LevelManager manager
    public void stopAndResetManager()
    {
        isManagerActive = false;
    }

    // logs
    private void log(string info)
    {
        Debug.Log("LevelManager: " + info);
    }
}
