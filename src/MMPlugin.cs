/*
 * Static bridge to an Android Java purchase class. MMConnect lazily binds the class and records
 * the current activity, and MMConnectInstance caches the object returned by its getInstance.
 * SetCallbackHandler passes a handler name to the class. purchaseItem sends the app id, key and
 * item id with the activity.
 */
using UnityEngine;  

public class MMPlugin : MonoBehaviour {

	private static AndroidJavaObject currentActivity = null;
	private static AndroidJavaClass mmConnect = null;	
	private static AndroidJavaObject mmConnectInstance = null;


	private static AndroidJavaClass MMConnect
	{
		get
		{
			if (mmConnect == null)
			{ 		
				Debug.Log("C#: Loading MMPlugin");
				AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
				mmConnect = new AndroidJavaClass("com.dorrora.mm.MMIAPUnity");
			}
			
			
			return mmConnect;
		}
	}
	
	/// <summary>
	/// Goes through MMConnect first, so currentActivity is already set when purchaseItem passes it.
	/// </summary>
	private static AndroidJavaObject MMConnectInstance
	{
		get
		{
			if (mmConnectInstance == null)
			{
				mmConnectInstance = MMConnect.CallStatic<AndroidJavaObject>("getInstance");
				
			}
			return mmConnectInstance;
		}
	}

    /// <summary>
    /// Called statically on the class, not on the cached instance.
    /// </summary>
    public static void SetCallbackHandler(string handlerName)
    {
        MMConnect.CallStatic("setHandlerClass", handlerName);
    }
	
	
	public static void purchaseItem (string appid,string appkey,string itemid){
		
		MMConnectInstance.Call ("purchaseItem",currentActivity,appid,appkey,itemid);
		
	}


	
}
