using UnityEngine;

/// <summary>
/// Loads an interstitial through AdMob and shows it once it is ready.
/// </summary>
public class _AdMobInterstitial : MonoBehaviour {
	public bool isShowed;

	private static _AdMobInterstitial inst = null;
	public static _AdMobInterstitial Inst {
		get { return inst; }
	}

	void Awake () {
		// The newest one is the one the buttons wait for.
		inst = this;
	}

	void Start () {
		AdMob.Inst.Interstitial_Load();
	}

	void Update () {
		if(!isShowed && AdMob.Inst.Interstitial_isReady){
			AdMob.Inst.Interstitial_Show();
			isShowed = true;
		}
	}
}
