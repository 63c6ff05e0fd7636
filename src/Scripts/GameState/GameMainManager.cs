/*
 * Persistent bootstrap singleton. On Start it caps the frame rate at 60, enters the HOME state,
 * sets up the database and counts an app open toward interstitial pacing. It saves the game on
 * pause, resume and quit.
 */
using UnityEngine;

public class GameMainManager : MonoBehaviour {
	private static GameMainManager mInstance;

	public static GameMainManager Instance {
		get{
			if(mInstance == null){
				mInstance = FindObjectOfType (typeof(GameMainManager)) as GameMainManager;
				if(mInstance == null){
					GameObject go = new GameObject("GameMainManager");
					DontDestroyOnLoad(go);
					mInstance = go.AddComponent<GameMainManager>();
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
			DontDestroyOnLoad (gameObject);
		}else{
			Destroy (gameObject);
		}
	}

	void Start(){
		setUp();
		AdManager.Instance.adStrategies.increaseCountForAppOpen ();
	}

	public void setUp(){
		Application.targetFrameRate = 60;
		
		GameStateManager.Instance.setGameState(GameStateManager.GameStates.HOME);	
		
		DatabaseManager.Instance.setUp();
	}

	/// <summary>
	/// Unity calls this with true on pause and with false on resume, so the game is saved both
	/// times.
	/// </summary>
	void OnApplicationPause( bool pauseStatus ) {
		DatabaseManager.Instance.saveGame();
	}
	
	void OnApplicationQuit() {
		DatabaseManager.Instance.saveGame();
	}
}
