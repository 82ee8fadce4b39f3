// Stand-in for the NGUI kit's UILabel: a line of text on the user interface.
using UnityEngine;

public class UILabel : UIWidget {
	public string text = "";
}
