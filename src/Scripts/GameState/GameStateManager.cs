/*
 * Holds the current game state and play mode in a persistent singleton. setGameState ties each
 * state change to the time scale and to the ad banner: time runs only in RUNNING, and the banner
 * shows in every other state.
 */
using UnityEngine;

public class GameStateManager : MonoBehaviour {
	private const string PRE_FIX = "GameStateManager: ";
	public enum GameStates{
		NONE,
		HOME, 
		RUNNING, 
		PAUSED, 
		NEW_GAME, 
		GAME_OVER
	}
	
	public enum GamePlayMode{
		NONE,
		FREE_MODE,
		CHALLENGE_MODE,
		LEVEL_MODE, 
		PARKING_MODE,
		TRAFFIC_MODE,
		SPECIAL_MODE
	}		
	
	
	// Game State Singleton
	//	Because we need to access the Game State from many classes - this class
	//	is a singleton instance, meaning there is one and only one instance of this class
	//	and it is available globally.
	private static GameStateManager mInstance = null;	
	public GameStateManager.GamePlayMode gamePlayMode;
	
	/// <summary>
	/// The state starts as NEW_GAME until setGameState runs; GameMainManager moves it to HOME at
	/// startup.
	/// </summary>
	public GameStateManager.GameStates currentGameState = GameStates.NEW_GAME;
	
	public static GameStateManager Instance {
		get{
			if(mInstance == null){
				mInstance = FindObjectOfType (typeof(GameStateManager)) as GameStateManager;
				if(mInstance == null){
					GameObject go = new GameObject("GameStateManager");
					DontDestroyOnLoad(go);
					mInstance = go.AddComponent<GameStateManager>();
				}
			}
			return mInstance;
		}
	}
	
	public static bool isActive{	
		get{ return mInstance != null; }
	}
	
	void Awake () {
		if(mInstance == null){
			mInstance = this;
			
			DontDestroyOnLoad(gameObject);
		}else{
			Destroy(gameObject);
		}
	}
	
	//Setters
	public void setGameState(GameStateManager.GameStates state){
		// Each named case stores the state it was given, and only RUNNING sets the time scale to
		// 1. NONE, or any value outside the enum, falls to the default case and is stored as NONE.
		switch (state) {
		case GameStates.HOME:
			Time.timeScale = 0;
			log(" >>>> Game State: " + state.ToString () + " - Time Scale: " + Time.timeScale);
			currentGameState = state;
			break;
		case GameStates.RUNNING:
			Time.timeScale = 1;
			log(" >>>> Game State: " + state.ToString () + " - Time Scale: " + Time.timeScale);
			currentGameState = state;
			break;
		case GameStates.PAUSED:
			Time.timeScale = 0;
			log(" >>>> Game State: " + state.ToString () + " - Time Scale: " + Time.timeScale);
			currentGameState = state;
			break;
		case GameStates.NEW_GAME:
			Time.timeScale = 0;
			log(" >>>> Game State: " + state.ToString () + " - Time Scale: " + Time.timeScale);
			currentGameState = state;
			break;
		case GameStates.GAME_OVER:
			Time.timeScale = 0;
			log(" >>>> Game State: " + state.ToString () + " - Time Scale: " + Time.timeScale);
			currentGameState = state;
			break;
		default:
			Time.timeScale = 0;
			log(" >>>> Game State: " + state.ToString () + " - Time Scale: " + Time.timeScale);
			currentGameState = GameStates.NONE;
			break;
		}

		// The banner follows the stored state, not the argument, so a call that falls to the
		// default case still shows the banner. Each call goes through AdManager.Instance, which
		// creates the ad manager if none exists yet.
		if(currentGameState != GameStates.RUNNING){
			AdManager.Instance.showBanner(true);
		}else{
			AdManager.Instance.showBanner(false);
		}
	}

	private void log(string info){
		Debug.Log (PRE_FIX + info);
	}
}
