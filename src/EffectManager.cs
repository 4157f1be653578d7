/*
 * Prepares an explosion effect object. Awake sets the audio volume from the SE setting, scales the
 * frame count of HTSpriteSheet or HTExplosion by EffectVolume, and deactivates the object. Once
 * the object is activated, Update plays the sound a single time.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour {

	private bool isSEplayed;

	// Use this for initialization
	void Awake () {
		GameManager gmanager = GameManager.Inst;
		transform.GetComponent<AudioSource>().GetComponent<AudioSource>().volume = gmanager.SEVolume;

		HTSpriteSheet onepic = transform.GetComponent<HTSpriteSheet>();
		if(onepic){
			// With EffectVolume 0.5 and 16 frames the count becomes 9; with volume 0 it becomes 1.
			onepic.spriteCount = (int)(gmanager.EffectVolume * onepic.spriteCount) + 1;
		}else{
			HTExplosion multipic = transform.GetComponent<HTExplosion>();
			multipic.spriteCount = (int)(gmanager.EffectVolume * multipic.spriteCount) + 1;
		}

		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if(!GetComponent<AudioSource>().isPlaying && !isSEplayed){
			isSEplayed = true;
			GetComponent<AudioSource>().Play();
		}
	}
}
