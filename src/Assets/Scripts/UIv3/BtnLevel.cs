/*
 * A level-select button. Each time it is enabled, it marks itself unlocked and fully opaque, or
 * locked and half transparent. A click on an unlocked button starts its level, restarts in level
 * mode, sets the game running and shows the gameplay UI.
 */
using UnityEngine;

public class BtnLevel : MonoBehaviour {
	public int levelNumber						= 1;
	
	private bool isLevelUncloked;
	
	private UIButton uiButton;
	private UISprite uiSprite;
	
	void Awake() {
		uiButton 				= gameObject.GetComponent<UIButton>();
		uiSprite 				= gameObject.GetComponent<UISprite>();
	}
	
	void OnEnable() {
		Debug.Log("ENABLING>>> LEVEL BUTTON " + levelNumber);
		
		// Levels already reached count as unlocked: with last level 3, buttons 1 to 3 open and
		// button 4 is dimmed.
		if(GameDataManager.Instance.gameData.playerLastAcheivedLevel >= levelNumber) {
			isLevelUncloked = true;
			
			uiSprite.alpha = 1.0f;
		}
		else {
			isLevelUncloked = false;
			
			uiSprite.alpha = 0.5f;
		}
	}
	
	void OnClick() {
		if(isLevelUncloked) {
			// start a level
			Managers.Instance.levelManager.startLevel(this.levelNumber);
			
			// start game
			Managers.Instance.gameStartManager.restartGame_Level_Mode();
			
			GameStateManager.Instance.setGameState(GameStateManager.GameStates.RUNNING);
			
			// set ui
			UIManager.Instance.setUI(UIManager.UIType.GAME_PLAY, true);
		}
	}
}
