// Stand-in for the Google Mobile Ads plug-in (an ad service, not rebuilt): logs what it would load,
// show or hide.
using UnityEngine;

namespace GoogleMobileAds.Api {
	public enum AdPosition { Bottom }

	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest {
		public const string TestDeviceSimulator = "SIMULATOR";

		internal bool isTest;

		public class Builder {
			private readonly AdRequest request = new AdRequest();

			/// <summary>
			/// The device id is ignored, and only a test flag is set. The real builder adds the id
			/// to the request's list of test devices.
			/// </summary>
			public Builder AddTestDevice(string deviceId) { request.isTest = true; return this; }
			public AdRequest Build() { return request; }
		}
	}

	public class BannerView {
		private readonly string adUnitId;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request) {
			Debug.Log("GoogleMobileAds: loading " + (request.isTest ? "test " : "") + "banner " + adUnitId);
		}
		public void Show() { Debug.Log("GoogleMobileAds: showing banner " + adUnitId); }
		public void Hide() { Debug.Log("GoogleMobileAds: hiding banner " + adUnitId); }
	}
}
