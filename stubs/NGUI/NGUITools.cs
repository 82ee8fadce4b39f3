// Stand-in for the NGUI kit's NGUITools helpers: only SetActive, which shows or hides an object.
using UnityEngine;

public static class NGUITools {
	public static void SetActive(GameObject go, bool state) {
		if (go != null) {
			go.SetActive(state);
		}
	}
}
