// Stand-in for the RevMob ads plug-in (an ad service, not rebuilt): logs what it would load or show.
using System.Collections.Generic;
using UnityEngine;

public class RevMob {
	public enum Test { DISABLED, WITH_ADS }

	/// <summary>
	/// appIds are ignored here, unlike the plug-in.
	/// </summary>
	public static RevMob Start(Dictionary<string, string> appIds, string gameObjectName) {
		Debug.Log("RevMob: started for " + gameObjectName);
		return new RevMob();
	}

	public void SetTestingMode(Test test) { Debug.Log("RevMob: testing mode " + test); }
	public RevMobFullscreen CreateFullscreen() { Debug.Log("RevMob: loading fullscreen"); return new RevMobFullscreen(); }
	public void ShowFullscreen() { Debug.Log("RevMob: showing fullscreen"); }
}

public class RevMobFullscreen {
	public void Show() { Debug.Log("RevMob: showing preloaded fullscreen"); }
}

public class RevMobBanner {
}
