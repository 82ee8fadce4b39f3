// Stand-in for the NGUI kit's UIWidget: the shared base of labels and sprites, holding their tint and alpha.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;

	public float alpha {
		get { return color.a; }
		set { color = new Color(color.r, color.g, color.b, value); }
	}
}
