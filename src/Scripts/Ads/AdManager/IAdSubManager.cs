/*
 * Lists the calls an ad network's manager answers: setup, showing each ad kind, video completion
 * and logging.
 */
using UnityEngine;

public interface IAdSubManager
{
	void setUp();
	
	void showBanner(bool isActive);
	void showInterstitial(bool isActive);
	void showAppWall(bool isActive);
	void showVideo(bool isActive);
	void onVideoCompleted();
	
	void log(string info);
}
