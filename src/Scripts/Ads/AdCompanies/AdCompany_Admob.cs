/*
 * Wraps the Google Mobile Ads banner. On Awake it creates a smart banner at the bottom of the
 * screen and loads it, and showBanner then shows or hides it. Every show call first goes through
 * checkActive, so setting isActive to false turns a call into a log line instead of an ad call.
 */
using UnityEngine;

public class AdCompany_Admob : MonoBehaviour, IAdCompany
{
	public bool isTest = false;
	public bool isPreloadAds = false;
	
	private GoogleMobileAds.Api.BannerView banner;
	public bool isActive = true;

	void Awake(){
		setUp();
	}

	public void setUp(){
		setActive(isActive);
		setAdmob ();

		setTest(isTest);
		setPreloadAds(isPreloadAds);
	}

	public void setAdmob(){
		const string adUnitId = "YOUR_ADMOB_BANNER_ID";

		// The banner is built once, in setUp, and showBanner dereferences it, so showBanner
		// depends on Awake having already run.
		banner = new GoogleMobileAds.Api.BannerView(adUnitId, GoogleMobileAds.Api.AdSize.SmartBanner, GoogleMobileAds.Api.AdPosition.Bottom);

		// Create an empty ad request, a test one in test mode.
		GoogleMobileAds.Api.AdRequest.Builder builder = new GoogleMobileAds.Api.AdRequest.Builder();
		// isTest is read here, before setUp calls setTest, so the inspector value alone decides
		// whether this request targets the simulator.
		if(isTest) builder.AddTestDevice(GoogleMobileAds.Api.AdRequest.TestDeviceSimulator);
		GoogleMobileAds.Api.AdRequest request = builder.Build();
		// Load the banner with the request.
		banner.LoadAd(request);
	}

	public void setTest(bool isTest){
		this.isTest = isTest;
	}

	public void setPreloadAds(bool isPreloadAds){
		this.isPreloadAds = isPreloadAds;
	}
	
	public void showBanner(bool isShow){
		if(checkActive()){
			if(isShow){
				banner.Show();
			}else{
				banner.Hide ();
			}
		}
	}
	public void showInterstitial(bool isShow){
		checkActive();
	}
	public void showVideo(bool isShow){
		checkActive();
	}
	public void showAppWall(bool isShow){
		checkActive();
	}
	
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
		Debug.Log ("AdCompany_Admob: " + info);
	}
}
