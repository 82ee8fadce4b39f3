// Stand-in for the NGUI kit's TweenScale: grows or shrinks transform.localScale.
using UnityEngine;

/// <summary>
/// Scales localScale evenly and only once; NGUI's TweenScale also offers easing curves, looping and
/// ping-pong.
/// </summary>
public class TweenScale : UITweener {
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float f) {
		transform.localScale = Vector3.Lerp(from, to, f);
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale) {
		TweenScale tw = go.GetComponent<TweenScale>();
		if (tw == null) {
			tw = go.AddComponent<TweenScale>();
		}
		tw.from = go.transform.localScale;
		tw.to = scale;
		tw.PlayFromStart(duration);
		return tw;
	}
}
