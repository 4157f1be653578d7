/*
 * Builds the stage-select pages. It creates one page of icons per 12 stages, spaced 700 units
 * apart, and names each icon with its stage number. Each icon shows its saved badge and score, or
 * a lock if neither it nor the stage before it has been cleared.
 */
using UnityEngine;

public class GridManager : MonoBehaviour {
	public GameObject missionIcon;
	public GameObject lockObject;
	
	private GameManager gmanager;
	
	// Use this for initialization
	void Start () {
		// Keeps this grid object across scene loads.
		DontDestroyOnLoad(this.gameObject);
		
		gmanager = GameManager.Inst;
		
		if(!gmanager){
			Application.LoadLevel("Title");
			return;
		}
		
		UIGrid grid = GetComponent<UIGrid>();
		
		// Integer division drops a partial page; for example, 100 stages give 8 pages and the last
		// 4 stages get no icons.
		int numPage = gmanager.GetStageCount() / 12;
		for(int i=0; i<numPage; i++){
			GameObject iPage = (GameObject)Instantiate(missionIcon, Vector3.zero, Quaternion.identity);
			iPage.transform.parent = this.transform;
			iPage.transform.localScale = new Vector3(1f,1f,1f);
			grid.AddChild(iPage.transform);
			
			// The 700-unit page spacing matches pageWidth in ScrollManager, so the scroll snapping
			// lands on page boundaries.
			iPage.transform.localPosition = new Vector3(i * 700, 0, 0);
			
			for(int j=0; j<iPage.transform.childCount; j++){
				setIconInfo(iPage, i, j);
			}
		}
	}
	
	void setIconInfo(GameObject obj, int page, int index){
		Transform icon = obj.transform.GetChild(index);
		// Reads the two characters at positions 5 and 6 of the template icon's name as its slot
		// number on the page.
		string org_num = icon.name.Substring(5,2);
		// For example, slot 1 on page 2 gives stage number 25, which becomes the icon's new name
		// and its shown level name.
		icon.name = gmanager.getPreZero( ( (page*12)+int.Parse(org_num) ), 3);
		
		icon.FindChild("LevelName").GetComponent<UILabel>().text = icon.name;
		
		int score = gmanager.LoadStageScore(icon.name);
		int badgeID = gmanager.LoadStageBadgeID(icon.name);
		// A negative badge ID means the stage has no badge, so it starts out locked.
		bool hasLock = (badgeID<0)?true:false;
		// Zero-based index of this stage, used to look up the stage before it.
		int stageCount = int.Parse(icon.name)-1;
		
		if(gmanager.DebugVersion){
			hasLock = false;
		}else{
			//前の面がクリアしていたらロック解除
			if(hasLock){
				// The first stage is never locked, and any other stage opens once the previous
				// stage has a badge.
				if( (stageCount==0) || (gmanager.LoadStageBadgeID(stageCount-1) >= 0) ){
					hasLock = false;
				}
			}
		}
		
		GameObject badge = icon.FindChild("Badge").gameObject;
		GameObject scoreLabel = icon.FindChild("Score").gameObject;
		
		if(hasLock){
			// Hiding the Score object is what IconClick later checks to refuse locked stages.
			badge.SetActive(false);
			scoreLabel.SetActive(false);
			
			GameObject lock_icon = (GameObject)Instantiate(lockObject, icon.position, icon.rotation);
			lock_icon.transform.parent = icon;
			lock_icon.transform.localScale = new Vector3(1f,1f,1f);
		}else{
			badge.GetComponent<UISprite>().spriteName = badge.GetComponent<BadgeManager>().GetBadgeName(badgeID);
			scoreLabel.GetComponent<UILabel>().text = score.ToString();
		}
	}
}
