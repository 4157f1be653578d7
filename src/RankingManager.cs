/*
 * Fills a fixed set of ranking rows from a downloaded list. Awake hides every row. A coroutine
 * then parses the list, keeping up to ten records and setting the player's own rank, score and the
 * total. Once loading is done, Update writes the kept records into the rows once and clears the
 * loading overlay.
 */
using UnityEngine;
using System.Collections;

public class RankingManager : MonoBehaviour {
	public GameObject myRankObject;
	public GameObject totalObject;
	public GameObject myScoreObject;
	
	bool isLoaded;
	bool isAllocated;
	
	int numRecords;
	/// <summary>
	/// Parsed records keyed by zero-based rank; each holds five fields.
	/// </summary>
	System.Collections.Generic.Dictionary<int, string[]> _record =
		new System.Collections.Generic.Dictionary<int, string[]>();

	int numDisplay = 10;
	
	GameManager gmanager;
	
	string myID;
	
	RankingRecord[] rankings;
	
	void Awake () {
		rankings = FindObjectsOfType<RankingRecord>() as RankingRecord[];
		
		foreach(RankingRecord r in rankings){
			// Hides every row before any data arrives.
			r.InvData();
		}
	}
	
	// Use this for initialization
	void Start () {
		gmanager = GameManager.Inst;
			
		if(!gmanager){
			Application.LoadLevel("Title");
			return;
		}else{
			StartCoroutine(wwwGetRanking());
		}
		
		// Set after the coroutine starts, yet in time for the parsing, because the coroutine first
		// waits for the download.
		myID = SystemInfo.deviceUniqueIdentifier;
	}
	
	// Update is called once per frame
	void Update () {
		// Both flags together make the rows fill exactly once, after the download.
		if(isLoaded && !isAllocated){
			foreach(RankingRecord r in rankings){
				// Rows beyond the number of records stay hidden.
				if(r.lineNo >= numRecords){
					r.InvData();
				}else{
					string[] field = _record[r.lineNo];
					bool isHighlight = false;
					// Field 1 is compared with the device identifier to mark the player's own
					// entry.
					if(field[1]==myID){
						isHighlight = true;
					}
					// The row gets a one-based rank, then the score from field 3, the name from
					// field 2 and the area sprite from field 0.
					r.SetData(r.lineNo+1, int.Parse(field[3]), field[2], field[0], isHighlight);
				}
			}
			isAllocated = true;
			Loading.Inst.FinishLoading();
		}
	}
	
	System.Collections.IEnumerator wwwGetRanking(){
		Debug.Log("wwwGetRanking");
		string url = "http://ranking.example/apps/dynamiter/showranking.php";
		
		WWW www = new WWW (url); 
		yield return www;
		
		Debug.Log("www.text="+www.text);
		// Records are separated by '#' and their fields by ':'.
		string[] records=www.text.Split('#');
		numRecords=0;
		foreach( string record in records){
			string[] field = record.Split(':');
			// An upper bound of 4 means exactly five fields; any other piece, such as an empty
			// trailing split, is skipped.
			if(field.GetUpperBound(0)!=4){continue;}
			
			if(field[1]==myID){
				// The player's rank comes from their position in the list, even past the ten kept
				// for display.
				myRankObject.GetComponent<UILabel>().text = (numRecords+1).ToString();
				myScoreObject.GetComponent<UILabel>().text = field[3];
			}
			
			// Only the first numDisplay records are stored, but numRecords still counts them all
			// for the total.
			if(numRecords < numDisplay){
				_record.Add(numRecords, field);
			}
			numRecords++;
		}
		
		totalObject.GetComponent<UILabel>().text = numRecords.ToString();
		
		isLoaded = true;
	}
}
