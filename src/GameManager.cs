/*
 * Holds the game-wide state that every scene reaches through GameManager.Inst. Awake loads the
 * settings from PlayerPrefs, and the rest of the class reads from them: GetText picks English or
 * Japanese strings, and the sound methods play the clip arrays at the stored volumes. The clip and
 * text arrays are indexed by enum values, so each array must follow its enum's order. The chosen
 * stage is a zero-based index set by SetStageIndex; scores and badges are stored under PlayerPrefs
 * keys built from the stage number padded to three digits.
 */
using UnityEngine;

/// <summary>
/// Made in the Title scene and kept across scenes: settings, texts, sound, stages and saved
/// progress.
/// </summary>
public class GameManager : MonoBehaviour {
	/// <summary>
	/// Must follow the order of the en and jp arrays; each ...ID property below adds a setting's
	/// value to a base member, so ShadowVolume 1 gives SHADOW_OFF + 1, which is SHADOW_ON, shown as
	/// "ON".
	/// </summary>
	public enum TEXT {
		BTN_STAGENAME,
		BTN_SCOREBOARD,
		SHADOW_OFF,
		SHADOW_ON,
		LANGUAGE_EN,
		LANGUAGE_JP,
		HSPEED_REVERSE,
		HSPEED_NORMAL,
		VSPEED_REVERSE,
		VSPEED_NORMAL,
		CAMERA_FREE,
		CAMERA_AVOID,
	}
	public enum BGM { RootMenu, GamePlay, Credits }
	public enum SE { SetDynamite, LockedStage, ExpButton }
	public enum JINGLE { NewRec }

	// Same order as TEXT.
	private static string[] en = new string[] {
		"STAGE ", "SCORE BOARD", "OFF", "ON", "English", "Japanese",
		"Reverse", "Normal", "Reverse", "Normal", "Free", "Avoid obstacles",
	};
	private static string[] jp = new string[] {
		"ステージ ", "スコアボード", "オフ", "オン", "英語", "日本語",
		"反転", "通常", "反転", "通常", "フリー", "障害物を避ける",
	};

	public GameObject AudioObject;
	public AudioSource BGMSource;
	public AudioSource JingleSource;
	public AudioClip[] BGMClips;
	public AudioClip[] SEClips;
	public AudioClip[] JingleClips;
	public GameObject[] StagePrefabs;
	public GameObject[] StageElementPrefabs;

	public float BGMVolume;
	public float SEVolume;
	public float EffectVolume;
	public float HspeedVolume;
	public float VspeedVolume;
	public int ShadowVolume;
	public int LanguageID;
	public int HspeedIsNormal;
	public int VspeedIsNormal;
	public int CameraVolume;

	public bool DebugVersion = false;
	public Vector3 ViewPosition = Vector3.zero;

	private int stageIndex;

	private static GameManager inst = null;
	public static GameManager Inst {
		get { return inst; }
	}

	void Awake () {
		// Only the first instance becomes Inst and survives scene loads; a later one still reads
		// the settings, but Inst keeps pointing at the first.
		if(inst == null){
			inst = this;
			DontDestroyOnLoad(gameObject);
		}
		// 保存された設定を読む (SaveOptions と同じキー)
		BGMVolume = PlayerPrefs.GetFloat("BGMVolume", 0.5f);
		SEVolume = PlayerPrefs.GetFloat("SEVolume", 0.5f);
		EffectVolume = PlayerPrefs.GetFloat("EffectVolume", 0.5f);
		ShadowVolume = PlayerPrefs.GetInt("ShadowVolume", 1);
		LanguageID = PlayerPrefs.GetInt("LanguageID", 0);
		HspeedVolume = PlayerPrefs.GetFloat("HspeedVolume", 0.5f);
		HspeedIsNormal = PlayerPrefs.GetInt("HspeedIsNormal", 1);
		VspeedVolume = PlayerPrefs.GetFloat("VspeedVolume", 0.5f);
		VspeedIsNormal = PlayerPrefs.GetInt("VspeedIsNormal", 1);
		CameraVolume = PlayerPrefs.GetInt("CameraVolume", 0);
	}

	//---------- テキスト ----------//
	public string GetText(int id){
		// Any LanguageID other than 1 gives English.
		return (LanguageID == 1) ? jp[id] : en[id];
	}

	public int ShadowNameID {
		get { return (int)TEXT.SHADOW_OFF + ShadowVolume; }
	}
	public int LanguageNameID {
		get { return (int)TEXT.LANGUAGE_EN + LanguageID; }
	}
	public int HspeedIsNormalID {
		get { return (int)TEXT.HSPEED_REVERSE + HspeedIsNormal; }
	}
	public int VspeedIsNormalID {
		get { return (int)TEXT.VSPEED_REVERSE + VspeedIsNormal; }
	}
	public int CameraNameID {
		get { return (int)TEXT.CAMERA_FREE + CameraVolume; }
	}

	//---------- サウンド ----------//
	public void PlaytBGM(BGM id){
		// The enum value is the array index, so BGMClips must follow the BGM order.
		BGMSource.clip = BGMClips[(int)id];
		BGMSource.loop = true;
		BGMSource.volume = BGMVolume;
		BGMSource.Play();
	}

	public void StopBGM(){
		BGMSource.Stop();
	}

	/// <summary>
	/// Each sound gets an object of its own under AudioObject; AudioManager removes it once it
	/// has ended.
	/// </summary>
	public void PlaySE(SE id, float pitch = 1.0f){
		GameObject obj = new GameObject("SE_" + id);
		obj.transform.parent = AudioObject.transform;
		AudioSource source = obj.AddComponent<AudioSource>();
		source.clip = SEClips[(int)id];
		source.volume = SEVolume;
		source.pitch = pitch;
		source.Play();
		obj.AddComponent<AudioManager>();
	}

	public void PlayJingle(JINGLE id){
		JingleSource.clip = JingleClips[(int)id];
		// The jingle plays at the BGM volume, not the SE volume.
		JingleSource.volume = BGMVolume;
		JingleSource.Play();
	}

	public void StopAllJingles(){
		JingleSource.Stop();
	}

	//---------- ステージ ----------//
	public int GetStageCount(){
		return StagePrefabs.Length;
	}

	public void SetStageIndex(int index){
		stageIndex = index;
	}

	public int GetStageIndex(){
		return stageIndex;
	}

	public GameObject GetStageObject(){
		return StagePrefabs[stageIndex];
	}

	public string GetStageName(){
		// The index is zero-based, so stage index 0 is named "001".
		return getPreZero(stageIndex + 1, 3);
	}

	/// <summary>
	/// The element prefab named as a stage's placeholder child, or null.
	/// </summary>
	public GameObject GetStagePrefabDB(string name){
		foreach(GameObject prefab in StageElementPrefabs){
			if(prefab.name == name){
				return prefab;
			}
		}
		return null;
	}

	public string getPreZero(int num, int digits){
		// PadLeft only adds zeros and never cuts, so 7 gives "007" while 1234 stays "1234".
		return num.ToString().PadLeft(digits, '0');
	}

	/// <summary>
	/// Counts the normal dynamites in the array, only those on the stage when onStage is set.
	/// </summary>
	public int getNumDynamitesOnStage(DynamiteController[] dynamites, bool onStage){
		int num = 0;
		foreach(DynamiteController dc in dynamites){
			// Null entries are skipped, and onStage false counts every normal dynamite.
			if(dc && dc.isNormalDynamite && (!onStage || dc.isOnStage)){
				num++;
			}
		}
		return num;
	}

	//---------- セーブデータ ----------//
	public int LoadStageScore(string stageName){
		// The key for stage "001" is "Score001"; a stage never saved reads as 0.
		return PlayerPrefs.GetInt("Score" + stageName, 0);
	}

	public int LoadStageScore(int index){
		return LoadStageScore(getPreZero(index + 1, 3));
	}

	/// <summary>
	/// -1 for a stage never cleared.
	/// </summary>
	public int LoadStageBadgeID(string stageName){
		return PlayerPrefs.GetInt("Badge" + stageName, -1);
	}

	public int LoadStageBadgeID(int index){
		return LoadStageBadgeID(getPreZero(index + 1, 3));
	}

	public void SaveStageScore(string stageName, int score){
		PlayerPrefs.SetInt("Score" + stageName, score);
	}

	public void SaveStageBadge(string stageName, int badgeID){
		PlayerPrefs.SetInt("Badge" + stageName, badgeID);
	}

	public string LoadPlayerName(){
		return PlayerPrefs.GetString("PlayerName", "");
	}

	public void SavePlayerName(string name){
		PlayerPrefs.SetString("PlayerName", name);
	}

	public void ClearAllData(){
		// Removes the settings as well, so the next Awake falls back to the defaults.
		PlayerPrefs.DeleteAll();
	}

	//---------- ランキング ----------//
	/// <summary>
	/// The sum of the score's decimal digits, modulo 10.
	/// </summary>
	public int ScoreCheckDigit(int score){
		int sum = 0;
		// 1234 gives 1 + 2 + 3 + 4 = 10 and so 0; the sign is dropped first, so -47 gives 11 and
		// so 1, and 0 gives 0.
		for(int s = System.Math.Abs(score); s > 0; s /= 10){
			sum += s % 10;
		}
		return sum % 10;
	}

	public string GetCountryName(){
		// The two-letter ISO code of the system's current region, such as "JP".
		return System.Globalization.RegionInfo.CurrentRegion.TwoLetterISORegionName;
	}
}
