/*
 * Bridges Unity to a Java in-app purchase class on Android. purchaseItem lazily loads that Java
 * class and the current activity. It then passes the handler name "SamsungPlugin" to the Java side
 * and starts a purchase with a fixed mode. Results come back through the instance callback methods
 * below, which log them and re-raise them as static events on SamsungEventManager.
 */
using System;
using UnityEngine;
using JsonFx.Json;

public class SamsungEventManager
{
    //购买失败
    public delegate void PurchaseFaild();
    public static event PurchaseFaild onPurchaseFaild;

    //购买成功
    public delegate void PurchaseSucceed(String result);
    public static event PurchaseSucceed onPurchaseSucceed;

    //取消购买
    public delegate void UserCancel();
    public static event UserCancel onUserCancel;

    /// <summary>
    /// Each raise method checks for null because invoking an event that has no subscribers would
    /// throw a NullReferenceException.
    /// </summary>
    public static void doPurchaseFaild()
    {
        if (onPurchaseFaild != null)
        {
            onPurchaseFaild();
        }
    }

    public static void doPurchaseSucceed(String result)
    {
        if (onPurchaseSucceed != null)
        {
            onPurchaseSucceed(result);
        }
    }

    public static void doUserCancel()
    {
        if (onUserCancel != null)
        {
            onUserCancel();
        }
    }
}

public class PurchaseVO{       
	private String paymentId; //订单号
	private String purchaseId; //购买号
	private String purchaseDate;  //购买日期
	private String verifyUrl;     //验证URL
}

public class SamsungPlugin : MonoBehaviour {

	private static AndroidJavaObject currentActivity = null;
	private static AndroidJavaClass samsungConnect = null;
	private static AndroidJavaObject samsungConnectInstance = null;
    /// <summary>
    /// Passed unchanged as the last argument of every purchase request.
    /// </summary>
    private static int mode = 1;

	private static AndroidJavaClass SamsungConnect {
		get {
			if (samsungConnect == null) {
				Debug.Log ("C#: Loading SamsungPlugin");
				AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				// currentActivity is set only here, so it stays null until SamsungConnect has been
				// read once; purchaseItem reads it only after SetCallbackHandler has done so.
				currentActivity = jc.GetStatic<AndroidJavaObject> ("currentActivity");
				samsungConnect = new AndroidJavaClass("com.sec.android.iap.sample.activity.SamsungIAPUnity");
			}
			return samsungConnect; 
		}
	}

	private static AndroidJavaObject SamsungConnectInstance {
		get{
			if (samsungConnectInstance == null) {
				samsungConnectInstance = SamsungConnect.CallStatic<AndroidJavaObject>("getInstance");
			}
			return samsungConnectInstance;
		}
	}

	public static void SetCallbackHandler(string handlerName)
	{
		SamsungConnect.CallStatic("setHandlerClass", handlerName);
	}

	public static void purchaseItem(string groupid, string itemid)
	{
		SetCallbackHandler("SamsungPlugin");
		SamsungConnectInstance.Call("purchaseItem", currentActivity, groupid, itemid, mode);
	}

	public void onUserCancel()
	{
		Debug.LogError ("SamsungPlugin:doUserCancel");
		SamsungEventManager.doUserCancel ();
	}

	public void onPurchaseFaild()
	{
		Debug.LogError ("SamsungPlugin:onPurchaseFaild");
		SamsungEventManager.doPurchaseFaild ();
	}

	public void onPurchaseSucceed(string result)
	{
		Debug.LogError ("SamsungPlugin:onPurchaseSucceed");
		Debug.LogError(result);
		SamsungEventManager.doPurchaseSucceed(result);
	}
}
