using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdMob : MonoBehaviour
{

	public string AndroidBannerId;
	public string AndroidInterstitialId;
	public string IOSBannerId;
	public string IOSInterstitialId;
	
	// It is possible to have multiple banners simultaniously, but they need to be at diffenet positions (e.g top-left, bottom-right, ...)
	// In this example we have 10 available positions
	private bool[] isBannerCreated = new bool[10];
	private GoogleMobileAdBanner[] _AdBanner = new GoogleMobileAdBanner[10];

	public enum BannerSize {BANNER = 1, SMART_BANNER = 2, FULL_BANNER = 3, LEADERBOARD = 4, MEDIUM_RECTANGLE = 5};
	public int UnityAdsRate = 100;
	
	private static AdMob inst = null;
	public static AdMob Inst
	{
		get {
			return inst;
		}
	}
	
	void Awake() {
		// Only the first instance becomes Inst; later ones do not replace it.
		if (inst == null) {
			inst = this;
		}
	}


	

	#region user-methods

	void Start ()
	{
		// A later copy (its scene opened again) removes itself, so there is one banner view.
		if (inst != this) {
			Destroy(gameObject);
			return;
		}
		// Keeps this object, and so Inst, alive across scene loads.
		DontDestroyOnLoad(gameObject);

		for (int i=0; i<10; i++)
		{
			isBannerCreated[i] = false;
		}
		GoogleMobileAd.OnInterstitialLoaded += OnInterstisialsLoaded;
		GoogleMobileAd.OnInterstitialOpened += OnInterstisialsOpen;

		string id = "YOUR_ADMOB_BANNER_UNIT_ID";

		m_bannerView = new BannerView(id, AdSize.Banner, AdPosition.Top);
		
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();

		// Load the banner with the request.
		m_bannerView.LoadAd(request);
	}

	#region INTERSTITIALS

	private bool IsInterstisialsAdReady = false;  // for custom   
	private BannerView m_bannerView;

	InterstitialAd m_interstitialAd;

	void OnInterstisialsLoaded() {       // for custom
		IsInterstisialsAdReady = true;
	}
	
	void OnInterstisialsOpen() {         // for custom
		IsInterstisialsAdReady = false;
	}
	
	/// <summary>
	/// Ready stays false until OnInterstisialsLoaded runs for this load.
	/// </summary>
	public void Interstitial_Load() {
		GoogleMobileAd.LoadInterstitialAd();
		IsInterstisialsAdReady = false;}
	
	public void Interstitial_Show() {
		GoogleMobileAd.ShowInterstitialAd();
	}
	
	public bool Interstitial_isReady {
		get {return IsInterstisialsAdReady;} // for custom
	}
	
	#endregion INTERSTITIALS
	
	#region BANNERS

	public void Banner_CustomPos(int index, int x, int y, BannerSize bsize)
	{
		// Each index from 0 to 9 holds at most one banner; calls for an index in use until
		// Banner_Destroy do nothing.
		if (isBannerCreated[index] == false)
		{
			isBannerCreated[index] = true;
			_AdBanner[index] = GoogleMobileAd.CreateAdBanner(x, y, (GADBannerSize)bsize);
		}
	}
	
	public void Banner_FixedPos(int index, TextAnchor anchor, BannerSize bsize)
	{
		if (isBannerCreated[index] == false)
		{
			isBannerCreated[index] = true;
			_AdBanner[index] = GoogleMobileAd.CreateAdBanner(anchor, (GADBannerSize)bsize);
		}
	}
	
	/// <summary>
	/// The index must be 0 to 9 and already filled by Banner_CustomPos or Banner_FixedPos.
	/// </summary>
	public bool Banner_isLoaded(int index) {
		return _AdBanner[index].IsLoaded;}
	
	public bool Banner_isOnScreen(int index) {
		return _AdBanner[index].IsOnScreen;}
	
	public void Banner_Hide(int index) {
		_AdBanner[index].Hide();}
	
	public void Banner_Show(int index) {
		_AdBanner[index].Show();}
	
	public void Banner_Refresh(int index) {
		_AdBanner[index].Refresh();}
	
	public void Banner_Destroy(int index) {
		GoogleMobileAd.DestroyBanner(_AdBanner[index].id);
		isBannerCreated[index] = false;}
	
	#endregion BANNERS


	#endregion user-methods


	public void ShowUnityAd()
	{
		// Range(0,100) returns 0 to 99, so the default of 100 always passes and 50 passes 50 times
		// in 100.
		int rate = UnityEngine.Random.Range(0,100);
		if (rate < UnityAdsRate)
		{
				if (Advertisement.IsReady())
				{
					// Audio is muted only once an ad is ready to show.
					GameManager.Inst.AudioObject.SetActive(false);

					var options = new ShowOptions {
						resultCallback = HandleShowResult
					};
					Advertisement.Show(null, options);
				}
		}
	}

	

	#region Unity Methods

	void HandleShowResult(ShowResult result)
	{
		// Runs for Finished, Skipped and Failed alike, so audio comes back after every ad that was
		// shown.
		GameManager.Inst.AudioObject.SetActive(true);

		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}

	#endregion


}
