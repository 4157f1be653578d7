/*
 * Runs one dynamite through three states held in a single int: in box (-1), on finger (0) and on
 * stage (1). Normal dynamites start in the box, parked below the scene with a UI sprite spawned
 * for them. CatchDynamitebyFinger picks one up, and Update then drags it toward the touch point.
 * On release, it either goes back to the box or is placed on the field. TurnedOn makes the next
 * Update pass this controller to every BoxParent's ExplodeDynamite and show the effect, after
 * which Update returns early. TutorialIF flags gate each step.
 */
using UnityEngine;

public class DynamiteController : MonoBehaviour {

	private Vector3 _initialPosition;
	public enum Type{
		Normal,
		Kayaku,
	}

	public Type dynamiteType;
	
	public GameObject explodeDynamite;
	public GameObject SpriteObject;

	private GameManager gmanager;
	private GamePlay gplay;

	private float CatchTimer;
	private Vector3 wantedPosition;
	private float maxDistance;

	private TouchPanel tpanel;
	private bool isTurnedOn = false;
	private bool isExploded = false;
	private GameObject shape;

	private DynamiteBoxManager dbmanager;

	private BoxParent[] boxParents;

	private GameObject effect;

	private TutorialIF tutoIF;

	void Awake (){
		// Self-disables outside the "GamePlay" scene.
		if(Application.loadedLevelName != "GamePlay")this.enabled = false;
		}

	// Use this for initialization
	void Start () {
		gplay = GamePlay.Inst;
		tutoIF = TutorialIF.Inst;
		gmanager = GameManager.Inst;
		dbmanager = DynamiteBoxManager.Inst;
		tpanel = gplay.GetComponent<TouchPanel>();
		CameraController cc = Camera.main.gameObject.GetComponent<CameraController>();
		if(isNormalDynamite){
			// Other dynamite types stay where they were placed, although their state still reads
			// as in box.
			ReturnDynamiteToBox(false);
		}
		maxDistance = cc.MaximumDistance;
		shape = transform.FindChild("shape").gameObject;

		// The explosion effect is created once up front and only shown via SetActive when the
		// dynamite explodes.
		effect = (GameObject)Instantiate(explodeDynamite, transform.position, Quaternion.identity);

	}
	
	// Update is called once per frame
	void Update () {
		if(isExploded)return;

		if(isTurnedOn){
			for(int i=0; i<ManageStage.Inst.NumBoxParents; i++){
				ManageStage.Inst.BoxParents[i].ExplodeDynamite(this);
			}
			// The effect is moved to the current position because the dynamite may have moved
			// since Start.
			effect.transform.position = transform.position;
			effect.SetActive(true);
			shape.SetActive(false);
			isExploded = true;
			return;
		}
		// Once GamePlay reaches the result state, the effect is destroyed.
		if(gplay.isOnResult){
			DestroyObject(effect);
		}

		if(!isNormalDynamite)return;

		// ハコの中にある場合は動きを止める
		if(!isInBox){
			// カウンター更新
			CatchTimer += Time.deltaTime;
			// CatchTimer doubles as the lerp fraction, so the easing accelerates and lands exactly
			// on the target once a second has passed since the last InitMoveTimer.
			transform.position = Vector3.Lerp(transform.position, wantedPosition, CatchTimer);
			if(gplay.HoldingDynamite == this){
				// A held dynamite turns to match the camera's rotation.
				transform.rotation = Quaternion.Lerp(transform.rotation, Camera.main.transform.rotation, CatchTimer);
			}
		}

		if(gplay.HoldingDynamite == this){
			// A tap count of 0 means the finger has been lifted, so the dynamite is released.
			if(tpanel.TapCount == 0){
				if(dbmanager.isOverFinger && tutoIF.canPutinDynamite){
					ReturnDynamiteToBox(true);
				}else{
					SetDynamiteOnField();
				}
				gplay.HoldingDynamite = null;
			}else{
				if(tutoIF.canDragDynamite){
					// While held, the target follows the touch projected into the world.
					SetDestination(getTouchPos3D(tpanel.TouchPosition));
				}
			}
		}
	}

	public void CatchDynamitebyFinger(){
		gmanager.PlaySE(GameManager.SE.SetDynamite, 1.5f);
		isOnFinger = true;
		InitMoveTimer();
		InitialPosition = transform.position;
		gplay.HoldingDynamite = this;
	}

	private void SetDynamiteOnField(){
		gmanager.PlaySE(GameManager.SE.SetDynamite, 1.0f);
		Vector3 ray = (transform.position - Camera.main.transform.position).normalized;
		RaycastHit hit;
		// The ray runs from the camera through the dynamite's current position; its hit point
		// becomes the resting target.
		if(tutoIF.canSetDynamite && Physics.Raycast(Camera.main.transform.position, ray, out hit, maxDistance, RaycastMask)){
			SetDestination(hit.point);
			Debug.Log("SetDest=" + hit.point);
			tutoIF.SetPtrSetDynamite = this;
			isOnStage = true;
		}else if(InitialPosition.y >= -1){
			Debug.Log("OHHHHHHH!");
			SetDestination(InitialPosition);
			isOnStage = true;
		}else{
			Debug.Log("BACK TO BOX!!!!!");
			ReturnDynamiteToBox(true);
		}
		// Restarting the timer restarts the easing toward the new destination.
		InitMoveTimer();
	}

	private void ReturnDynamiteToBox(bool isPlaySound){
		if(isPlaySound){
			gmanager.PlaySE(GameManager.SE.SetDynamite, 0.5f);
		}
		isInBox = true;
		// The dynamite is parked at y = -10, below the scene, while it sits in the box.
		transform.position = new Vector3(0.0f, -10.0f, 0.0f);
		InitMoveTimer();

		// Each return spawns a fresh UI sprite under "UI Root" that can be pressed to pick a
		// dynamite up again.
		GameObject sprite = (GameObject)Instantiate(SpriteObject, Vector3.zero, Quaternion.identity);
		Transform ui_root = GameObject.Find("UI Root").transform;

		sprite.transform.parent = ui_root;
		sprite.transform.localScale = Vector3.one;
	}

	public Vector3 getTouchPos3D(Vector2 tpos){
		// Gives the point at DynamiteDistanceFromCamera along the touch ray. If geometry is closer
		// along that ray, the hit point is returned instead, so the dragged dynamite stops at
		// surfaces.
		Vector3 wpos = Camera.main.ScreenToWorldPoint(new Vector3(tpos.x, tpos.y, gplay.DynamiteDistanceFromCamera));
		Vector3 ray = (wpos - Camera.main.transform.position).normalized;
		RaycastHit hit;
		if(Physics.Raycast(Camera.main.transform.position, ray, out hit, gplay.DynamiteDistanceFromCamera, RaycastMask)){
			return hit.point;
		}
		return wpos;
	}

	void OnTriggerEnter (Collider other){
		if(isOnStage){
			// On stage, entering a trigger freezes the target at the current position and stops
			// the slide.
			wantedPosition = transform.position;
		}
	}

	private int RaycastMask = ~(1 << 8);

	/// <summary>
	/// Backs isOnStage, isInBox and isOnFinger together, so setting one changes what the others
	/// report. Setting isOnStage or isInBox to false gives 0, which reads as on finger.
	/// </summary>
	private int _isOnStage = -1;
	public bool isOnStage{
		set { _isOnStage = value ? 1 : 0;}
		get { return _isOnStage == 1;}
	}
	public bool isInBox{
		set { _isOnStage = value ? -1 : 0;}
		get { return _isOnStage == -1;}
	}
	public bool isOnFinger{
		// Setting isOnFinger to false leaves the state unchanged.
		set { _isOnStage = value ? 0 : _isOnStage;}
		get { return _isOnStage == 0;}
	}

	
	public Vector3 InitialPosition {
		set { _initialPosition = value; }
		get { return _initialPosition; }
	}

	public void TurnedOn(){
		isTurnedOn = true;
	}

	public bool hasBeenExploded {
		get { return isExploded; }
	}

	public bool isNormalDynamite {
		get { return dynamiteType == Type.Normal; }
	}
	public bool isKayakuDynamite {
		get { return dynamiteType == Type.Kayaku; }
	}

	public void InitMoveTimer(){
		CatchTimer = 0.0f;
	}
	public void SetDestination(Vector3 dest){
		wantedPosition = dest;
	}
	
	public float ExplodePower = 1000.0f;
	public float ExplodeRange = 10.0f;
}
