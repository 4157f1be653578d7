/*
 * Orbits the camera around the "_focus" object using TouchPanel gestures. Each LateUpdate, unless
 * a dynamite is being held, Transformation turns flick speeds into target pitch and yaw and pinch
 * speed into a target distance. It eases the current values toward those targets and places the
 * camera at the focus minus forward times distance. When the camera setting is 1, a raycast pulls
 * the camera in front of geometry, and calcMinHeight raises it so the near plane stays above the
 * floor.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	private static CameraController inst = null;
	public static CameraController Inst {
		get { return inst; }
	}
	
	/// <summary>
	/// The first instance becomes Inst; later ones do not replace it.
	/// </summary>
	void Awake (){
		if( inst == null )
			inst = this;
	}
	
	// カメラの移動・回転変数
	private float rotSpeedH;
	private float rotSpeedV;
	private float currentDistance = 7.0f;
	private float wantedDistance;
	private float distanceDamping = 10.0f;
	private float rotationDamping = 10.0f;
	private float rotateSpeed = 120.0f;
	private float zoomSpeed = 10.0f;
	
	private bool canRotate = true;
	private bool canScale = true;
	
	private GameObject focus;
	private float PAI = 3.141592f;

	private float wantedAngleY;
	private float minDistance = 2.0f;
	private float maxDistance = 100;
	private float wantedAngleX = 2.0f;

	private float fov;
	private float CameraBorderLength;

	private TouchPanel tpanel;
	private GamePlay gplay;

	/// <summary>
	/// Raycasts hit every layer except layer 8.
	/// </summary>
	private int RaycastMask = ~(1 << 8);

	void Start () {
		gplay = GamePlay.Inst;
		tpanel = gplay.GetComponent<TouchPanel>();
		// Half of the vertical field of view, in degrees.
		fov = gameObject.GetComponent<Camera>().fieldOfView/2;
		// カメラと床との最短距離
		CameraBorderLength = gameObject.GetComponent<Camera>().nearClipPlane / Mathf.Cos( fov * PAI / 180);
		focus = GameObject.Find("_focus");
		// カメラ移動用変数初期化
		wantedDistance = currentDistance;
		// Called once here so the camera is positioned before the first LateUpdate.
		Transformation();

		GameManager gmanager = GameManager.Inst;
		// A normal flag of 1 gives a factor of +1 and 0 gives -1, which inverts the axis.
		rotSpeedH = rotateSpeed*gmanager.HspeedVolume*(gmanager.HspeedIsNormal*2-1);
		rotSpeedV = rotateSpeed*gmanager.VspeedVolume*(gmanager.VspeedIsNormal*2-1);
	}
	
	void LateUpdate () {
		// The camera does not move while GamePlay holds a dynamite.
		if(gplay && gplay.HoldingDynamite)return;
		Transformation();
	}

	private void Transformation (){
		// Rotation
		if (canRotate) {
			// Pitch is clamped to 0–90 degrees; yaw is unbounded and LerpAngle handles the
			// wrap-around.
			wantedAngleX = Mathf.Clamp (wantedAngleX + tpanel.FlickSpeedVertical * rotSpeedV, 0f, 90);
			wantedAngleY = wantedAngleY - tpanel.FlickSpeedHorizontal * rotSpeedH;
			float currentAngleX = Mathf.LerpAngle (transform.eulerAngles.x, wantedAngleX, rotationDamping * Time.deltaTime);
			float currentAngleY = Mathf.LerpAngle (transform.eulerAngles.y, wantedAngleY, rotationDamping * Time.deltaTime);
			transform.rotation = Quaternion.Euler (currentAngleX, currentAngleY, 0);
		}
		
		// Zooming
		if (canScale) {
			wantedDistance = Mathf.Clamp (wantedDistance - tpanel.PinchSpeed * zoomSpeed, minDistance, maxDistance);
			float loopDistance = wantedDistance;
			// The ray runs from the focus toward the camera, up to the wanted distance. A hit
			// shortens the target distance to the hit point, while wantedDistance itself is kept.
			if (GameManager.Inst.CameraVolume == 1) {
				Vector3 direction = transform.position - focus.transform.position;
				RaycastHit hit;
				if (Physics.Raycast (focus.transform.position, direction, out hit, wantedDistance, RaycastMask)) {
					Debug.DrawLine (transform.position, focus.transform.position, Color.red);
					loopDistance = (focus.transform.position - hit.point).magnitude;
				}
			}
			currentDistance = Mathf.Lerp (currentDistance, loopDistance, distanceDamping * Time.deltaTime);
		}
		// Position is derived from the rotation just set, so rotation must be updated first.
		transform.position = focus.transform.position - (transform.forward * currentDistance);

		float currentMinHeight = calcMinHeight();
		// The final height is the larger of the orbit height and the minimum height.
		if(currentMinHeight < transform.position.y)currentMinHeight = transform.position.y;
		transform.position = new Vector3(transform.position.x, currentMinHeight, transform.position.z);
	}

	private float calcMinHeight(){
		// Uses the angle between the lower frustum edge and the vertical. For example, with a
		// border length of 0.35 and a half FOV of 30, pitch 0 gives cos 60 and a height of 0.175,
		// while pitch 60 gives cos 0 and the full 0.35.
		return CameraBorderLength * Mathf.Cos ((90 - fov - transform.eulerAngles.x) * PAI / 180);
	}
	
	// properties
	public float MinimumDistance {
		get { return minDistance; }
	}
	public float MaximumDistance {
		get { return maxDistance; }
	}
	public float CurrentDistance {
		get { return currentDistance; }
	}
	public bool RotateActive {
		set { canRotate = value; }
		get { return canRotate; }
	}
	public bool ScaleActive {
		set { canScale = value; }
		get { return canScale; }
	}
}
