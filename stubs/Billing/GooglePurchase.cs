// Stand-in for the Google Play billing plugin's GooglePurchase: one bought product.
public class GooglePurchase {
	public string productId;

	public override string ToString() {
		return "<GooglePurchase> productId: " + productId;
	}
}
