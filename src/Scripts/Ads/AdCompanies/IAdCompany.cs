/*
 * Common contract that each ad network wrapper implements, so managers can call the show, test and
 * activation methods the same way.
 */
using UnityEngine;

public interface IAdCompany
{
	void setUp();
	void setTest(bool isTest);
	void setPreloadAds(bool isPreloadAds);
	
	void showBanner(bool isShow);
	void showInterstitial(bool isShow);
	void showVideo(bool isShow);
	void showAppWall(bool isShow);
	
	void setActive(bool isActive);
	bool checkActive();
}
