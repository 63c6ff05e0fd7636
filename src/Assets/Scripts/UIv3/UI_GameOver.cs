/*
 * Refreshes the game-over labels every frame from the shared game data. They show the current
 * run's best speed, distance, best drift time and collected objects beside the all-time bests.
 * Speeds are shown as whole numbers, and distances and drift times with one decimal, so a speed of
 * 87.6 reads "88 kph" and a distance of 2.34 reads "2.3 km".
 */
using UnityEngine;

public class UI_GameOver : MonoBehaviour {
	public UILabel lblCurrentBestSpeed;
	public UILabel lblCurrentDistance;	
	public UILabel lblCurrentBestDrift;	
	public UILabel lblCurrentFlag;
	
	public UILabel lblBestSpeed;
	public UILabel lblBestDistane;	
	public UILabel lblBestFlag;
	public UILabel lblBestDrift;
	
	void Update() {
		lblCurrentBestSpeed.text 		= GameDataManager.Instance.gameData.currentBestSpeed.ToString("0") + " kph";
		lblCurrentDistance.text 		= GameDataManager.Instance.gameData.currentDistance.ToString("0.0") + " km";
		lblCurrentBestDrift.text 		= GameDataManager.Instance.gameData.curretnBestDriftTime.ToString("0.0") + " sec";

		lblCurrentFlag.text 			= GameDataManager.Instance.gameData.currentObjectCollected.ToString();
		
		lblBestSpeed.text 				= GameDataManager.Instance.gameData.bestSpeed.ToString("0") + " kph";
		lblBestDistane.text 			= GameDataManager.Instance.gameData.bestDistance.ToString("0.0") + " km";			
		lblBestFlag.text 				= GameDataManager.Instance.gameData.bestObjectCollected.ToString();
		lblBestDrift.text 				= GameDataManager.Instance.gameData.bestDriftTime.ToString("0.0") + " sec";
	}
}
