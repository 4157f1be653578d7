using UnityEngine;

/// <summary>
/// Spins the current stage model for the briefing preview.
/// </summary>
public class Briefing : MonoBehaviour {
	GameManager gmanager;
	GameObject stageObject;
	float rollSpeed = 30.0f;
	
	// Use this for initialization
	void Start () {
		gmanager = GameManager.Inst;
	}
	
	// Update is called once per frame
	void Update () {
		// Creates the stage preview on the first frame, and again whenever it has been destroyed.
		if(!stageObject){
			stageObject = (GameObject)Instantiate(gmanager.GetStageObject(), Vector3.zero, Quaternion.identity);
			stageObject.transform.parent = this.transform;
		}
		// At 30 degrees per second, one full turn takes 12 seconds.
		transform.Rotate(0f, rollSpeed*Time.deltaTime, 0f);
	}
}
