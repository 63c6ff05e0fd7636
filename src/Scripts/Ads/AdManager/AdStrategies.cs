/*
 * Decides when to show an interstitial by counting pause clicks, app opens and game failures
 * against a threshold for each. Every increase runs updateStrategy, which checks the counters in
 * that order; the first one at its threshold triggers an ad, after which all three counters reset.
 * Only the app-open count is persisted, so it carries over between sessions while the other two
 * start at zero.
 */
using UnityEngine;

public class AdStrategies{
	
	private const int SHOW_INTERSTITIALS_PAUSE_CLICK = 4;
	private const int SHOW_INTERSTITIALS_APP_OPEN = 2;
	private const int SHOW_INTERSTITIALS_GAME_FAIL = 4;

	private const string KEY_INT_APP_OPEN = "KeyAppOpenForAds";

	private int countForPauseClick;
	private int countForAppOpen;
	private int countForGameFail;

	public AdStrategies(){
		reset ();
		loadData ();
	}

	//params
	public void increaseCountForPauseClick(){
		countForPauseClick ++;
		log("Count for pause click: " + countForPauseClick);
		updateStrategy ();
	}
	public void increaseCountForAppOpen(){
		countForAppOpen ++;
		log("Count for app open: " + countForAppOpen);
		updateStrategy ();
	}
	public void increaseCountForGameFail(){
		countForGameFail ++;
		log("Count for game fail: " + countForGameFail);
		updateStrategy ();
	}
	//params

	private void updateStrategy(){
		bool isShowAd = false;
		// Example: with a stored app-open count of 1, one more open makes it 2. An interstitial
		// shows, all counters reset, and saveData then stores 0.
		if(countForPauseClick >= SHOW_INTERSTITIALS_PAUSE_CLICK){
			countForPauseClick = 0;
			isShowAd = true;
		}else if (countForAppOpen >= SHOW_INTERSTITIALS_APP_OPEN ){
			countForAppOpen = 0;
			isShowAd = true;
		}else if (countForGameFail >= SHOW_INTERSTITIALS_GAME_FAIL){
			countForGameFail = 0;
			isShowAd = true;
		}

		if(isShowAd){
			showAd();
		}

		saveData ();
	}
	
	private void showAd(){
		AdManager.Instance.showInterstitial (true);
		reset ();
	}

	private void reset(){
		countForPauseClick = 0;
		countForAppOpen = 0;
		countForGameFail = 0;
	}

	private void saveData(){
		DB.saveDataInt (KEY_INT_APP_OPEN, countForAppOpen);
	}
	private void loadData(){
		countForAppOpen = DB.loadDataInt (KEY_INT_APP_OPEN);
	}

	private void log(string log){
		Debug.Log ("AdStrategies: " + log);
	}
}
