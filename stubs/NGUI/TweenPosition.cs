// Stand-in for the NGUI kit's TweenPosition: moves transform.localPosition.
using UnityEngine;

/// <summary>
/// Moves localPosition evenly and only once; NGUI's TweenPosition also offers easing curves,
/// looping and ping-pong.
/// </summary>
public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float f) {
		transform.localPosition = Vector3.Lerp(from, to, f);
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) {
		TweenPosition tw = go.GetComponent<TweenPosition>();
		if (tw == null) {
			tw = go.AddComponent<TweenPosition>();
		}
		tw.from = go.transform.localPosition;
		tw.to = pos;
		tw.PlayFromStart(duration);
		return tw;
	}
}
