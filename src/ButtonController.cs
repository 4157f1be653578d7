/*
 * Handles a menu button. A click plays a sound and shows the loading overlay, then loads SceneName
 * once the sound stops; the special name "EXIT" quits the application instead.
 */
using UnityEngine;

public class ButtonController : MonoBehaviour {
	
	public string SceneName;
	
	public GameObject interstitialAd;
	
	bool isStart;
	
	// Update is called once per frame
	void Update () {
		if((!GetComponent<AudioSource>().isPlaying) && (isStart)){
			// CompareTo is case-sensitive here, so "exit" would be treated as a scene name.
			if(SceneName.CompareTo("EXIT")==0){
				Application.Quit();
			}else{
				Application.LoadLevel(SceneName);
			}
		}
	}
	
	void OnClick() {
		// Repeat clicks are ignored once started.
		if(isStart){return;}
		
		if(interstitialAd){
			Instantiate(interstitialAd);
		}
		
		Loading.Inst.StartLoading();
		
		GetComponent<AudioSource>().volume = GameManager.Inst.SEVolume;
		GetComponent<AudioSource>().Play();
		isStart = true;
	}
}
