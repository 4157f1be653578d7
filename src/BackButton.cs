/*
 * Handles a back button. A click plays a sound and shows the loading overlay; once the sound ends,
 * and any interstitial reports it was shown, the button loads the target scene, restarting the
 * root menu music first if asked.
 */
using UnityEngine;

public class BackButton : MonoBehaviour {
	public string BackStageName;
	public bool isRestartBGM;
	public GameObject interstitialAd;
	
	bool isStart;
	
	GameManager gmanager;
	
	// Use this for initialization
	void Start () {
		gmanager = GameManager.Inst;
	}
	
	// Update is called once per frame
	void Update () {
		// Runs only after OnClick has set isStart, so the scene change waits for the whole click
		// sound to finish.
		if((!GetComponent<AudioSource>().isPlaying) && (isStart)){
			// With no interstitial prefab set, the ad check is skipped; otherwise the button keeps
			// waiting until the interstitial singleton reports it was shown.
			if((!interstitialAd) || _AdMobInterstitial.Inst.isShowed){
				if(isRestartBGM){
					gmanager.PlaytBGM(GameManager.BGM.RootMenu);
				}
				Application.LoadLevel(BackStageName);
			}
		}
	}
	
	void OnClick(){
		// Later clicks are ignored, so the ad, the overlay and the sound start only once.
		if(isStart){return;}
		
		if(interstitialAd){
			Instantiate(interstitialAd);
		}
		
		Loading.Inst.StartLoading();
		
		GetComponent<AudioSource>().volume = gmanager.SEVolume;
		GetComponent<AudioSource>().Play();
		isStart = true;
	}
}
