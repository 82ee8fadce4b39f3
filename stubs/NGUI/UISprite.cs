// Stand-in for the NGUI kit's UISprite: an atlas picture by name, which can be shown partly filled.
using UnityEngine;

public class UISprite : UIWidget {
	public string spriteName = "";
	[SerializeField] private float fill = 1f;

	public float fillAmount {
		get { return fill; }
		set { fill = Mathf.Clamp01(value); }
	}
}
