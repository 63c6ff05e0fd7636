/*
 * On click, spends the crash allowance cost from the saved total money if the money covers it and
 * adds one allowance, then updates the cost and saves. Otherwise it only logs.
 */
using UnityEngine;

public class BtnBuyCrashAllowance : MonoBehaviour {
	void OnClick() {
		int totalMoney 		= GameDataManager.Instance.gameData.totalMoney;

		if(totalMoney - GameDataManager.Instance.gameData.CRASH_ALLOWANCE_COST >= 0) {
			GameDataManager.Instance.gameData.totalMoney -= GameDataManager.Instance.gameData.CRASH_ALLOWANCE_COST;
			GameDataManager.Instance.gameData.playerCrashAllowance++;
			
			// update db values and run the next cost value
			DatabaseManager.Instance.updateCrashAllowanceCost();
			DatabaseManager.Instance.saveGame();
		}
		else {
			Debug.Log("Not enough money!");	
		}
	}
}
