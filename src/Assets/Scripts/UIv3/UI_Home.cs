/*
 * Refreshes the home screen's all-time best speed, distance, collected objects and drift time
 * every frame from the shared game data.
 */
using UnityEngine;

public class UI_Home : MonoBehaviour {
	public UILabel lblTotalMoney;
	public UILabel lblTotalScore;
	public UILabel lblTotalDistance;
	
	public UILabel lblBestSpeed;
	public UILabel lblBestDistane;	
	public UILabel lblBestFlag;
	public UILabel lblBestDrift;
	
	public UILabel lblPlayerCrashAllowance;
	public UILabel lblPlayerCrashAllowanceCost;
	
	public UILabel lblChaseStage;
	
	void Update() {
		// Speed is rounded to a whole number, so 143.7 reads "144 kph", while distance and drift
		// time keep one decimal.
		lblBestSpeed.text 						= GameDataManager.Instance.gameData.bestSpeed.ToString("0") + " kph";
		lblBestDistane.text 					= GameDataManager.Instance.gameData.bestDistance.ToString("0.0") + " km";			
		lblBestFlag.text 						= GameDataManager.Instance.gameData.bestObjectCollected.ToString();
		lblBestDrift.text 						= GameDataManager.Instance.gameData.bestDriftTime.ToString("0.0") + " sec";
		
	}
}
