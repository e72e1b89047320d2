// Stands for the Java class com.sec.android.iap.sample.activity.SamsungIAPUnity (Samsung in-app purchase), reached through AndroidJavaClass/AndroidJavaObject.
using android.app;
using UnityEngine;

namespace com.sec.android.iap.sample.activity
{
	/// <summary>
	/// There is no Samsung store here: every purchase is answered unpaid, as UnitySendMessage would,
	/// by sending onPurchaseFaild to the GameObject named by setHandlerClass.
	/// </summary>
	public class SamsungIAPUnity
	{
		private static SamsungIAPUnity instance;
		private static string handlerClass;

		public static SamsungIAPUnity getInstance()
		{
			if (instance == null)
				instance = new SamsungIAPUnity();
			return instance;
		}

		public static void setHandlerClass(string handlerName)
		{
			handlerClass = handlerName;
		}

		public void purchaseItem(Activity activity, string groupid, string itemid, int mode)
		{
			GameObject handler = handlerClass == null ? null : GameObject.Find(handlerClass);
			if (handler == null)
			{
				Debug.Log("SamsungIAPUnity: no handler object for the purchase of " + itemid);
				return;
			}
			handler.SendMessage("onPurchaseFaild");
		}
	}
}
