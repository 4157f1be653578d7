using UnityEngine;

/// <summary>
/// Badge sprite: bronze 0, silver 1, gold 2, platinum 3, diamond 4, -1 for none.
/// </summary>
public class BadgeManager : MonoBehaviour {
	private static string[] badgeNames = new string[] {
		"badge_bronze", "badge_silver", "badge_gold", "badge_platinum", "badge_diamond"
	};

	/// <summary>
	/// Shows the badge that the points earn by the current stage's thresholds and returns its id.
	/// </summary>
	public int ShowBadge(int points){
		ManageStage mstage = ManageStage.Inst;
		int[] thresholds = new int[] { mstage.bronze, mstage.silver, mstage.gold, mstage.platinum, mstage.diamond };
		int id = -1;
		for(int i=0; i<thresholds.Length; i++){
			if(points >= thresholds[i]){
				id = i;
			}
		}
		GetComponent<UISprite>().spriteName = GetBadgeName(id);
		return id;
	}

	public string GetBadgeName(int id){
		if(id < 0){
			return "badge_none";
		}
		return badgeNames[id];
	}
}
