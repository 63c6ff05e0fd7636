/*
 * Rewrites the win screen's labels every frame with the run's best speed in whole kph and its
 * distance in km to one decimal.
 */
using UnityEngine;

public class UI_GameWin : MonoBehaviour {
	public UILabel lblCurrentBestSpeed;
	public UILabel lblCurrentDistance;
	
	void Update() {
		lblCurrentBestSpeed.text 		= GameDataManager.Instance.gameData.currentBestSpeed.ToString("0") + " kph";
		lblCurrentDistance.text 		= GameDataManager.Instance.gameData.currentDistance.ToString("0.0") + " km";
	}
}
