// Stand-in for the GoogleMobileAd plug-in: the static entry point for interstitials and banners.
// Nothing is shown; every call is logged and the state it reports follows the calls. A requested
// interstitial loads on the next engine frame (through a hidden object kept across scenes), so
// OnInterstitialLoaded is raised after LoadInterstitialAd has returned.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GoogleMobileAd {
	public static event Action OnInterstitialLoaded;
	public static event Action OnInterstitialOpened;

	static int lastBannerId;
	static Dictionary<int, GoogleMobileAdBanner> banners = new Dictionary<int, GoogleMobileAdBanner>();
	static Runner runner;

	class Runner : MonoBehaviour {
		public bool loading, loaded;

		void Update() {
			if (loading) {
				loading = false;
				loaded = true;
				Debug.Log("GoogleMobileAd: interstitial loaded");
				if (OnInterstitialLoaded != null) {
					OnInterstitialLoaded();
				}
			}
		}
	}

	public static void LoadInterstitialAd() {
		// Also made again when an engine reset has destroyed it.
		if (runner == null) {
			GameObject go = new GameObject("GoogleMobileAd");
			UnityEngine.Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<Runner>();
		}
		runner.loading = true;
		Debug.Log("GoogleMobileAd: interstitial requested");
	}

	public static void ShowInterstitialAd() {
		if (runner == null || !runner.loaded) {
			Debug.Log("GoogleMobileAd: no interstitial loaded, nothing shown");
			return;
		}
		runner.loaded = false;
		Debug.Log("GoogleMobileAd: interstitial shown");
		if (OnInterstitialOpened != null) {
			OnInterstitialOpened();
		}
	}

	public static GoogleMobileAdBanner CreateAdBanner(int x, int y, GADBannerSize size) {
		return AddBanner("at (" + x + ", " + y + ")", size);
	}

	public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size) {
		return AddBanner("at " + anchor, size);
	}

	static GoogleMobileAdBanner AddBanner(string where, GADBannerSize size) {
		GoogleMobileAdBanner banner = new GoogleMobileAdBanner(++lastBannerId);
		banners[banner.id] = banner;
		Debug.Log("GoogleMobileAd: banner " + banner.id + " created " + where + ", " + size + ", loaded and shown");
		return banner;
	}

	public static void DestroyBanner(int id) {
		GoogleMobileAdBanner banner;
		if (banners.TryGetValue(id, out banner)) {
			banners.Remove(id);
			banner.Destroyed();
			Debug.Log("GoogleMobileAd: banner " + id + " destroyed");
		} else {
			Debug.Log("GoogleMobileAd: no banner " + id + " to destroy");
		}
	}
}
