// Stands for the Tapjoy offer-wall plugin (TapjoyPlugin, TapjoyViewType): no Tapjoy service here, so the connection fails and no view is shown.
using System;
using UnityEngine;

// Events that only the real Tapjoy service would raise are declared for the game to subscribe to.
#pragma warning disable CS0067

public enum TapjoyViewType
{
}

public class TapjoyPlugin : MonoBehaviour
{
	public static event Action connectCallSucceeded;
	public static event Action connectCallFailed;
	public static event Action awardTapPointsSucceeded;
	public static event Action awardTapPointsFailed;
	public static event Action<int> tapPointsEarned;
	public static event Action videoAdStarted;
	public static event Action videoAdFailed;
	public static event Action videoAdCompleted;
	public static event Action<TapjoyViewType> viewOpened;
	public static event Action<TapjoyViewType> viewClosed;
	public static event Action showOffersFailed;

	// The stand-in logs what it does either way.
	public static void EnableLogging(bool enable)
	{
	}

	public static void RequestTapjoyConnect(string appId, string secretKey)
	{
		log("connect " + appId + " failed: no Tapjoy service");
		if (connectCallFailed != null)
			connectCallFailed();
	}

	public static void SetUserID(string id)
	{
		log("user " + id);
	}

	public static void ShowOffers()
	{
		log("no offers to show");
		if (showOffersFailed != null)
			showOffersFailed();
	}

	public static void ShowDefaultEarnedCurrencyAlert()
	{
		log("no currency earned");
	}

	public static void ShowFullScreenAd()
	{
		log("no full screen ad to show");
	}

	private static void log(string message)
	{
		Debug.Log("Tapjoy: " + message);
	}
}
