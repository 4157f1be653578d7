/*
 * Fills one ranking row that ShowRanking creates for each record.
 */
using UnityEngine;

public class RankingRecordManager : MonoBehaviour {
	
	public GameObject bgObject;
	public GameObject RankObject;
	public GameObject ScoreObject;
	public GameObject NameObject;
	public GameObject AreaObject;
	
	
	/// <summary>
	/// Writes the rank, score and name labels without changing visibility. The area argument is not
	/// written to any part.
	/// </summary>
	public void SetData(int rank, int score, string name, string area, bool isHighlight){
		RankObject.GetComponent<UILabel>().text = rank.ToString();
		ScoreObject.GetComponent<UILabel>().text = score.ToString();
		NameObject.GetComponent<UILabel>().text = name;
		// Tints the background to mark the player's own record.
		if(isHighlight){
			bgObject.GetComponent<UISprite>().color = new Color(255, 0, 0);
		}
	}
}
