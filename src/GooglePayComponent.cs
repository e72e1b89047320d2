/*
 * Runs a Google Play purchase as a chain of billing callbacks: buyItem initializes billing, the
 * supported event queries inventory, and the inventory result either consumes an already owned
 * copy of the item or starts a new purchase. The server check in confirmBuy ends the chain with
 * success() or faild(). The flag isLiveproductNoXiaoFei and mPurchase carry state between these
 * callbacks, and the flag decides whether consumption happens before or after the server check.
 * The handlers are static events attached in OnEnable and removed in OnDisable, so only an enabled
 * component reacts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class GooglePayComponent:PayComponent
{
	/// <summary>
	/// The purchase being confirmed. It is set either from an owned purchase found in inventory or
	/// from a fresh purchase result, and confirmBuy reads it.
	/// </summary>
	private GooglePurchase mPurchase;
	private bool isLiveproductNoXiaoFei = false;//是否是不消费的永久商品。

	/// <summary>
	/// Calls the base first, then initializes billing with the public key; the rest of the flow
	/// continues in the billing callbacks, not here.
	/// </summary>
	public override void buyItem (ShopItemData temp)
	{
		base.buyItem (temp);
		//初始化并设置publickey
		GoogleIAB.init (Constrant.GoogleAppPubilcKey);

		GoogleIAB.areSubscriptionsSupported ();
	}

	void OnEnable ()
	{
		// Listen to all events for illustration purposes
		GoogleIABManager.billingSupportedEvent += billingAndroidSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingAndroidNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryAndroidInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryAndroidInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseAndroidCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseAndroidSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseAndroidFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseAndroidSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseAndroidFailedEvent;
	}

	/// <summary>
	/// Removing the handlers here keeps the static events from calling into a disabled or destroyed
	/// component.
	/// </summary>
	void OnDisable ()
	{
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingAndroidSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingAndroidNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryAndroidInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryAndroidInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseAndroidCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseAndroidSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseAndroidFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseAndroidSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseAndroidFailedEvent;
	}
	

	void billingAndroidSupportedEvent ()
	{
		Debug.Log ("billingSupportedEvent is success !");

		// 获取这几种产品
		var skus = new string[] { "com.prime31.testproduct", "android.test.purchased", "com.prime31.managedproduct", "com.prime31.testsubscription" };
		GoogleIAB.queryInventory (skus);

	}
	

	void billingAndroidNotSupportedEvent (string error)
	{
		Debug.Log ("billingNotSupportedEvent: " + error);
		MenuManager.getMenuManager().showConfirmMenu(null,string.Empty,"shop.googleplay.noSupport",null);
		faild();
	}

	void queryAndroidInventorySucceededEvent (List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		// Reset for each inventory result so a flag left from an earlier purchase cannot send this
		// one down the owned-item path.
		isLiveproductNoXiaoFei = false;
		Debug.Log (string.Format ("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
		Prime31.Utils.logObject (skus);

		foreach(GooglePurchase temp in purchases ){

			// An owned purchase with the item's Google id is consumed first, and its confirmation
			// then waits for the consume-succeeded callback. If several match, each is consumed
			// and mPurchase keeps the last.
			if(temp.productId.Equals(shopitem.googlesaleid)){

				isLiveproductNoXiaoFei = true;
				this.mPurchase = temp;

				GoogleIAB.consumeProduct (this.mPurchase.productId);
			}

		}
		if(isLiveproductNoXiaoFei == false)
		{

			// 发起查询购买请求
			GoogleIAB.purchaseProduct (shopitem.googlesaleid);
		}

	}

	void queryAndroidInventoryFailedEvent (string error)
	{
		Debug.Log ("queryInventoryFailedEvent: " + error);
		MenuManager.getMenuManager().showConfirmMenu(null,string.Empty,"shop.googleplay.faild",null);
		faild();
	}

	void purchaseAndroidCompleteAwaitingVerificationEvent (string purchaseData, string signature)
	{
	}
	

	void purchaseAndroidSucceededEvent (GooglePurchase purchase)
	{ 

	
		Debug.Log ("purchaseSucceededEvent: " + purchase);
		this.mPurchase = purchase;
		StartCoroutine(confirmBuy());
	}
	

	void purchaseAndroidFailedEvent (string error)
	{
		Debug.Log ("purchaseFailedEvent: " + error);
		MenuManager.getMenuManager().showConfirmMenu(null,string.Empty,"shop.googleplay.faild",null);
		faild();
	}

	void consumePurchaseAndroidSucceededEvent (GooglePurchase purchase)
	{
		// Only the owned-item path confirms here; on the fresh-purchase path consumption comes
		// after confirmBuy, so there is nothing left to do.
		if(isLiveproductNoXiaoFei)
		{
			StartCoroutine(confirmBuy());
		}
		Debug.Log ("consumePurchaseSucceededEvent: " + purchase);
	}

	void consumePurchaseAndroidFailedEvent (string error)
	{
		// Failures are reported only on the owned-item path; a failed consume after a confirmed
		// fresh purchase is not reported or logged.
		if(isLiveproductNoXiaoFei)
		{
			Debug.Log ("consumePurchaseFailedEvent: flase:" + error);
			MenuManager.getMenuManager().showConfirmMenu(null,string.Empty,"shop.googleplay.faild",null);
			isLiveproductNoXiaoFei = false;
			faild();
		}
	}

	IEnumerator confirmBuy(){
		GameAPIComponent apiComponent = new GameAPIComponent();
		Dictionary<string ,string> parameters = new Dictionary<string, string>();


		// The server checks the purchase from its product id, package name and purchase token.
		parameters.Add("productId",mPurchase.productId);
		parameters.Add("packageName",mPurchase.packageName);
		parameters.Add("purchaseToken",mPurchase.purchaseToken);

		yield return StartCoroutine(apiComponent.checkPurchase(parameters));
	
		if(apiComponent.isSuccess){
			// A fresh purchase is consumed only after the server accepts it, so a purchase the
			// server rejects stays unconsumed.
			if(isLiveproductNoXiaoFei == false)
			{
				isLiveproductNoXiaoFei = false;
				GoogleIAB.consumeProduct (this.mPurchase.productId);
			}
			success();
			MenuManager.getMenuManager().showConfirmMenu(this,null,"shop.buy.success",null);
		}else{
			faild();
			MenuManager.getMenuManager().showConfirmMenu(this,null,"shop.buy.faild",null);
		}
	}
}
