// Stand-in for the Google Play billing plugin's store calls. It answers unpaid: nothing is ever owned,
// so consuming a product answers with consumePurchaseFailedEvent.
using UnityEngine;

public static class GoogleIAB {
	public static void consumeProduct(string sku) {
		Debug.Log("[store] consumeProduct " + sku);
		if (GoogleIABManager.consumePurchaseFailedEvent != null) {
			GoogleIABManager.consumePurchaseFailedEvent("not owned: " + sku);
		}
	}
}
