/*
 * Suggests a random default player name, then saves the entered name and moves to RootMenu.
 */
using UnityEngine;

public class playerNameManager : MonoBehaviour {
	private GameManager gmanager;
	
	void Start () {
		
		gmanager = GameManager.Inst;
			
		if(!gmanager){
			Application.LoadLevel("title");
			return;
		}else{
			Loading.Inst.FinishLoading();
			// Random.Range with int arguments excludes the maximum, so the number runs from 0 to
			// 9998.
			GetComponent<UILabel>().text = "Player" + Random.Range(0, 9999).ToString();
		}
	}
	
	public void SetPlayerName(){
		gmanager.SavePlayerName(GetComponent<UILabel>().text);
		Application.LoadLevel("RootMenu");
	}
}
