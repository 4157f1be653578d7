/*
 * Sends the player to the Title scene when GameManager is missing, and otherwise clears the
 * loading overlay.
 */
using UnityEngine;

public class RootMenu : MonoBehaviour {
	void Awake () {
		if(!GameManager.Inst){
			Application.LoadLevel("Title");
			return;
		}
	}
	
	// Use this for initialization
	void Start () {
		Loading.Inst.FinishLoading();
	}
}
