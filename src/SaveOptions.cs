/*
 * Writes the current GameManager options to PlayerPrefs when clicked.
 */
using UnityEngine;

public class SaveOptions : MonoBehaviour {
	private GameManager gmanager;
	
	void Start () {
		gmanager = GameManager.Inst;
	}
	
	void OnClick() {
		// Sliders and checkboxes change GameManager live; nothing here is saved until this click.
		PlayerPrefs.SetFloat("BGMVolume", gmanager.BGMVolume);
		PlayerPrefs.SetFloat("SEVolume", gmanager.SEVolume);
		PlayerPrefs.SetFloat("EffectVolume", gmanager.EffectVolume);
		
		// The toggle options are 0/1 values, so they are stored as ints, while volumes and speeds
		// are stored as floats.
		PlayerPrefs.SetInt("ShadowVolume", gmanager.ShadowVolume);
		PlayerPrefs.SetInt("LanguageID", gmanager.LanguageID);
		
		PlayerPrefs.SetFloat("HspeedVolume", gmanager.HspeedVolume);
		PlayerPrefs.SetInt("HspeedIsNormal", gmanager.HspeedIsNormal);
		PlayerPrefs.SetFloat("VspeedVolume", gmanager.VspeedVolume);
		PlayerPrefs.SetInt("VspeedIsNormal", gmanager.VspeedIsNormal);
		
		PlayerPrefs.SetInt("CameraVolume", gmanager.CameraVolume);
	}
}
