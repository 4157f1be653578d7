/*
 * Shows and hides one overlay object; the first instance to wake becomes Inst and is kept across
 * scene loads, later ones are not.
 */
using UnityEngine;

/// <summary>
/// The loading overlay, kept across scenes.
/// </summary>
public class Loading : MonoBehaviour {
	public GameObject overlay;

	private static Loading inst = null;
	public static Loading Inst {
		get { return inst; }
	}

	void Awake () {
		if(inst == null){
			inst = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	public void StartLoading(){
		overlay.SetActive(true);
	}

	public void FinishLoading(){
		overlay.SetActive(false);
	}
}
