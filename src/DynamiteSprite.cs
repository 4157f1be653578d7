/*
 * UI icon for a dynamite waiting in the box. It appears at a random spot and tilt near the bottom
 * of the UI and removes itself when play stops. When pressed, it hands the first in-box normal
 * dynamite to the finger under the touch and then destroys itself.
 */
using UnityEngine;

public class DynamiteSprite : MonoBehaviour {
	private GamePlay gplay;
	private TutorialIF tutIF;

	// Use this for initialization
	void Start () {
		gplay = GamePlay.Inst;
		tutIF = TutorialIF.Inst;
		// Integer Random.Range excludes the upper bound, so x falls in -50..49 and the tilt in
		// 60..119 degrees.
		transform.localPosition = new Vector3(Random.Range(-50, 50), -290, 0);
		transform.rotation = Quaternion.Euler(0,0,Random.Range(60, 120));
	}
	
	// Update is called once per frame
	void Update () {
		if(!gplay.isOnPlaying)DestroyObject(gameObject);
	}

	void OnPress(bool isDown){
		if(tutIF.canPickupDynamite){
			Debug.Log("OnPress : isDown=" + isDown);
			if(isDown){
				ManageStage mstage = ManageStage.Inst;
				// The loop stops at the first match, so one press takes out one dynamite.
				for(int i=0; i<mstage.NumDynamites; i++){
					if(mstage.Dynamites[i].isInBox && mstage.Dynamites[i].isNormalDynamite){
						mstage.Dynamites[i].CatchDynamitebyFinger();
						mstage.Dynamites[i].transform.position = mstage.Dynamites[i].getTouchPos3D(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
						DestroyObject(gameObject);
						tutIF.SetFlagPickupDynamite = true;
						break;
					}
				}
			}
		}
	}
}
