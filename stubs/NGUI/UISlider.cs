// Stand-in for the UI library (NGUI): UISlider, a slider whose value runs from 0 to 1. host/'s
// `slide` sets the value; nothing is drawn.
using UnityEngine;

public class UISlider : MonoBehaviour {
	[SerializeField] float mValue = 1f;

	public float value {
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}
