/*
 * Links option sliders to GameManager values. Start copies the stored value into the slider, and
 * Update writes the slider value back every frame. The values are saved only when SaveOptions is
 * clicked.
 */
using UnityEngine;

public class SlidebarManager : MonoBehaviour {
	public enum SliderType {
		BGM,
		SE,
		EFFECT,
		HSPEED,
		VSPEED
	}
	public SliderType typeID;
	
	private UISlider slider;
	
	private GameManager gmanager;
	
	// Use this for initialization
	void Start () {
		gmanager = GameManager.Inst;
		slider = GetComponent<UISlider>();
		
		// Loads the initial position, so the first Update writes back the same value instead of
		// the slider's default.
		switch(typeID){
			case SliderType.BGM:
				slider.value = gmanager.BGMVolume;
				break;
			case SliderType.SE:
				slider.value = gmanager.SEVolume;
				break;
			case SliderType.EFFECT:
				slider.value = gmanager.EffectVolume;
				break;
			case SliderType.HSPEED:
				slider.value = gmanager.HspeedVolume;
				break;
			case SliderType.VSPEED:
				slider.value = gmanager.VspeedVolume;
				break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Copying every frame keeps GameManager in step with the slider while it is dragged.
		switch(typeID){
			case SliderType.BGM:
				gmanager.BGMVolume = slider.value;
				break;
			case SliderType.SE:
				gmanager.SEVolume = slider.value;
				break;
			case SliderType.EFFECT:
				gmanager.EffectVolume = slider.value;
				break;
			case SliderType.HSPEED:
				gmanager.HspeedVolume = slider.value;
				break;
			case SliderType.VSPEED:
				gmanager.VspeedVolume = slider.value;
				break;
		}
	}
}
