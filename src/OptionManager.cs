/*
 * Clears the loading overlay when the options screen starts, and refreshes its labels on request.
 */
using UnityEngine;

public class OptionManager : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Loading.Inst.FinishLoading();
	}
	
	public void setLabels(){
		// Only labels on objects tagged "dummy" are refreshed; untagged labels keep their old
		// language.
		GameObject[] list = GameObject.FindGameObjectsWithTag("dummy");
		foreach(GameObject l in list){
			LabelManager label = l.GetComponent<LabelManager>();
			if(label){
				label.SetText();
			}
		}
	}
}
