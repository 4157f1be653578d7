/*
 * Shows the saved player name in a label, or sends the player to the title scene when GameManager
 * is missing.
 */
using UnityEngine;

public class ShowPlayerName : MonoBehaviour {
	private GameManager gmanager;
	
	// Use this for initialization
	void Start () {
		gmanager = GameManager.Inst;
			
		if(!gmanager){
			Application.LoadLevel("title");
			return;
		}else{
			GetComponent<UILabel>().text = gmanager.LoadPlayerName();
		}
	}
}
