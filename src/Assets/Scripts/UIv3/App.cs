/*
 * Opens the game's store page by passing BtnTryNewGame's address to Application.OpenURL.
 */
using UnityEngine;

public class App {
	public static void openAppStore() {
		Application.OpenURL(BtnTryNewGame.TRY_GAME_URL);
	}
}
