/*
 * Starts a RevMob session on Awake and serves fullscreen interstitials through it. With preloading
 * on, one fullscreen ad is created ahead of time and replaced right after it is shown, so the next
 * call has an ad ready. With preloading off, each call asks RevMob to fetch and show an ad.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdCompany_Revmob : MonoBehaviour, IAdCompany
{
	/// <summary>
	/// These app IDs are keyed by platform name and passed whole to RevMob.Start.
	/// </summary>
	private static readonly Dictionary<string,string> REVMOB_APP_IDS = new Dictionary<string,string>()
	{
		{"Android", "YOUR_REVMOB_APP_ID_ANDROID"},
		{"IOS", "YOUR_REVMOB_APP_ID_IOS"}
	};
	
	public RevMob revmob;
	public bool isTest = false;
	public bool isPreloadAds = false;

	private RevMobFullscreen preLoadedFullScreen;
	private RevMobBanner preLoadedBanner;
	public bool isActive = true;
	
	void Awake(){
		setUp();
	}

	public void setUp(){
		setActive(isActive);
		revmob = RevMob.Start(REVMOB_APP_IDS, "AdCompany_Revmob");
		// Both calls run only when the inspector flag is true, so a false value leaves RevMob's
		// testing mode as Start left it.
		if(isTest) setTest(isTest);
		if(isPreloadAds) setPreloadAds(isPreloadAds);
	}
	public void setTest(bool isTest){
		this.isTest = isTest;
		if(isTest){
			revmob.SetTestingMode(RevMob.Test.WITH_ADS);
		}
		else{
			revmob.SetTestingMode(RevMob.Test.DISABLED);
		}
	}
	public void setPreloadAds(bool isPreloadAds){
		this.isPreloadAds = isPreloadAds;

		if(isPreloadAds){
			preLoadedFullScreen = revmob.CreateFullscreen();
		}
	}
	
	public void showBanner(bool isShow){
	}
	public void showInterstitial(bool isShow){
		if(isShow && checkActive()){
			if(isPreloadAds  && preLoadedFullScreen != null){
				preLoadedFullScreen.Show();
				preLoadedFullScreen = revmob.CreateFullscreen();
			}else{
				revmob.ShowFullscreen();
			}
		}
	}
	public void showVideo(bool isShow){}
	public void showAppWall(bool isShow){}
	
	public void setActive(bool isActive){
		this.isActive = isActive;
	}
	public bool checkActive(){
		if(isActive){
			return true;
		}else{
			log ("This ad company manager is NOT active");
			return false;
		}
	}
	
	public void log(string info){
		Debug.Log ("AdCompany_Revmob: " + info);
	}
}
