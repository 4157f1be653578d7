/*
 * Checks each frame whether the current touch lies over the box area at the bottom centre of the
 * screen, and exposes the result as isOverFinger.
 */
using UnityEngine;

public class DynamiteBoxManager : MonoBehaviour {

	private static DynamiteBoxManager inst = null;
	public static DynamiteBoxManager Inst {
		get { return inst; }
	}
	
	void Awake (){
		if( inst == null )
			inst = this;
	}

	private GamePlay gplay;
	private TouchPanel tpanel;

	private bool _isOverFinger = false;
	public bool isOverFinger {
		get { return _isOverFinger;}
	}

	// Use this for initialization
	void Start () {
		gplay = GamePlay.Inst;
		tpanel = gplay.GetComponent<TouchPanel>();
	}
	
	// Update is called once per frame
	void Update () {
		Vector2 tpos = tpanel.TouchPosition;
		Vector2 normalTPos = new Vector2(tpos.x/Screen.width, tpos.y/Screen.height);
		// The area is the bottom 12% of the height and the middle 30% of the width; on 1920x1080,
		// a touch at (960, 100) normalises to (0.5, 0.093) and counts.
		if(normalTPos.y <= 0.12f && normalTPos.x>=0.35f && normalTPos.x<=0.65f){
			_isOverFinger = true;
		}else{
			_isOverFinger = false;
		}
	}
}
