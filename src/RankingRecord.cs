/*
 * Shows one ranking row. SetData reveals all of the row's parts and fills them in. InvData hides
 * them.
 */
using UnityEngine;

public class RankingRecord : MonoBehaviour {
	
	public int lineNo;
	
	public GameObject bgObject;
	public GameObject RankObject;
	public GameObject ScoreObject;
	public GameObject NameObject;
	public GameObject AreaObject;
	
	public void SetData(int rank, int score, string name, string area, bool isHighlight){
		bgObject.SetActive(true);
		RankObject.SetActive(true);
		ScoreObject.SetActive(true);
		NameObject.SetActive(true);
		AreaObject.SetActive(true);
		
		RankObject.GetComponent<UILabel>().text = rank.ToString();
		ScoreObject.GetComponent<UILabel>().text = score.ToString();
		NameObject.GetComponent<UILabel>().text = name;
		AreaObject.GetComponent<UISprite>().spriteName = area;
		// The tint is only ever set, so a highlighted row keeps its color on later calls.
		if(isHighlight){
			bgObject.GetComponent<UISprite>().color = new Color(255, 0, 0);
		}
	}
	
	/// <summary>
	/// Hides the background too, so an empty row leaves nothing visible.
	/// </summary>
	public void InvData(){
		bgObject.SetActive(false);
		RankObject.SetActive(false);
		ScoreObject.SetActive(false);
		NameObject.SetActive(false);
		AreaObject.SetActive(false);
	}
}
