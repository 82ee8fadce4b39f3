// Stand-in for the NGUI kit's UITweener: the base of the tweens. A tween stays still until Play (or a
// subclass's Begin); then each Update moves its factor toward 1 (forward) or 0 (back) by
// Time.deltaTime / duration and applies the value there, and it stops at the end. ResetToBeginning
// puts it back at the start of its current direction.
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public float duration = 1f;
	private float factor;
	private bool forward = true;
	private bool playing;

	public void Play(bool forward) {
		this.forward = forward;
		playing = true;
		enabled = true;
	}

	public void ResetToBeginning() {
		factor = forward ? 0f : 1f;
		Sample(factor);
	}

	protected void PlayFromStart(float duration) {
		this.duration = duration;
		forward = true;
		ResetToBeginning();
		Play(true);
	}

	void Update() {
		if (!playing) {
			return;
		}
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		factor = Mathf.Clamp01(forward ? factor + step : factor - step);
		Sample(factor);
		if (factor == (forward ? 1f : 0f)) {
			playing = false;
		}
	}

	// Applies the value at factor f (0 = from, 1 = to).
	protected abstract void Sample(float f);
}
