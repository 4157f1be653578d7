/*
 * Instantiates the current stage object from GameManager at the origin as a child, and creates it
 * again on any frame where it is missing.
 */
using UnityEngine;

public class StageDataController : MonoBehaviour 
{
	GameManager gmanager;
	
	private GameObject stageObject;
	
	void Start () 
	{
        gmanager = GameManager.Inst;
	}

	void Update () 
	{
		// Unity's object test is also false after a Destroy, so a destroyed stage is rebuilt on
		// the next frame.
		if(!stageObject)
			loadStage();
	}
	
	void loadStage()
	{
		stageObject = Instantiate(gmanager.GetStageObject(),
				Vector3.zero,
				Quaternion.identity) as GameObject;
		
		stageObject.transform.parent = transform;
	}
	
}
