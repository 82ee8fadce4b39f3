// Stand-in for the NGUI kit's UIInput: a text field; selecting it would open the phone's keyboard.
using UnityEngine;

public class UIInput : MonoBehaviour {
	public string value = "";
	public bool isSelected;

	// Host hook: the phone's keyboard typing into the field (`send PATH Type TEXT`).
	void Type(string text) { value = text; }
}
