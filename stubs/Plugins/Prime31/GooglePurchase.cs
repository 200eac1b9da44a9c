// Stand-in for Prime31's GooglePurchase, GooglePurchaseState and GoogleSkuInfo (Google Play billing records).
public enum GooglePurchaseState
{
	Purchased,
	Canceled,
	Refunded
}

public class GooglePurchase
{
	public string orderId;
	public string productId;
	public GooglePurchaseState purchaseState;
	public string originalJson;
	public string signature;

	public override string ToString()
	{
		return string.Format("<GooglePurchase> orderId: {0}, productId: {1}, purchaseState: {2}", orderId, productId, purchaseState);
	}
}

public class GoogleSkuInfo
{
}
