using UnityEngine;

/// <summary>
/// Handles a click on a stage icon. Locked stages play a locked sound. Unlocked stages record the
/// stage and the scroll position, then open the briefing.
/// </summary>
public class IconClick : MonoBehaviour {
	int stageID;
	
	void OnClick() {
		GameManager gmanager = GameManager.Inst;
		
		GameObject score = transform.FindChild("Score").gameObject;
		// The object four levels up holds the AudioSource that plays the click sound.
		Transform obj = transform.parent.parent.parent.parent;
		
		// GridManager hides Score on locked icons, so an inactive Score means locked.
		if(!score.activeSelf){
			gmanager.PlaySE(GameManager.SE.LockedStage);
			return;
		}
		// The level label holds the one-based stage number, so subtracting 1 gives the stage
		// index.
		stageID = int.Parse(transform.FindChild("LevelName").GetComponent<UILabel>().text)-1;
		
		obj.GetComponent<AudioSource>().volume = gmanager.SEVolume;
		obj.GetComponent<AudioSource>().Play();
		
		gmanager.SetStageIndex(stageID);
		// Saves the page position so ScrollManager can restore it when the stage select opens
		// again.
		gmanager.ViewPosition = transform.parent.parent.parent.localPosition;
		AdMob.Inst.ShowUnityAd();
		SelectMissionManager.Inst.StartBriefing(stageID);
	}
}
