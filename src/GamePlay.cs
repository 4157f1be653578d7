/*
 * Holds the play state for the scene. Awake registers Inst and loads the Title scene if no
 * GameManager exists. gameStatus moves between playing (0), finishing (1) and result (2) via
 * RestartGame, Finishing and Resulting. While numDynamites is negative, Update finishes loading
 * and calls InitializeResult, which records the dynamite count and wooden and glass affect point
 * counts as a baseline. Update also lets a tap catch the nearest eligible dynamite, and the calc
 * methods score the end state against that baseline.
 */
using UnityEngine;

public class GamePlay : MonoBehaviour {

	public Light lg;

	private int numWoodenboxAPs;
	private int numGlassAPs;

	private static GamePlay inst = null;
	public static GamePlay Inst {
		get { return inst; }
	}

	void Awake (){
		if( inst == null )
			inst = this;
		gmanager = GameManager.Inst;
		if(!gmanager){
			// Loading Title does not stop the rest of Awake from running.
			Application.LoadLevel("Title");
		}
	}

	private DynamiteController _holdingDynamite;
	private int numDynamites = -1;

	private GameManager gmanager;

	private float distFromScreen;

	private int gameStatus; // 0:onPlaying 1:onFinished 2:onResult
	// Use this for initialization
	void Start () {
		loading = Loading.Inst;
		rmanager = ResultManager.Inst;
		tutoIF = TutorialIF.Inst;
		tpanel = GetComponent<TouchPanel>();
		CameraController cc = Camera.main.gameObject.GetComponent<CameraController>();
		maxDistance = cc.MaximumDistance;
		// Dragged dynamites are held 0.5 closer than the camera's minimum zoom distance.
		distFromScreen = cc.MinimumDistance - 0.5f;

		if(gmanager.ShadowVolume == 0){
			lg.shadows = LightShadows.None;
		}else{
			lg.shadows = LightShadows.Soft;
		}

		gmanager.PlaytBGM(GameManager.BGM.GamePlay);

	}
	
	// Update is called once per frame
	void Update () {
		// numDynamites starts at -1 and RestartGame sets it back, so this runs each frame until
		// InitializeResult finds at least one dynamite.
		if(numDynamites < 0){
			loading.FinishLoading();
			InitializeResult();
		}

		if(tutoIF.canCatchDynamite && !HoldingDynamite && tpanel.isTap){
			// Among the eligible dynamites, the one with the smallest rad wins; a direct raycast
			// hit has rad 0.
			float min = 99999;
			DynamiteController pts = null;
			ManageStage mstage = ManageStage.Inst;
			for(int i=0; i<mstage.NumDynamites; i++){
				float rad;
				if(mstage.Dynamites[i].isOnStage
				   && mstage.Dynamites[i].isNormalDynamite
				   && !mstage.Dynamites[i].hasBeenExploded
				   && isCatched(out rad, mstage.Dynamites[i]) 
				   && min > rad){
					min = rad;
					pts = mstage.Dynamites[i];
				}
			}
			if(pts){
				pts.CatchDynamitebyFinger();
				tutoIF.SetFlagCatchDynamite = true;
			}
		}
	}

	private bool isCatched(out float rad, DynamiteController dc){
		Vector2 tpos = tpanel.TouchPosition;
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(tpos.x, tpos.y, 1));
		// This ray uses no layer mask, unlike the other raycasts.
		if(Physics.Raycast(Camera.main.transform.position, ray.direction, out hit, maxDistance) && hit.transform.gameObject == dc.gameObject){
			rad = 0;
			return true;
		}else{
			Vector3 dcSCpos = Camera.main.WorldToScreenPoint(dc.transform.position);
			rad = (new Vector2(dcSCpos.x - tpos.x, dcSCpos.y - tpos.y)).magnitude;
			// The fallback accepts dynamites within 5% of the screen height in pixels, for example
			// 54 px on a 1080-pixel-high screen.
			if(rad <= Screen.height*0.05f){
				return true;
			}else{
				return false;
			}
		}
	}

	private void InitializeResult(){
		ManageStage mstage = ManageStage.Inst;
		int dynamites = gmanager.getNumDynamitesOnStage(mstage.Dynamites, false);
		if(dynamites > 0){
			// If the count is zero, numDynamites stays -1 and the whole step is retried next
			// frame.
			numDynamites = dynamites;
			// count WoodenBox APs
			numWoodenboxAPs = 0;
			for(int i=0; i<mstage.NumBoxParents; i++){
				if(mstage.BoxParents[i].isWoodenBox){
					// The baseline counts each child of a wooden BoxParent that carries
					// BoxAffectPoints.
					for(int j=0; j<mstage.BoxParents[i].transform.childCount; j++){
						BoxAffectPoints bap = mstage.BoxParents[i].transform.GetChild(j).gameObject.GetComponent<BoxAffectPoints>();
						if(bap)numWoodenboxAPs++;
					}
				}
			}
			
			// count Glass APs
			numGlassAPs = 0;
			for(int i=0; i<mstage.NumBoxParents; i++){
				if(mstage.BoxParents[i].isGlass){
					for(int j=0; j<mstage.BoxParents[i].transform.childCount; j++){
						BoxAffectPoints bap = mstage.BoxParents[i].transform.GetChild(j).gameObject.GetComponent<BoxAffectPoints>();
						if(bap)numGlassAPs++;
					}
				}
			}
		}

	}

	public void ResetGame () {
		GameObject stage = ManageStage.Inst.gameObject;
		// Only destroys the stage object; the state reset is done separately by RestartGame.
		DestroyObject(stage);
	}

	public void RestartGame () {
		numDynamites = -1;
		gameStatus = 0;
	}

	public void Finishing () {
		gameStatus = 1;
	}

	public void Resulting () {
		// The result is set up before the status switches to 2.
		rmanager.setupResult();
		gameStatus = 2;
	}

	public int calcWoodenboxPts () {
		float numDestructedBreakableAPs = 0;
		ManageStage mstage = ManageStage.Inst;
		for(int i=0; i<mstage.NumBoxParents; i++){
			if(mstage.BoxParents[i].isWoodenBox){
				for(int j=0; j<mstage.BoxParents[i].transform.childCount; j++){
					BoxAffectPoints bap = mstage.BoxParents[i].transform.GetChild(j).gameObject.GetComponent<BoxAffectPoints>();
					// Counts the affect points that still have child objects; the score is
					// (baseline minus this count) times 20, so with 10 and 4 the result is 120.
					if(bap && bap.transform.childCount > 0)numDestructedBreakableAPs++;
				}
			}
		}
		return (int)(numWoodenboxAPs - numDestructedBreakableAPs) * 20;
	}

	public int calcGlassPts () {
		float numDestructedBreakableAPs = 0;
		ManageStage mstage = ManageStage.Inst;
		for(int i=0; i<mstage.NumBoxParents; i++){
			if(mstage.BoxParents[i].isGlass){
				for(int j=0; j<mstage.BoxParents[i].transform.childCount; j++){
					BoxAffectPoints bap = mstage.BoxParents[i].transform.GetChild(j).gameObject.GetComponent<BoxAffectPoints>();
					if(bap && bap.transform.childCount > 0)numDestructedBreakableAPs++;
				}
			}
		}
		Debug.Log("numGlassAPs=" + numGlassAPs);
		Debug.Log("numCurrentAPs=" + numDestructedBreakableAPs);
		return (int)(numGlassAPs - numDestructedBreakableAPs) * 20;
	}

	public int calcDynamitePts () {
		int notexplode = gmanager.getNumDynamitesOnStage(ManageStage.Inst.Dynamites, true);
		// With 5 dynamites, 1 not exploded gives 200, 3 give 200 × 0.6 = 120, and 0 clamps to 200.
		return Mathf.RoundToInt(200 * Mathf.Clamp01(1 - (float)(notexplode-1) / numDynamites));

	}

	private TouchPanel tpanel;
	private ResultManager rmanager;

	public DynamiteController HoldingDynamite {
		get{ return _holdingDynamite;}
		set{ _holdingDynamite = value;}
	}


	private float maxDistance;

	public bool isOnPlaying {
		get{ return gameStatus == 0; }
	}

	public bool isOnFinishing {
		get{ return gameStatus == 1; }
	}
	public bool isOnResult {
		get{ return gameStatus == 2; }
	}

	public float DynamiteDistanceFromCamera {
		get{ return distFromScreen; }
	}

	private Loading loading;

	private TutorialIF tutoIF;
}
