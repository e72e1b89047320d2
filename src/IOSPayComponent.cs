/*
 * Buys an App Store product through StoreKit and confirms it with the game server. buyItem starts
 * a purchase of one unit, and the purchase-success event runs confirmBuy, which sends the receipt
 * to checkPurchase and ends in success() or faild(). Cancellation and failure end the purchase at
 * once with faild() and a message. Handlers are attached only while the component is enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class IOSPayComponent:PayComponent
{
    // Use this for initialization
    void Awake()
    {
        //初始化StoreKitManager脚本
        if (FindObjectOfType(typeof(StoreKitManager)) == null)
        {
            GameObject go = new GameObject();
            go.AddComponent<StoreKitManager>();
        }
    }

    void OnEnable()
    {
        StoreKitManager.purchaseSuccessful += purchaseSuccess;
        StoreKitManager.purchaseCancelled += purchaseCancel;
        StoreKitManager.purchaseFailed += purchaseFaild;
    }

    void OnDisable()
    {
        StoreKitManager.purchaseSuccessful -= purchaseSuccess;
        StoreKitManager.purchaseCancelled -= purchaseCancel;
        StoreKitManager.purchaseFailed -= purchaseFaild;
    }

    public override void buyItem(ShopItemData temp)
    {
        base.buyItem(temp);

        StoreKitBinding.purchaseProduct(temp.saleid, 1);


    }


    private void purchaseSuccess(string productIdentifier, string receipt, int quantity)
    {
        StartCoroutine(confirmBuy(productIdentifier, receipt, quantity));
    }

    private void purchaseCancel(string error)
    {
        Debug.LogError(error);
        faild();
        MenuManager.getMenuManager().showConfirmMenu(null,string.Empty,"shop.appstore.cancel",null);
    }

    private void purchaseFaild(string error)
    {
        Debug.LogError(error);
        faild();
        MenuManager.getMenuManager().showConfirmMenu(null,string.Empty,"shop.appstore.faild",null);
    }

    IEnumerator confirmBuy(string productIdentifier, string receipt, int quantity)
    {
        //与服务器确认购买
        GameAPIComponent apiComponent = new GameAPIComponent();
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        // Only the receipt goes to the server; the product id and quantity passed in are not sent.
        parameters.Add("receipt", receipt);

        yield return StartCoroutine(apiComponent.checkPurchase(parameters));

        if (apiComponent.isSuccess)
        {
            success();
            MenuManager.getMenuManager().showConfirmMenu(this,null,"shop.buy.success",null);
        }
        else
        {
            faild();
            MenuManager.getMenuManager().showConfirmMenu(this,null,"shop.buy.faild",null);
        }
    }
}
