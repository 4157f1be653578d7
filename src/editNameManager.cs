/*
 * Saves the player name whenever the edited label text changes.
 */
using UnityEngine;

public class editNameManager : MonoBehaviour {
	private GameManager gmanager;
	private UILabel label;
	private string pname;
	
	// Use this for initialization
	void Start () {
		gmanager = GameManager.Inst;
		
		if(!gmanager){
			Application.LoadLevel("title");
			// Disabling the component stops Update, which would otherwise use the null label.
			enabled = false;
			return;
		}
		
		label = GetComponent<UILabel>();
		pname = gmanager.LoadPlayerName();
		label.text = pname;
	}
	
	// Update is called once per frame
	void Update () {
		// Polling each frame saves every edit as it happens, without an explicit confirm step.
		if(label.text != pname){
			pname = label.text;
			gmanager.SavePlayerName(pname);
		}
	}
}
