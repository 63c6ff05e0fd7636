/*
 * Hides itself at start on every platform except Android and the desktop editors; a click opens
 * the fixed store page URL.
 */
using UnityEngine;

public class BtnTryNewGame : MonoBehaviour {
	public const string TRY_GAME_URL = "https://play.google.com/store/apps/details?id=com.example.cardrivegame";
	
	void Start() {
		if(Application.platform != RuntimePlatform.Android
			&& Application.platform != RuntimePlatform.OSXEditor
			&& Application.platform != RuntimePlatform.WindowsEditor) {
			
			gameObject.SetActive(false);
		}
	}
	
	void OnClick() {
		Application.OpenURL(TRY_GAME_URL);
	}	
}
