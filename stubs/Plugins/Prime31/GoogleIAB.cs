// Stand-in for Prime31's GoogleIAB (Google Play billing): answers unpaid; only a test's own call sets a purchase.
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
	// purchases a test has set, bought by the next purchaseProduct of their product
	static readonly Dictionary<string, GooglePurchase> forTest = new Dictionary<string, GooglePurchase>();
	// bought and not yet consumed
	static readonly Dictionary<string, GooglePurchase> owned = new Dictionary<string, GooglePurchase>();

	/// <summary>
	/// For tests only: the next purchaseProduct of purchase.productId succeeds with this purchase.
	/// </summary>
	public static void SetPurchaseForTest(GooglePurchase purchase)
	{
		forTest[purchase.productId] = purchase;
	}

	public static void init(string publicKey)
	{
		Debug.Log("GoogleIAB.init");
		GoogleIABManager.BillingSupported();
	}

	public static void queryInventory(string[] skus)
	{
		List<GooglePurchase> purchases = new List<GooglePurchase>();
		foreach (string sku in skus)
		{
			GooglePurchase purchase;
			if (owned.TryGetValue(sku, out purchase))
			{
				purchases.Add(purchase);
			}
		}
		GoogleIABManager.QueryInventorySucceeded(purchases, new List<GoogleSkuInfo>());
	}

	public static void purchaseProduct(string sku, string developerPayload)
	{
		GooglePurchase purchase;
		if (!forTest.TryGetValue(sku, out purchase))
		{
			// BILLING_RESPONSE_RESULT_USER_CANCELED: nothing was paid
			GoogleIABManager.PurchaseFailed("Purchase not made: " + sku, 1);
			return;
		}
		forTest.Remove(sku);
		owned[sku] = purchase;
		GoogleIABManager.PurchaseSucceeded(purchase);
	}

	public static void consumeProduct(string sku)
	{
		GooglePurchase purchase;
		if (!owned.TryGetValue(sku, out purchase))
		{
			GoogleIABManager.ConsumePurchaseFailed("Item not owned: " + sku);
			return;
		}
		owned.Remove(sku);
		GoogleIABManager.ConsumePurchaseSucceeded(purchase);
	}

	public static void consumeProducts(string[] skus)
	{
		foreach (string sku in skus)
		{
			consumeProduct(sku);
		}
	}
}
