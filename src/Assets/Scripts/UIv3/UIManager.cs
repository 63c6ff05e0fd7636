using UnityEngine;

/// <summary>
/// Holds one instance across scene loads; the enum order must match the order of the panels array.
/// </summary>
public class UIManager : MonoBehaviour {
	public enum UIType{
		MAIN_MENU_HOME,
		MAIN_MENU_SETTINGS,
		MAIN_MENU_PAUSE,
		MAIN_MENU_MAP,
		MAIN_MENU_GAME_OVER,
		GAME_PLAY
	}
	
	public UI_MainMenu uiManinMenu;
	
	// one panel for each UIType, in the same order
	public GameObject[] panels;
	
	private static UIManager mInstance = null;
	
	public static UIManager Instance {
		get{
			if(mInstance == null){
				mInstance = FindObjectOfType (typeof(UIManager)) as UIManager;
				if(mInstance == null){
					GameObject go = new GameObject("UIManager");
					DontDestroyOnLoad(go);
					mInstance = go.AddComponent<UIManager>();
				}
			}
			return mInstance;
		}
	}
	
	void Awake () {
		// A second copy destroys its whole GameObject, so only the first UIManager survives.
		if(mInstance == null || mInstance == this){
			mInstance = this;
			
			DontDestroyOnLoad(gameObject);
		}else{
			Destroy(gameObject);
		}
	}
	
	// shows the panel and hides the others, or only hides it
	public void setUI(UIManager.UIType type, bool isActive){
		if(isActive){
			foreach(GameObject panel in panels){
				panel.SetActive(false);
			}
		}
		// The enum value indexes panels, so an array shorter than UIType throws here.
		panels[(int)type].SetActive(isActive);
	}
}
