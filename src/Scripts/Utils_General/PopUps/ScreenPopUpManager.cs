/*
 * Shows one screen pop-up at a time from a list set in the inspector, matched by each
 * ScreenPopUp's type. Showing first hides every pop-up, then turns on the background collider,
 * activates the match and scales it up with iTween. Closing scales it down to zero and, when the
 * tween ends, resets everything again. currentPopUp records which pop-up is open, and NONE means
 * none is.
 */
using UnityEngine;
using System.Collections;

public class ScreenPopUpManager: MonoBehaviour
{
	public enum ScreenPopUps{
		NONE,
		HOME,
		LEVELS,
		SHOP,
		UPDATES,
		SETTINGS,
		CREDITS,
		GAME_PAUSE,
		GAME_END_WIN,
		GAME_END_FAIL
	}
	
	//General
	public GameObject bgColliderContainer;
	
	//Specific
	public ScreenPopUpManager.ScreenPopUps currentPopUp;
	public ScreenPopUp[] screenPopUpList;

	//Singleton
	private static ScreenPopUpManager mInstance = null;
	public static ScreenPopUpManager Instance {
		get{
			if(mInstance == null){
				mInstance = FindObjectOfType (typeof(ScreenPopUpManager)) as ScreenPopUpManager;
				if(mInstance == null){
					GameObject go = new GameObject("Screen_Pop_Ups");
					DontDestroyOnLoad(go);
					mInstance = go.AddComponent<ScreenPopUpManager>();
				}
			}
			return mInstance;
		}
	}

	public void Awake()
	{
		if(mInstance == null){
			mInstance = this;
			notify("Instance Awake!");
			DontDestroyOnLoad(gameObject);
		}else{
			notify("Destroying Duplicate!");
			Destroy(gameObject);
		}
	}

	public void Start()
	{
		resetPopUps();
	}

	private void resetPopUps(){
		Debug.Log("ScreenPopUpManager: Resetting Pop Ups");
		setActiveAllPopUps(false);
		// The background collider is on only while a pop-up is opening or open; it goes off as
		// soon as closing starts.
		this.bgColliderContainer.collider.enabled = false;
		currentPopUp = ScreenPopUps.NONE;
	}

	//Custom
	public void showPopUp(ScreenPopUps spu)
	{
		resetPopUps();
		this.bgColliderContainer.collider.enabled = true;
		
		GameObject popUp = null;
		
		// getPopUp returns the first list entry with this type, or null. An unmatched type leaves
		// every pop-up hidden but the collider enabled.
		if(getPopUp(spu) != null){
			popUp = getPopUp(spu).gameObject;
			popUp.SetActive(true);
		}
		
		if(popUp != null){
			enablePopUp(popUp);
			currentPopUp = spu;
			Debug.Log("ScreenPopUpManager: Showing pop up: " + spu);
		}else{
			Debug.Log("ScreenPopUpManager: Cannot found pop up: " + spu);
		}
	}
	
	public void closePopUp(ScreenPopUps spu)
	{
		GameObject popUp = null;
		
		if(getPopUp(spu) != null){
			popUp = getPopUp(spu).gameObject;;
		}
		
		if(popUp != null){
			disablePopUp(popUp);
			Debug.Log("ScreenPopUpManager: Closing pop up: " + spu);
		}else{
			resetPopUps();
			Debug.Log("ScreenPopUpManager: Cannot found pop up: " + spu);
		}
	}

	//Animations
	private void enablePopUp(GameObject go){
		go.SetActive(true);
		ScreenPopUp sp = go.GetComponent<ScreenPopUp>();
		Hashtable ht = new Hashtable();
		ht.Add("x",  sp.getOriginalScale().x);
		ht.Add("y",  sp.getOriginalScale().y);
		ht.Add("z",  sp.getOriginalScale().z);
		ht.Add("easetype","easeOutElastic");
		ht.Add("time", 1f);
		ht.Add("islocal",true);
		// ignoretimescale lets the tween run while Time.timeScale is 0, which GameStateManager
		// sets in every state except RUNNING.
		ht.Add("ignoretimescale",true);
		iTween.ScaleTo(go, ht);
	}
	
	private void disablePopUp(GameObject go){
		this.bgColliderContainer.collider.enabled = false;
		Hashtable ht = new Hashtable();
		ht.Add("x",  0f);
		ht.Add("y",  0f);
		ht.Add("z",  0f);
		ht.Add("time", 1f);
		ht.Add("islocal",true);
		ht.Add("ignoretimescale",true);
		// When the shrink ends, iTween calls onPopUpDisabled by name on this manager's object, so
		// renaming that method breaks the final reset without any error. The pop-up passed as the
		// parameter is not used there.
		ht.Add("oncompletetarget",gameObject);
		ht.Add("oncomplete","onPopUpDisabled");
		ht.Add("oncompleteparams",go);
		iTween.ScaleTo(go, ht);
	}
	
	/// <summary>
	/// Hides every pop-up, not only the one that closed, and sets currentPopUp back to NONE.
	/// closePopUp never does this before the tween ends.
	/// </summary>
	private void onPopUpDisabled(GameObject go){
		resetPopUps();
	}

	//API
	
	public void setActiveAllPopUps(bool active){
		if(screenPopUpList.Length > 0){
			foreach(ScreenPopUp sp in screenPopUpList){
				NGUITools.SetActiveSelf (sp.gameObject, active);
			}
		}
	}
	
	public void setScaleAllPopUps(float scaleXYZ){
		if(screenPopUpList.Length > 0){
			foreach(ScreenPopUp sp in screenPopUpList){
				sp.gameObject.transform.localScale = new Vector3(scaleXYZ, scaleXYZ, scaleXYZ);
			}
		}
	}

	private ScreenPopUp getPopUp(ScreenPopUps spu){
		ScreenPopUp sp = null;
		if(screenPopUpList.Length > 0){
			foreach(ScreenPopUp p in screenPopUpList){
				if(p.GetComponent<ScreenPopUp>().type == spu){
					sp = p;
					break;
				}
			}
		}
		return sp;
	}
	//Notify
	private static void notify(string info){ Debug.Log( "ScreenPopUpManager: " + info ); }
}
