/*
 * Runs the briefing overlay on the stage-select screen. StartBriefing starts the camera viewport
 * as a point at the click, then grows it over about one second to the top 90% of the screen,
 * showing the info and a stage preview after 0.3 s. CloseBriefing shrinks the viewport back to
 * that point and destroys the preview. LetsPlay plays a sound, and Update loads GamePlay once it
 * ends.
 */
using UnityEngine;

public class SelectMissionManager : MonoBehaviour {
	public GameObject briefingInfo;
	public GameObject scrollView;
	public GameObject stageObject;
	public GameObject stageID;
	public GameObject numWoodenBox;
	public GameObject numGlass;
	public GameObject numDynamite;
	
	
	private GameObject stageInstance;
	private float briefingCounter;
	
	private Vector2 clickedPoint = Vector2.zero;
	/// <summary>
	/// Target viewport in normalized coordinates: full width, from the bottom up to 90% of the
	/// height.
	/// </summary>
	private Rect briefingView = new Rect(0.0f, 0.0f, 1.0f, 0.9f);
	
	private bool isStart;
	
	private bool isOpenBriefing;
	
	
	//Singleton
	private static SelectMissionManager inst = null;
	public static SelectMissionManager Inst {
		get {
			return inst;
		}
	}
	
	//Singleton
	void Awake(){
		// The first instance to wake becomes the shared instance; later ones are not registered.
		if( inst  == null ){
			inst = this;
		}
	}
	
	// Use this for initialization
	void Start () {
		Loading.Inst.FinishLoading();
		// Sets up the closed state, so the first frames shrink the camera viewport toward the zero
		// click point.
		CloseBriefing();
	}
	
	// Update is called once per frame
	void Update () {
		if( isOpenBriefing ){
			// Each Lerp starts from the current rect, so it eases rather than moving at a steady
			// rate. Because Lerp clamps t, the frame that takes the counter past 1 lands exactly
			// on the target.
			if(briefingCounter<1){
				briefingCounter += Time.deltaTime;
				float x = Mathf.Lerp(Camera.main.rect.x, briefingView.x, briefingCounter);
				float y = Mathf.Lerp(Camera.main.rect.y, briefingView.y, briefingCounter);
				float width = Mathf.Lerp(Camera.main.rect.width, briefingView.width, briefingCounter);
				float height = Mathf.Lerp(Camera.main.rect.height, briefingView.height, briefingCounter);
				
				Camera.main.rect = new Rect(x, y, width, height);
				
				// The info and preview appear once 0.3 seconds have passed, after the viewport has
				// partly opened.
				if(briefingCounter>0.3f){
					briefingInfo.SetActive(true);
					stageInstance.SetActive(true);
				}
			}
		}else{
			if(briefingCounter<1){
				briefingCounter += Time.deltaTime;
				float x = Mathf.Lerp(Camera.main.rect.x, clickedPoint.x, briefingCounter);
				float y = Mathf.Lerp(Camera.main.rect.y, clickedPoint.y, briefingCounter);
				float width = Mathf.Lerp(Camera.main.rect.width, 0, briefingCounter);
				float height = Mathf.Lerp(Camera.main.rect.height, 0, briefingCounter);
				
				Camera.main.rect = new Rect(x, y, width, height);
			}
		}
		
		// After LetsPlay, the scene changes only once the sound has finished.
		if( (!GetComponent<AudioSource>().isPlaying) && (isStart) ){
			Application.LoadLevel("GamePlay");
		}
	}
	
	public void StartBriefing(int stid){
		isOpenBriefing = true;
		
		// Created inactive so it only shows once the viewport is large enough.
		stageInstance = (GameObject)Instantiate(stageObject, Vector3.zero, Quaternion.identity);
		stageInstance.SetActive(false);
		
		scrollView.SetActive(false);
		
		briefingCounter = 0f;
		// Converts the mouse position into viewport coordinates from 0 to 1, which the open and
		// close animations grow from and shrink to.
		clickedPoint = new Vector2(Input.mousePosition.x/Screen.width, Input.mousePosition.y/Screen.height);
		Camera.main.rect = new Rect(clickedPoint.x, clickedPoint.y, 0.0f, 0.0f);
		
		// Shows the stage number one-based.
		stageID.GetComponent<UILabel>().text = (stid+1).ToString();
	}
	
	public void CloseBriefing(){
		isOpenBriefing = false;
		
		briefingInfo.SetActive(false);
		
		scrollView.SetActive(true);
		
		// The preview exists only if StartBriefing ran.
		if(stageInstance){
			DestroyObject(stageInstance);
		}
		// Resetting the counter starts the shrink animation in Update.
		briefingCounter = 0f;
	}
	
	/// <summary>
	/// Counts wooden boxes, glass boxes and normal dynamites in the current stage and writes the
	/// counts to the labels. Each normal dynamite is also moved to y = -10.
	/// </summary>
	public void BriefingInfo(){
		int numWoodenBox = 0;
		int numGlass = 0;
		int numDynamite = 0;
		
		ManageStage stage = ManageStage.Inst;
		for(int i=0; i<stage.NumBoxParents; i++){
			// A box that is both wooden and glass is counted only as wooden.
			if(stage.BoxParents[i].isWoodenBox){
				numWoodenBox++;
			}else if(stage.BoxParents[i].isGlass){
				numGlass++;
			}
		}
		for(int i=0; i<stage.NumDynamites; i++){
			if(stage.Dynamites[i].isNormalDynamite){
				numDynamite++;
				stage.Dynamites[i].transform.position = new Vector3(0f,-10f,0f);
			}
		}
		
		this.numWoodenBox.GetComponent<UILabel>().text = numWoodenBox.ToString();
		this.numGlass.GetComponent<UILabel>().text = numGlass.ToString();
		this.numDynamite.GetComponent<UILabel>().text = numDynamite.ToString();
	}
	
	public void LetsPlay(){
		GameManager gmanager = GameManager.Inst;
		
		GetComponent<AudioSource>().volume = gmanager.SEVolume;
		GetComponent<AudioSource>().Play();
		isStart = true;
	}
}
