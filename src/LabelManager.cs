using UnityEngine;

/// <summary>
/// Shows the GameManager text chosen by textID in a label.
/// </summary>
public class LabelManager : MonoBehaviour {
	public GameManager.TEXT textID;
	
	private GameManager gmanager;
	
	// Use this for initialization
	void Start () {
		gmanager = GameManager.Inst;
		SetText();
	}
	
	public void SetText(){
		Debug.Log("########## textID="+textID);
		
		// Does nothing before Start has cached the manager, so early refresh calls leave the text
		// unchanged.
		if(gmanager != null){
			// An empty or null text keeps the label's current contents.
			if( !string.IsNullOrEmpty( gmanager.GetText((int)textID)) ){
				GetComponent<UILabel>().text = gmanager.GetText((int)textID);
				Debug.Log(gmanager.GetText((int)textID));
			}
		}
	}
}
