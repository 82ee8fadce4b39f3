// Stand-in for the offer-wall plugin's Android bridge: spending offer-wall points only prints the call.
using UnityEngine;

public static class TapjoyPluginAndroid {
	public static void SpendTapPoints(int points) {
		Debug.Log("[offer wall] SpendTapPoints " + points);
	}
}
