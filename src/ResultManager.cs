/*
 * Moves the result panel between its scene height and ten times that height, depending on whether
 * gameplay is showing results. setupResult fills in the point breakdown, the badge-unlock message
 * and the new-record message, and it relies on Start having fetched GameManager and GamePlay. A
 * stage score is saved only when it beats the stored one, but the sum of all stage scores is
 * posted to a web form on every result.
 */
using UnityEngine;
using System.Collections;

public class ResultManager : MonoBehaviour 
{
	public GameObject totalPts;
	public GameObject dynamitePts;
	public GameObject woodenboxPts;
	public GameObject glassPts;
	public GameObject glassText;
	public GameObject unLockedMsg;
	public GameObject newRecordMsg;
	
	private GamePlay 	gplay;
	
	/// <summary>
	/// Each timer is zeroed while the other direction is active, so every change of state restarts
	/// its move from t = 0.
	/// </summary>
	private float		moveUpTimer;
	private float		moveDownTimer;
	private float		orgY;
	private GameManager gmanager;
	
	// シングルトンの仕込み
	private static ResultManager inst = null;
	
	public static ResultManager Inst
	{
		get
		{
			return inst;
		}
	}

	void Awake () 
	{
		// シングルトンの仕込み
		if(inst == null)
			inst = this;
	}
	
	void Start () 
	{
		gmanager = GameManager.Inst;
		gplay = GamePlay.Inst;
		
		moveDownTimer = 0;
		orgY = transform.position.y;
		// Starts at ten times its scene height (with orgY 0 it stays at 0), and x and z are set to
		// 0 here and kept from then on.
		transform.position = new Vector3(0, 10*orgY, 0);
		Debug.Log("orgY="+orgY);
	}

	void Update () 
	{
		float y = transform.position.y;
		if(gplay.isOnResult)
		{
			moveDownTimer = 0;
			moveUpTimer += Time.deltaTime;
			// Lerps from the current position with t growing by deltaTime, so the panel eases in
			// and reaches orgY once t clamps at 1, after about one second.
			y = Mathf.Lerp(transform.position.y, orgY, moveUpTimer);
		}
		else
		{
			moveUpTimer = 0;
			moveDownTimer += Time.deltaTime;
			y = Mathf.Lerp(transform.position.y, 10*orgY, moveDownTimer);
		}
		transform.position = new Vector3(transform.position.x, y, transform.position.z);
		
	}
	
	public void setupResult()
	{
		gmanager.StopBGM();
		
		int woodenboxPtsValue = gplay.calcWoodenboxPts();
		woodenboxPts.GetComponent<Pts>().SetPts(woodenboxPtsValue);
		
		int dynamitePtsValue = gplay.calcDynamitePts();
		dynamitePts.GetComponent<Pts>().SetPts(dynamitePtsValue);
		
		int glassPtsValue = gplay.calcGlassPts();
		
		if(glassPtsValue > 0)
		{
			glassPts.SetActive(true);
			glassText.SetActive(true);
		}
		else
		{
			glassPts.SetActive(false);
			glassText.SetActive(false);
		}
		
		glassPts.GetComponent<Pts>().SetPts(glassPtsValue);

		// Glass points count against the total, e.g. 300 wooden + 80 dynamite − 20 glass = 360.
		int totalPtsValue = woodenboxPtsValue + dynamitePtsValue - glassPtsValue;
		totalPts.GetComponent<Pts>().SetPts(totalPtsValue);
		
		// get the badge
		BadgeManager bmanager = FindObjectOfType(typeof(BadgeManager)) as BadgeManager;
		// A negative ID means no badge was earned.
		int gotBadgeID = bmanager.ShowBadge(totalPtsValue);
		unLockedMsg.SetActive(false);		
		if (gotBadgeID >= 0)
		{			
			// The unlock message appears only if the stage has no stored badge, shown by a
			// negative stored ID.
			if (gmanager.LoadStageBadgeID(gmanager.GetStageIndex()) < 0) // not unlocked yet
			{
				unLockedMsg.SetActive(true);
			}
		}
		
		// score check
		newRecordMsg.SetActive(false);		
		int loadedPtsValue = gmanager.LoadStageScore(gmanager.GetStageName());
		
		//２回目の時は、ハイスコア以下はセーブしない
		if (totalPtsValue > loadedPtsValue)
		{
			newRecordMsg.SetActive(true);
			Debug.Log("You got badgeID="+gotBadgeID);
			// Score and badge are saved together, only on a new high score.
			gmanager.SaveStageScore(gmanager.GetStageName(), totalPtsValue);
			gmanager.SaveStageBadge(gmanager.GetStageName(), gotBadgeID);
			gmanager.PlayJingle(GameManager.JINGLE.NewRec);
		}
		
		//wwwUpload
		StartCoroutine(wwwUploadScore(getAllStageScore() ));  //無条件で飛ばす
	}
	
	/// <summary>
	/// Sums the stored score of every stage index from 0 to GetStageCount − 1.
	/// </summary>
	private int getAllStageScore()
	{
		int allStageScore = 0;
		int stageCnt = gmanager.GetStageCount();
		for (int idx = 0; idx < stageCnt; idx++)
		{
			allStageScore += gmanager.LoadStageScore(idx);
		}
		return allStageScore;
	}
	
	
	//スコアWWWアップロード serverはphpプログラム。
	IEnumerator wwwUploadScore(int score)
	{
		string url = "http://www.scores.example/apps/dynamiter/setscore.php";

		WWWForm wwwform = new WWWForm();
		
		wwwform.AddField("ID", SystemInfo.deviceUniqueIdentifier);
		wwwform.AddField("PName", gmanager.LoadPlayerName());
		
		wwwform.AddField("Score", score);
		// The check digit comes from GameManager for this same score value, so the two fields must
		// be sent together.
		wwwform.AddField("CheckDigit", gmanager.ScoreCheckDigit(score));

		wwwform.AddField("Country", gmanager.GetCountryName());
		
		WWW www = new WWW(url, wwwform);
		
		// Suspends the coroutine until the request finishes.
		yield return www;
		Debug.Log("********** wwwUploadScore : " + score);
		//結果Checkなし
	}
}
