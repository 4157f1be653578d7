// Stand-in for the UI library (NGUI): UITweener and its TweenScale / TweenPosition, which move a
// transform from "from" to "to" every frame while enabled. The factor (0 = from, 1 = to) grows by
// Time.deltaTime / duration after the delay, in the current direction. Once stops at the end and
// disables itself, Loop wraps around, PingPong turns back at either end.
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;
	public float delay = 0f;
	public int tweenGroup = 0;
	public bool ignoreTimeScale = true;

	// Serialized so a copy made by Instantiate carries on where the original was.
	[SerializeField] float mFactor = 0f;
	[SerializeField] float mDirection = 1f;
	[SerializeField] float mDelayLeft = -1f;

	void Update() {
		float dt = Time.deltaTime;
		if (mDelayLeft < 0f) {
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0f) {
			mDelayLeft -= dt;
			if (mDelayLeft > 0f) {
				return;
			}
			dt = -mDelayLeft;
			mDelayLeft = 0f;
		}
		mFactor += (duration > 0f) ? mDirection * dt / duration : mDirection;
		if (style == Style.Loop) {
			if (mFactor > 1f) {
				mFactor -= Mathf.Floor(mFactor);
			} else if (mFactor < 0f) {
				mFactor += Mathf.Ceil(-mFactor);
			}
		} else if (style == Style.PingPong) {
			if (mFactor > 1f) {
				mFactor = 2f - mFactor;
				mDirection = -mDirection;
			} else if (mFactor < 0f) {
				mFactor = -mFactor;
				mDirection = -mDirection;
			}
		}
		if (style == Style.Once && ((mDirection > 0f && mFactor >= 1f) || (mDirection < 0f && mFactor <= 0f))) {
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor);
			enabled = false;
			return;
		}
		Sample(mFactor);
	}

	// Back to the start of the current direction (from when playing forward), applied at once;
	// the delay counts again.
	public void ResetToBeginning() {
		mFactor = (mDirection < 0f) ? 1f : 0f;
		mDelayLeft = -1f;
		Sample(mFactor);
	}

	public void PlayForward() {
		mDirection = 1f;
		enabled = true;
	}

	// Turns the direction around: back toward from when part-way or at the end, forward otherwise.
	public void Toggle() {
		mDirection = (mFactor > 0f) ? -mDirection : 1f;
		enabled = true;
	}

	protected abstract void Sample(float factor);
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float factor) {
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor) {
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}
}
