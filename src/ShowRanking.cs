/*
 * Builds a scrolling ranking list. A coroutine downloads and parses every record. Update then
 * creates one grid row per record, fills it with that record and the player's highlight, and
 * clears the loading overlay, once only.
 */
using UnityEngine;
using System.Collections;

public class ShowRanking : MonoBehaviour {
	public GameObject rankingRecord;
	
	bool isLoaded;
	bool isAllocated;
	
	int numRecords;
	string myID;
	
	UIGrid grid;
	
	GameManager gmanager;
	/// <summary>
	/// All parsed records keyed by zero-based rank. Unlike RankingManager, there is no display
	/// limit.
	/// </summary>
	System.Collections.Generic.Dictionary<int, string[]> _record =
		new System.Collections.Generic.Dictionary<int, string[]>();
	
	// Use this for initialization
	void Start () {
		gmanager = GameManager.Inst;
			
		if(!gmanager){
			Application.LoadLevel("Title");
			return;
		}else{
			StartCoroutine(wwwGetRanking());
			// Looked up only when GameManager exists, because Update needs it only after loading.
			grid = FindObjectOfType<UIGrid>();
		}
		
		// Set before the parsed records are compared, since the coroutine first waits for the
		// download.
		myID = SystemInfo.deviceUniqueIdentifier;
	}
	
	// Update is called once per frame
	void Update () {
		if(isLoaded && !isAllocated){
			// Builds numRecords+1 rows in one pass, the last one hidden.
			for(int j=0; j<1; j++){
				for(int i=0; i<numRecords+1; i++){
					GameObject rankRecord = (GameObject)Instantiate(rankingRecord, Vector3.zero, Quaternion.identity);
					rankRecord.transform.parent = grid.transform;
					rankRecord.transform.localScale = new Vector3(1f,1f,1f);
					grid.AddChild(rankRecord.transform);
					if(i==numRecords){
						rankRecord.SetActive(false);
						break;
					}
					// SetData runs right away, before the coroutine's first yield.
					StartCoroutine(setInfo(rankRecord, i));
				}
			}
			
			isAllocated = true;
			Loading.Inst.FinishLoading();
		}
	}
	
	System.Collections.IEnumerator setInfo(GameObject obj, int index){
		string[] field = _record[index];
		bool isHighlight = false;
		// Field 1 is compared with the device identifier to find the player's own record.
		if(field[1]==myID){
			isHighlight = true;
		}
		obj.GetComponent<RankingRecordManager>().SetData(index+1, int.Parse(field[3]), field[2], field[0], isHighlight);
		
		yield return true;
	}
	
	System.Collections.IEnumerator wwwGetRanking(){
		Debug.Log("wwwGetRanking");
		string url = "http://ranking.example/apps/dynamiter/showranking.php";
		
		WWW www = new WWW (url); 
		yield return www;
		
		Debug.Log("www.text="+www.text);
		string[] records=www.text.Split('#');
		numRecords=0;
		foreach( string record in records){
			string[] field = record.Split(':');
			// Exactly five fields are needed; anything else, such as an empty trailing piece, is
			// skipped.
			if(field.GetUpperBound(0)!=4){continue;}
			
			_record.Add(numRecords, field);
			numRecords++;
		}
		
		isLoaded = true;
	}
}
