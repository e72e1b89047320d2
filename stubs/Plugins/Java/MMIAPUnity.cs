// Stands for the Java class com.dorrora.mm.MMIAPUnity (China Mobile MM billing), reached through AndroidJavaClass/AndroidJavaObject.
using android.app;
using UnityEngine;

namespace com.dorrora.mm
{
	/// <summary>
	/// There is no MM store here: every purchase is answered unpaid, as UnitySendMessage would,
	/// by sending onPurchaseFaild to the GameObject named by setHandlerClass.
	/// </summary>
	public class MMIAPUnity
	{
		private static MMIAPUnity instance;
		private static string handlerClass;

		public static MMIAPUnity getInstance()
		{
			if (instance == null)
				instance = new MMIAPUnity();
			return instance;
		}

		public static void setHandlerClass(string handlerName)
		{
			handlerClass = handlerName;
		}

		public void purchaseItem(Activity activity, string appid, string appkey, string itemid)
		{
			GameObject handler = handlerClass == null ? null : GameObject.Find(handlerClass);
			if (handler == null)
			{
				Debug.Log("MMIAPUnity: no handler object for the purchase of " + itemid);
				return;
			}
			handler.SendMessage("onPurchaseFaild", "purchase of " + itemid + " not paid");
		}
	}
}
