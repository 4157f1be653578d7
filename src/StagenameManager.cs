/*
 * Sets the label to the localized stage-name caption followed by the current stage name.
 */
using UnityEngine;

public class StagenameManager : MonoBehaviour 
{
	GameManager gmanager;
	// Use this for initialization
	void Start () 
	{
		gmanager = GameManager.Inst;
		GetComponent<UILabel>().text = gmanager.GetText((int)GameManager.TEXT.BTN_STAGENAME)
		+ gmanager.GetStageName();
	}
}
