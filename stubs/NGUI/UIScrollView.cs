// Stand-in for the UI library (NGUI): UIScrollView, a view dragged sideways by a finger. No
// hit-testing: while a finger is down, its horizontal movement since the last frame moves the
// view's localPosition.x, and isDragging is true from the first movement until the finger lifts.
using UnityEngine;

public class UIScrollView : MonoBehaviour {
	public bool isDragging;

	bool mPressed;
	float mLastX;

	void Update() {
		if (Input.touchCount == 0) {
			mPressed = false;
			isDragging = false;
			return;
		}
		float x = Input.GetTouch(0).position.x;
		if (mPressed && x != mLastX) {
			Vector3 p = transform.localPosition;
			transform.localPosition = new Vector3(p.x + (x - mLastX), p.y, p.z);
			isDragging = true;
		}
		mPressed = true;
		mLastX = x;
	}
}
