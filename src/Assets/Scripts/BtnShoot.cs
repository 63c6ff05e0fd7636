/*
 * On click fires the shared turret, passing true in free mode and false in challenge mode, and
 * does nothing in any other mode.
 */
using UnityEngine;

public class BtnShoot : MonoBehaviour {
	
	void OnClick() {
		if(GameStateManager.Instance.gamePlayMode == GameStateManager.GamePlayMode.FREE_MODE) {
			Managers.Instance.turret.shoot(true);	
		}
		else if(GameStateManager.Instance.gamePlayMode == GameStateManager.GamePlayMode.CHALLENGE_MODE) {
			Managers.Instance.turret.shoot(false);	
		}
	}
}
