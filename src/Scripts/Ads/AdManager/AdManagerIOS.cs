/*
 * iOS counterpart of AdManagerAndroid, built on the same sub-manager contract. log prefixes each
 * message with the class name, so console output shows which platform path ran.
 */
using UnityEngine;

public class AdManagerIOS : IAdSubManager
{
	public AdCompanies adCompanies;
	
	public AdManagerIOS(){
		setUp();
	}

	public void setUp(){

	}

	public void showBanner(bool isActive){
		
	}
	public void showInterstitial(bool isActive){

	}
	public void showAppWall(bool isActive){
		
	}
	public void showVideo(bool isActive){
		
	}
	public void onVideoCompleted(){
		
	}
	public void log(string info){
		Debug.Log ("AdManagerIOS: " + info);
	}
}
