// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): BannerView, a banner ad in a
// fixed screen position. Nothing is shown; a load request is logged.
using UnityEngine;

namespace GoogleMobileAds.Api {
	public class BannerView {
		string adUnitId;
		AdSize adSize;
		AdPosition position;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
			this.adUnitId = adUnitId;
			this.adSize = adSize;
			this.position = position;
		}

		public void LoadAd(AdRequest request) {
			Debug.Log("BannerView: ad requested (" + adUnitId + ", " + adSize + ", " + position + ")");
		}
	}
}
