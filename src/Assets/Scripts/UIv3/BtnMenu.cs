/*
 * Routes a menu button's click to one action chosen by its type. Start actions first set the
 * shared game play mode and then restart the game for that mode. Replay ends the current game and
 * restarts whatever mode is still stored. The other actions move the shared game state between
 * HOME, RUNNING and PAUSED and show the matching UI screen, and back picks resume or home from the
 * current state.
 */
using UnityEngine;

public class BtnMenu : MonoBehaviour {
	public enum Type {HOME, START_FREE, START_CHALLENGE, START_LEVELS, START_SPECIAL, 
		REPLAY, RESUME, PAUSE, 
		RATE, NEXT, SETTINGS, SETTINGS_FROM_GAMEPLAY, BACK, MAP,
		START_PARKING, START_TRAFFIC};
	
	public BtnMenu.Type type;

	void OnClick() {
		switch (type) {
			case BtnMenu.Type.HOME:
				doHome();
			break;
			case BtnMenu.Type.START_FREE:
				doStartFree();
			break;
			case BtnMenu.Type.START_CHALLENGE:
				doStartChallenge();
			break;
			case BtnMenu.Type.START_LEVELS:
				doStartLevels();
			break;
			case BtnMenu.Type.START_SPECIAL:
				doStartSpecial();
			break;
			case BtnMenu.Type.START_PARKING:
				doStartParking();
			break;
			case BtnMenu.Type.START_TRAFFIC:
				doStartTraffic();
			break;
			case BtnMenu.Type.REPLAY:
				doReplay();
			break;
			case BtnMenu.Type.RESUME:
				doResume();
			break;
			case BtnMenu.Type.PAUSE:
				doPause();
			break;
			case BtnMenu.Type.RATE:
				doRate();
			break;
			case BtnMenu.Type.NEXT:
				doNext();
			break;
			case BtnMenu.Type.SETTINGS:
				doSettings();
			break;
			case BtnMenu.Type.SETTINGS_FROM_GAMEPLAY:
				doSettingsFromGamePlay();
			break;
			case BtnMenu.Type.BACK:
				doBack();
			break;
			case BtnMenu.Type.MAP:
				doMap();
			break;
			default:
			break;
		}
	}
	
	/// <summary>
	/// The mode is cleared to NONE here, so a later replay would match no mode and would only end
	/// the game.
	/// </summary>
	void doHome() {

		GameStateManager.Instance.gamePlayMode = GameStateManager.GamePlayMode.NONE;
		GameStateManager.Instance.setGameState(GameStateManager.GameStates.HOME);
		Managers.Instance.gameEndManager.gameEndedByUser();
		UIManager.Instance.setUI(UIManager.UIType.MAIN_MENU_HOME, true);
	}
	
	/// <summary>
	/// Start actions set no game state or UI here, unlike BtnLevel, which sets RUNNING and the
	/// gameplay UI after restarting.
	/// </summary>
	void doStartFree() {
		GameStateManager.Instance.gamePlayMode = GameStateManager.GamePlayMode.FREE_MODE;
		Managers.Instance.gameStartManager.restartGame_Free_Mode();
	}
	
	void doStartChallenge() {
		GameStateManager.Instance.gamePlayMode = GameStateManager.GamePlayMode.CHALLENGE_MODE;
		Managers.Instance.gameStartManager.restartGame_Challenge_Mode();
	}
	
	void doStartLevels() {
		GameStateManager.Instance.gamePlayMode = GameStateManager.GamePlayMode.LEVEL_MODE;
		Managers.Instance.gameStartManager.restartGame_Level_Mode();
	}
	
	void doStartSpecial() {
		GameStateManager.Instance.gamePlayMode = GameStateManager.GamePlayMode.SPECIAL_MODE;
		Managers.Instance.gameStartManager.restartGame_Special_Mode();
	}
	
	void doStartParking() {
		GameStateManager.Instance.gamePlayMode = GameStateManager.GamePlayMode.PARKING_MODE;
		Managers.Instance.gameStartManager.restartGame_Parking_Mode();
	}
	
	void doStartTraffic() {
		GameStateManager.Instance.gamePlayMode = GameStateManager.GamePlayMode.TRAFFIC_MODE;
		Managers.Instance.gameStartManager.restartGame_Traffic_Mode();
	}
	
	/// <summary>
	/// Ends the current game first, then restarts using the mode still stored. NONE, or any mode
	/// not listed, ends the game without restarting.
	/// </summary>
	void doReplay() {
		Managers.Instance.gameEndManager.gameEndedByUser();
		
		if(GameStateManager.Instance.gamePlayMode == GameStateManager.GamePlayMode.FREE_MODE) {
			doStartFree();
		}
		else if(GameStateManager.Instance.gamePlayMode == GameStateManager.GamePlayMode.CHALLENGE_MODE) {
			doStartChallenge();
		}
		else if(GameStateManager.Instance.gamePlayMode == GameStateManager.GamePlayMode.LEVEL_MODE) {
			doStartLevels();
		}
		else if(GameStateManager.Instance.gamePlayMode == GameStateManager.GamePlayMode.PARKING_MODE) {
			doStartParking();
		}
		else if(GameStateManager.Instance.gamePlayMode == GameStateManager.GamePlayMode.SPECIAL_MODE) {
			doStartSpecial();
		}
		else if(GameStateManager.Instance.gamePlayMode == GameStateManager.GamePlayMode.TRAFFIC_MODE) {
			doStartTraffic();
		}
	}
	
	void doResume() {
		GameStateManager.Instance.setGameState(GameStateManager.GameStates.RUNNING);
		UIManager.Instance.setUI(UIManager.UIType.GAME_PLAY, true);
	}
	
	/// <summary>
	/// Besides pausing, each pause click is counted by the ad strategies.
	/// </summary>
	void doPause() {
		GameStateManager.Instance.setGameState(GameStateManager.GameStates.PAUSED);
		UIManager.Instance.setUI(UIManager.UIType.MAIN_MENU_PAUSE, true);
        
        AdManager.Instance.adStrategies.increaseCountForPauseClick();
	}
	
	void doNext() {
		
	}
	
	/// <summary>
	/// Back resumes gameplay if the state is paused and goes home otherwise. Settings opened from
	/// gameplay set PAUSED, so back returns to the game, while settings from the home menu set
	/// HOME.
	/// </summary>
	void doBack() {
		if(GameStateManager.Instance.currentGameState == GameStateManager.GameStates.PAUSED) {
			doResume();
		}
		else {
			doHome();
		}
		
		// save modded car drift level
		Managers.Instance.playerCarSettings.updateDriftLevelForStartBugFix(); 
	}
	
	void doRate() {
		App.openAppStore();
	}
	
	void doSettings() {
		GameStateManager.Instance.setGameState(GameStateManager.GameStates.HOME);
		UIManager.Instance.setUI(UIManager.UIType.MAIN_MENU_SETTINGS, true);
	}
	
	void doSettingsFromGamePlay() {
		GameStateManager.Instance.setGameState(GameStateManager.GameStates.PAUSED);
		UIManager.Instance.setUI(UIManager.UIType.MAIN_MENU_SETTINGS, true);
	}
	
	/// <summary>
	/// The map also pauses the game, so back from the map resumes play.
	/// </summary>
	void doMap() {
		GameStateManager.Instance.setGameState(GameStateManager.GameStates.PAUSED);
		UIManager.Instance.setUI(UIManager.UIType.MAIN_MENU_MAP, true);
	}
}
