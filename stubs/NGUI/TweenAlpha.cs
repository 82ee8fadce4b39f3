// Stand-in for the NGUI kit's TweenAlpha: fades the UILabel/UISprite, UIPanel or SpriteRenderer on its object.
using UnityEngine;

public class TweenAlpha : UITweener {
	public float from = 1f;
	public float to = 1f;

	protected override void Sample(float f) {
		float a = Mathf.Lerp(from, to, f);
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) {
			widget.alpha = a;
		}
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) {
			panel.alpha = a;
		}
		SpriteRenderer sr = GetComponent<SpriteRenderer>();
		if (sr != null) {
			Color c = sr.color;
			sr.color = new Color(c.r, c.g, c.b, a);
		}
	}
}
