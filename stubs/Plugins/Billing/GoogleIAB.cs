// Stands for the Google Play in-app billing plugin (GoogleIAB, GoogleIABManager, GooglePurchase, GoogleSkuInfo): no store here, so nothing is owned and every purchase fails.
using System;
using System.Collections.Generic;

// Events that only a real store answer would raise are declared for the game to subscribe to.
#pragma warning disable CS0067

public static class GoogleIAB
{
	/// <summary>
	/// Billing starts at once; answers come back through GoogleIABManager's events.
	/// </summary>
	public static void init(string publicKey)
	{
		GoogleIABManager.raiseBillingSupported();
	}

	public static bool areSubscriptionsSupported()
	{
		return false;
	}

	public static void queryInventory(string[] skus)
	{
		GoogleIABManager.raiseQueryInventorySucceeded(new List<GooglePurchase>(), new List<GoogleSkuInfo>());
	}

	public static void purchaseProduct(string productId)
	{
		GoogleIABManager.raisePurchaseFailed("purchase of " + productId + " not paid");
	}

	public static void consumeProduct(string productId)
	{
		GoogleIABManager.raiseConsumePurchaseFailed(productId + " is not owned");
	}
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void raiseBillingSupported()
	{
		if (billingSupportedEvent != null)
			billingSupportedEvent();
	}

	internal static void raiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		if (queryInventorySucceededEvent != null)
			queryInventorySucceededEvent(purchases, skus);
	}

	internal static void raisePurchaseFailed(string error)
	{
		if (purchaseFailedEvent != null)
			purchaseFailedEvent(error);
	}

	internal static void raiseConsumePurchaseFailed(string error)
	{
		if (consumePurchaseFailedEvent != null)
			consumePurchaseFailedEvent(error);
	}
}

public class GooglePurchase
{
	public string productId { get; set; }
	public string packageName { get; set; }
	public string purchaseToken { get; set; }
}

public class GoogleSkuInfo
{
}
