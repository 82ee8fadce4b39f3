// Stand-in for the Google Play billing plugin's GoogleSkuInfo: a product on sale and its price text.
public class GoogleSkuInfo {
	public string productId;
	public string price;

	public override string ToString() {
		return "<GoogleSkuInfo> productId: " + productId + ", price: " + price;
	}
}
