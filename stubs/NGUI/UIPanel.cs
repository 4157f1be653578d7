// Stand-in for the UI library (NGUI): UIPanel, the clipping panel. Only the clip offset that
// ScrollManager sets is kept; nothing is clipped or drawn.
using UnityEngine;

public class UIPanel : MonoBehaviour {
	public Vector2 clipOffset;
}
