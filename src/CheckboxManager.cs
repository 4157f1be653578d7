/*
 * Handles toggle buttons on the options screen. Each option is stored in GameManager as 0 or 1 and
 * flipped on click. The child label is then pointed at the text entry GameManager reports for the
 * new state, and a language change also refreshes every tagged label on the screen.
 */
using UnityEngine;

public class CheckboxManager : MonoBehaviour {
	/// <summary>
	/// Selects which GameManager setting a checkbox flips and labels.
	/// </summary>
	public enum CheckboxTyte {
		SHADOW,
		LANGUAGE,
		HSPEED,
		VSPEED,
		CAMERATYPE
	}
	public CheckboxTyte typeID;
	
	private LabelManager label;
	
	private GameManager gmanager;
	
	// Use this for initialization
	void Start () {
		gmanager = GameManager.Inst;
		
		// The label text is filled only when the child carries a LabelManager.
		label = transform.FindChild("Label").GetComponent<LabelManager>();
		if(label!=null){
			setText();
		}
	}
	
	/// <summary>
	/// Each case copies a GameManager text index into the label's textID and redraws the label, so
	/// the text follows the current 0/1 setting.
	/// </summary>
	void setText(){
		switch(typeID){
			case CheckboxTyte.SHADOW:
				label.textID = (GameManager.TEXT)gmanager.ShadowNameID;
				label.SetText();
				break;
				
			case CheckboxTyte.LANGUAGE:
				label.textID = (GameManager.TEXT)gmanager.LanguageNameID;
				label.SetText();
				break;
				
			case CheckboxTyte.HSPEED:
				label.textID = (GameManager.TEXT)gmanager.HspeedIsNormalID;
				label.SetText();
				break;
				
			case CheckboxTyte.VSPEED:
				label.textID = (GameManager.TEXT)gmanager.VspeedIsNormalID;
				label.SetText();
				break;
				
			case CheckboxTyte.CAMERATYPE:
				label.textID = (GameManager.TEXT)gmanager.CameraNameID;
				label.SetText();
				break;
		}
	}
	
	void OnClick() {
		switch(typeID){
			case CheckboxTyte.SHADOW:
				// Subtracting from 1 flips the setting: 0 becomes 1 and 1 becomes 0.
				gmanager.ShadowVolume = 1 - gmanager.ShadowVolume;
				break;
			case CheckboxTyte.LANGUAGE:
				gmanager.LanguageID = 1 - gmanager.LanguageID;
				// All labels are refreshed so the whole screen switches language, not just this
				// checkbox.
				FindObjectOfType<OptionManager>().setLabels();
				break;
			case CheckboxTyte.HSPEED:
				gmanager.HspeedIsNormal = 1 - gmanager.HspeedIsNormal;
				break;
			case CheckboxTyte.VSPEED:
				gmanager.VspeedIsNormal = 1 - gmanager.VspeedIsNormal;
				break;
			case CheckboxTyte.CAMERATYPE:
				gmanager.CameraVolume = 1 - gmanager.CameraVolume;
				break;
		}
		
		// Redraws this checkbox's own label after the flip.
		setText();
	}
}
