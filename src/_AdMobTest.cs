using UnityEngine;

/// <summary>
/// For Admob testing.
/// </summary>
public class _AdMobTest : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Shows only a fixed label; no ad state is read here.
	/// </summary>
	void OnGUI()
	{
		GUILayout.BeginArea(new Rect(0, 100, 500, 500));
		GUILayout.Label("AdMob.Inst.AdMobBannerHandle:");
		GUILayout.EndArea();
	}
}
