// Stand-in for the UI library (NGUI): UIGrid, which lays its children out in cells. Children
// go in child order, left to right, columns per row (0 = all in one row), rows downward.
using UnityEngine;

public class UIGrid : MonoBehaviour {
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int columns = 0;

	public void AddChild(Transform child) {
		if (child.parent != transform) {
			child.parent = transform;
		}
		Reposition();
	}

	void Reposition() {
		for (int i = 0; i < transform.childCount; i++) {
			Transform t = transform.GetChild(i);
			int col = (columns > 0) ? i % columns : i;
			int row = (columns > 0) ? i / columns : 0;
			t.localPosition = new Vector3(col * cellWidth, -row * cellHeight, t.localPosition.z);
		}
	}
}
