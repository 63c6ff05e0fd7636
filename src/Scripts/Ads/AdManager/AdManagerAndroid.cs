/*
 * Routes Android ad requests to particular networks: banners go to the Admob wrapper and
 * interstitials to the RevMob one. App wall and video requests, and requests to hide an
 * interstitial, only write a log line.
 */
using UnityEngine;

public class AdManagerAndroid : IAdSubManager
{
	/// <summary>
	/// AdManager assigns this right after construction. Every banner call and every interstitial
	/// show dereferences it.
	/// </summary>
	public AdCompanies adCompanies;
	
	public AdManagerAndroid(){
		setUp();
	}

	public void setUp(){

	}
	
	public void showBanner(bool isActive){
		if(isActive){
			log ("Showing banner");
			adCompanies.admob.showBanner(true);
		}else{
			log ("Hiding banner");
			adCompanies.admob.showBanner(false);
		}
	}
	public void showInterstitial(bool isActive){
		if(isActive){
			adCompanies.revmob.showInterstitial(true);
			log ("Showing Interstitial");
		}else{
			log ("Hiding Interstitial");
		}
	}
	public void showAppWall(bool isActive){
		if(isActive){
			log ("Showing app wall");
		}else{
			log ("Hiding appw all");
		}
	}
	public void showVideo(bool isActive){
		if(isActive){
			log ("Showing video");
		}else{
			log ("Hiding video");
		}
	}
	public void onVideoCompleted(){
		
	}
	
	public void log(string info){
		Debug.Log ("AdManagerAndroid: " + info);
	}
}
