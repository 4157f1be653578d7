using UnityEngine;

/// <summary>
/// Credits scene setup: hides the loading overlay and starts the credits music.
/// </summary>
public class Creditscript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		Loading.Inst.FinishLoading();
		GameManager.Inst.PlaytBGM(GameManager.BGM.Credits);
	}
}
