// Stands for the App Store in-app purchase plugin (StoreKitManager, StoreKitBinding): no store here, so every purchase fails.
using System;
using UnityEngine;

// Events that only a real store answer would raise are declared for the game to subscribe to.
#pragma warning disable CS0067

public class StoreKitManager : MonoBehaviour
{
	public static event Action<string, string, int> purchaseSuccessful;
	public static event Action<string> purchaseCancelled;
	public static event Action<string> purchaseFailed;

	internal static void raisePurchaseFailed(string error)
	{
		if (purchaseFailed != null)
			purchaseFailed(error);
	}
}

public static class StoreKitBinding
{
	public static void purchaseProduct(string productIdentifier, int quantity)
	{
		StoreKitManager.raisePurchaseFailed("purchase of " + productIdentifier + " not paid");
	}
}
