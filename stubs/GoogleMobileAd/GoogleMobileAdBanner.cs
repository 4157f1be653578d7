// Stand-in for the GoogleMobileAd plug-in: GoogleMobileAdBanner, one banner made by
// GoogleMobileAd.CreateAdBanner. It loads and shows at once; Hide and Show switch IsOnScreen,
// and after GoogleMobileAd.DestroyBanner it is neither loaded nor on screen. Calls are logged.
using UnityEngine;

public class GoogleMobileAdBanner {
	public int id { get; private set; }
	public bool IsLoaded { get; private set; }
	public bool IsOnScreen { get; private set; }

	internal GoogleMobileAdBanner(int id) {
		this.id = id;
		IsLoaded = true;
		IsOnScreen = true;
	}

	internal void Destroyed() {
		IsLoaded = false;
		IsOnScreen = false;
	}

	public void Hide() {
		IsOnScreen = false;
		Debug.Log("GoogleMobileAdBanner " + id + ": hidden");
	}

	public void Show() {
		IsOnScreen = IsLoaded;
		Debug.Log("GoogleMobileAdBanner " + id + (IsLoaded ? ": shown" : ": destroyed, not shown"));
	}

	public void Refresh() {
		Debug.Log("GoogleMobileAdBanner " + id + (IsLoaded ? ": refreshed" : ": destroyed, not refreshed"));
	}
}
