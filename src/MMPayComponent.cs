using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Pay component of the "mm" channel: buys shopitem.mmsaleid through MMPlugin, whose answers come
/// back to MMManager and on through MMEventManager; a paid order is confirmed with the server.
/// </summary>
public class MMPayComponent : PayComponent
{
	private const string MMAppId = "YOUR_MM_APP_ID";
	private const string MMAppKey = "YOUR_MM_APP_KEY";

	void Awake()
	{
		// The store calls back an object by name; one MMManager is created only when none exists.
		MMManager manager = FindObjectOfType(typeof(MMManager)) as MMManager;
		if (manager == null)
		{
			GameObject go = new GameObject("MMManager");
			manager = go.AddComponent<MMManager>();
		}
		MMPlugin.SetCallbackHandler(manager.gameObject.name);
	}

	void OnEnable()
	{
		MMEventManager.onPurchaseSucceed += purchaseSucceed;
		MMEventManager.onPurchaseFaild += purchaseFaild;
	}

	void OnDisable()
	{
		MMEventManager.onPurchaseSucceed -= purchaseSucceed;
		MMEventManager.onPurchaseFaild -= purchaseFaild;
	}

	public override void buyItem(ShopItemData temp)
	{
		base.buyItem(temp);
		MMPlugin.purchaseItem(MMAppId, MMAppKey, temp.mmsaleid);
	}

	private void purchaseSucceed(string orderid)
	{
		StartCoroutine(confirmBuy(orderid));
	}

	private void purchaseFaild()
	{
		faild();
		MenuManager.getMenuManager().showConfirmMenu(this, null, "shop.buy.faild", null);
	}

	IEnumerator confirmBuy(string orderid)
	{
		GameAPIComponent apiComponent = new GameAPIComponent();
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("orderId", orderid);
		parameters.Add("productId", shopitem.mmsaleid);

		yield return StartCoroutine(apiComponent.checkPurchase(parameters));

		if (apiComponent.isSuccess)
		{
			success();
			MenuManager.getMenuManager().showConfirmMenu(this, null, "shop.buy.success", null);
		}
		else
		{
			faild();
			MenuManager.getMenuManager().showConfirmMenu(this, null, "shop.buy.faild", null);
		}
	}
}
