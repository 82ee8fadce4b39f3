// Stand-in for the NGUI kit's TweenRotation: turns between two sets of Euler angles. The engine stand-in
// has no rotation on Transform, so the tween keeps the current angles in `value`.
using UnityEngine;

public class TweenRotation : UITweener {
	public Vector3 from;
	public Vector3 to;
	public Vector3 value;

	protected override void Sample(float f) {
		value = Vector3.Lerp(from, to, f);
	}
}
