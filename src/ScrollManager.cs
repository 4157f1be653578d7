/*
 * Scrolls the stage-select pages. It restores the saved page position, and while the user drags it
 * picks the page boundary to settle on. Each frame it eases the panel toward that boundary and
 * moves the clip offset with it.
 */
using UnityEngine;

public class ScrollManager : MonoBehaviour {
	
	private GameManager gmanager;
	private UIScrollView scrollView;
	private UIPanel panel;
	
	/// <summary>
	/// Matches the 700-unit page spacing used by GridManager.
	/// </summary>
	private int pageWidth = 700;
	private float wantedPosX;
	private float prevPosX;
	
	// Use this for initialization
	void Start () {
		gmanager = GameManager.Inst;
		
		scrollView = GetComponent<UIScrollView>();
		panel = GetComponent<UIPanel>();
		
		if( (!gmanager) || (!scrollView) || (!panel) ){
			Application.LoadLevel("Title");
			return;
		}
		
		// Starts at the position IconClick saved, so returning to the list reopens the last page.
		positioning(gmanager.ViewPosition.x);
		
		wantedPosX = transform.localPosition.x;
	}
	
	// Update is called once per frame
	void Update () {
		if( scrollView.isDragging ){
			// Rounds down to a page boundary; for example, x = -1000 gives -(floor(1000/700))*700
			// = -700.
			wantedPosX = -(Mathf.Floor( (-transform.localPosition.x) / pageWidth) ) * pageWidth;
			
			// Moving left since the last frame aims one page further, so -700 becomes -1400.
			if(transform.localPosition.x < prevPosX){
				wantedPosX -= pageWidth;
			}
			
			if(wantedPosX > 0){
				wantedPosX = 0;
			}
			// Clamps to eight pages, from 0 down to -4900.
			if(wantedPosX < -pageWidth*7){
				wantedPosX = -pageWidth*7;
			}
		}
		
		// Covers a share of 5 times deltaTime of the remaining distance each frame, so the motion
		// eases out.
		float posx = Mathf.Lerp(transform.localPosition.x, wantedPosX, 5f*Time.deltaTime);
		
		positioning(posx);
		
		
		// Recorded after moving, so the next frame's direction test compares against this frame.
		prevPosX = transform.localPosition.x;
	}
	
	void positioning(float posx){
		transform.localPosition = new Vector3(posx, transform.localPosition.y, transform.localPosition.z);
		// Offsets the clip opposite to the move, so the visible window stays in place while the
		// content scrolls.
		panel.clipOffset = new Vector2(-transform.localPosition.x, 0f);
	}
}
