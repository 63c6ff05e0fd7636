/*
 * Holds references to the world objects of five play modes as public fields for the Unity
 * inspector.
 */
using UnityEngine;

public class GamePlayModeManager : MonoBehaviour
{
    //World Oriantation
    public GameObject worldFree;
    public GameObject worldChallenge;
    public GameObject worldParking;
    public GameObject worldObstacleSpecial;
    public GameObject worldTraffic;

    public void prepareGamePlayMode()
    {


    }


}
