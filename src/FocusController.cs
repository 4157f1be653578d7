/*
 * Moves this point by pan gestures in the camera's right and up plane, eased, and only during
 * play. Each eased step is accepted only if ManageStage reports it as inside the stage area.
 */
using UnityEngine;

public class FocusController : MonoBehaviour {

	private static FocusController inst = null;
	public static FocusController Inst {
		get { return inst; }
	}
	
	void Awake (){
		if( inst == null )
			inst = this;
	}

	private TouchPanel tpanel;
	private ManageStage mstage;

	private float panSpeed = 50.0f;
	private float panDamping = 5.0f;
	private bool canPan = true;

	private Vector3 wantedPoint;

	// Use this for initialization
	void Start () {
		tpanel = TouchPanel.Inst;
		wantedPoint = transform.position;
		// The object acts as an invisible marker.
		GetComponent<Renderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(!GamePlay.Inst.isOnPlaying)return;
		if(!canPan)return;

		Vector3 panVec = -Camera.main.transform.right * tpanel.PanSpeedHorizontal * panSpeed;
		panVec -= Camera.main.transform.up * tpanel.PanSpeedVertical * panSpeed;

		wantedPoint = transform.position + panVec;
		// ManageStage is looked up lazily, so the first frame that finds it does not move the
		// point.
		if (!mstage) {
			mstage = ManageStage.Inst;
		}else{
			Vector3 panPosition = Vector3.Lerp (transform.position, wantedPoint, panDamping * Time.deltaTime);

			// A step that would leave the area is rejected whole, so the point stops at the
			// border.
			if(mstage.isInArea(panPosition)){
				transform.position = panPosition;
			}
		}
	}

	public bool PanActive {
		set { canPan = value; }
		get { return canPan; }
	}
}
