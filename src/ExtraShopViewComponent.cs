/*
 * Shows a purchase prompt when the player lacks a currency. init picks a shop item of the matching
 * type from Constrant.baseInfo.shops, fills the title, content and a price icon, and wires the buy
 * and cancel buttons. A real-money purchase goes through the pay component of an IAPKitManager
 * added in Awake, with success and failure handlers subscribed for that one purchase. A diamond
 * purchase runs a server call as a coroutine. Both paths add the item's s_num to the matching
 * balance in Constrant.currentInfo and ask the home view to refresh its hero info.
 */
using UnityEngine;

public class ExtraShopViewComponent : MonoBehaviour {

    public TitleTextComponent titleText;		// 标题文本
    public TitleTextComponent contentText;		// 内容文本
    public Transform priceTransform;			// 图标位置

    public UIButton buyButton;		// 确认按钮
    public TitleTextComponent buyText;	// 确认文本
    public UIButton cancelButton;		// 取消按钮
    public TitleTextComponent cancelText;	// 取消文本

    /// <summary>
    /// Created in Awake. buyShop and both pay callbacks use it to reach the pay component.
    /// </summary>
    private IAPKitManager iapKitManager;		// 计费管理
    /// <summary>
    /// Set by init and read by buyShop and the pay callbacks, so init must run and find an item
    /// before buying.
    /// </summary>
    public ShopItemData targetItem;			// 购买物品

    private void Awake() {
        iapKitManager = gameObject.AddComponent<IAPKitManager>();
    }

    // Use this for initialization
    private void Start() {

    }

    // Update is called once per frame
    private void Update() {

    }

    /// <summary>
    /// For the given currency, scans the shop list in order and picks the first item of that type
    /// whose s_num, added to the current balance, reaches needCount. Example: the player has 30
    /// gold, needCount is 100, and the gold items have s_num 50 then 100. The first gives 80 and is
    /// skipped; the second gives 130 and is chosen. Doller and None match no case and select
    /// nothing here.
    /// </summary>
    public void init(PriceComponent.TYPE type, int needCount) {
        ShopItemData lastShopItem = null;
        switch (type) {
            case PriceComponent.TYPE.Gold:
                LanguagePackageComponent.getLanguageComponent().setTextWithKey(titleText, "need.buy.gold");
                foreach (ShopItemData item in Constrant.baseInfo.shops) {
                    // lastShopItem is updated for each item of the type before the reach check. If
                    // no item reaches needCount, it ends as the last such item in list order.
                    if (Constrant.Shop_Gold.Equals(item.type)) lastShopItem = item;
                    if (Constrant.Shop_Gold.Equals(item.type) && (Constrant.currentInfo.gold + item.s_num) >= needCount) {
                        targetItem = item;
                        LanguagePackageComponent.getLanguageComponent().setTextWithKey(contentText, "can.buy.gold",
                            new string[] { targetItem.num.ToString() });
                        // This break leaves the foreach; the break after the loop leaves the
                        // switch.
                        break;
                    }
                }
                break;
            case PriceComponent.TYPE.Stone1:
                LanguagePackageComponent.getLanguageComponent().setTextWithKey(titleText, "need.buy.stone1");
                foreach (ShopItemData item in Constrant.baseInfo.shops) {
                    if (Constrant.Shop_Stone1.Equals(item.type)) lastShopItem = item;
                    if (Constrant.Shop_Stone1.Equals(item.type) && (Constrant.currentInfo.stone1 + item.s_num) >= needCount) {
                        targetItem = item;
                        LanguagePackageComponent.getLanguageComponent().setTextWithKey(contentText, "can.buy.stone1",
                            new string[] { targetItem.num.ToString() });
                        break;
                    }
                }
                break;
            case PriceComponent.TYPE.Stone2:
                LanguagePackageComponent.getLanguageComponent().setTextWithKey(titleText, "need.buy.stone2");
                foreach (ShopItemData item in Constrant.baseInfo.shops) {
                    if (Constrant.Shop_Stone2.Equals(item.type)) lastShopItem = item;
                    if (Constrant.Shop_Stone2.Equals(item.type) && (Constrant.currentInfo.stone2 + item.s_num) >= needCount) {
                        targetItem = item;
                        LanguagePackageComponent.getLanguageComponent().setTextWithKey(contentText, "can.buy.stone2",
                            new string[] { targetItem.num.ToString() });
                        break;
                    }
                }
                break;
            case PriceComponent.TYPE.Stone3:
                LanguagePackageComponent.getLanguageComponent().setTextWithKey(titleText, "need.buy.stone3");
                foreach (ShopItemData item in Constrant.baseInfo.shops) {
                    if (Constrant.Shop_Stone3.Equals(item.type)) lastShopItem = item;
                    if (Constrant.Shop_Stone3.Equals(item.type) && (Constrant.currentInfo.stone3 + item.s_num) >= needCount) {
                        targetItem = item;
                        LanguagePackageComponent.getLanguageComponent().setTextWithKey(contentText, "can.buy.stone3",
                            new string[] { targetItem.num.ToString() });
                        break;
                    }
                }
                break;
            case PriceComponent.TYPE.Diamond:
                LanguagePackageComponent.getLanguageComponent().setTextWithKey(titleText, "need.buy.diamond");
                foreach (ShopItemData item in Constrant.baseInfo.shops) {
                    if (Constrant.Shop_Diamond.Equals(item.type)) lastShopItem = item;
                    if (Constrant.Shop_Diamond.Equals(item.type) && (Constrant.currentInfo.diamond + item.s_num) >= needCount) {
                        targetItem = item;
                        LanguagePackageComponent.getLanguageComponent().setTextWithKey(contentText, "can.buy.diamond",
                            new string[] { targetItem.num.ToString() });
                        break;
                    }
                }
                break;
        }

        // Fallback when no single item covers the shortfall: offer the last item of the type. The
        // content key is rebuilt from the enum name, so TYPE.Stone2 gives "can.buy.stone2",
        // matching the keys used above.
        if (targetItem == null && lastShopItem != null) {
            targetItem = lastShopItem;
            LanguagePackageComponent.getLanguageComponent().setTextWithKey(contentText, "can.buy." + type.ToString().ToLower(),
                new string[] { targetItem.num.ToString() });
        }

        // 展示图标
        if (targetItem != null) {
            // The icon is a fresh instance parented under priceTransform. Its local position,
            // rotation and scale are reset so it sits exactly on that mark.
            GameObject icon = Object.Instantiate(Resources.Load("UI/Common/PriceIcon")) as GameObject;
            icon.transform.parent = priceTransform;
            icon.transform.localPosition = Vector3.zero;
            icon.transform.localRotation = Quaternion.identity;
            icon.transform.localScale = Vector3.one;
            PriceComponent priceComponent = icon.GetComponent<PriceComponent>();
            // Shows the price from the first positive cost field, checked in the order gold,
            // diamond, money. The displayed text comes from the matching gold, diamond or money
            // field. If all three are zero, no value is set on the icon.
            if (targetItem.s_gold > 0) {
                priceComponent.updateValue(PriceComponent.TYPE.Gold, targetItem.gold);
            } else if (targetItem.s_diamond > 0) {
                priceComponent.updateValue(PriceComponent.TYPE.Diamond, targetItem.diamond);
            } else if (targetItem.s_money > 0) {
                priceComponent.updateValue(PriceComponent.TYPE.Doller, targetItem.money);
            }
        }

        // 取消按钮
        cancelButton.scriptWithMethodToInvoke = this;
        cancelButton.methodToInvoke = "cancelButtonOnClick";
        LanguagePackageComponent.getLanguageComponent().setTextWithKey(cancelText, "message.text.cancel");
        // 确认按钮
        LanguagePackageComponent.getLanguageComponent().setTextWithKey(buyText, "shop.text.buy");
        buyButton.scriptWithMethodToInvoke = this;
        buyButton.methodToInvoke = "buyButtonOnClick";
    }

    private void buyButtonOnClick() {
        buyShop();
    }

    private void cancelButtonOnClick() {
        // Cancel hides the view through the menu manager rather than destroying it here.
        MenuManager.getMenuManager().hideExtraShopView();
    }


    // 购买

    public void buyShop() {
        // The purchase path is chosen by cost field. A positive s_money goes through in-app
        // payment; otherwise a positive s_diamond buys with diamonds. An item with neither field
        // positive does nothing here.
        if (targetItem.s_money > 0) {
            PayComponent payComponent = iapKitManager.getPayComponent();
            // If no pay component is returned, nothing happens and no waiting view is shown.
            if (payComponent != null) {
                // 进入购买流程
                MenuManager.getMenuManager().showWaitingView();
                // Both handlers are added for this purchase and removed together in paySuccessed
                // or payFaild, so each fires at most once per purchase.
                payComponent.PaySuccess += new PayComponent.paySuccessed(paySuccessed);
                payComponent.PayFaild += new PayComponent.payFaild(payFaild);
                payComponent.buyItem(targetItem);
            }
        } else if (targetItem.s_diamond > 0) {
            // 钻石不足
            if (Constrant.currentInfo.diamond < targetItem.s_diamond) {
                MenuManager.getMenuManager().showConfirmMenu(null, string.Empty, "shop.no.diamond", null);
                return;
            }
            StartCoroutine(buyItem());
        }
    }

    /// <summary>
    /// Runs the server purchase between showing and hiding the waiting view. apiComponent.isSuccess
    /// is read only after the nested coroutine has finished.
    /// </summary>
    private System.Collections.IEnumerator buyItem() {
        MenuManager.getMenuManager().showWaitingView();
        GameAPIComponent apiComponent = new GameAPIComponent();
        yield return StartCoroutine(apiComponent.buyItem(targetItem.id));
        MenuManager.getMenuManager().hideWaitingView();
        // 购买是否成功
        if (apiComponent.isSuccess) {
            // Stones are matched by exact id; gold and diamond are matched by the id containing
            // the shop constant. Only the first match receives s_num.
            if (Constrant.Shop_Stone1.Equals(targetItem.id)) {
                Constrant.currentInfo.stone1 += targetItem.s_num;
            } else if (Constrant.Shop_Stone2.Equals(targetItem.id)) {
                Constrant.currentInfo.stone2 += targetItem.s_num;
            } else if (Constrant.Shop_Stone3.Equals(targetItem.id)) {
                Constrant.currentInfo.stone3 += targetItem.s_num;
            } else if (targetItem.id.Contains(Constrant.Shop_Gold)) {
                Constrant.currentInfo.gold += targetItem.s_num;
            } else if (targetItem.id.Contains(Constrant.Shop_Diamond)) {
                Constrant.currentInfo.diamond += targetItem.s_num;
            }
            // The cost is taken after the grant. So a diamond-type item adds s_num and then
            // subtracts its own s_diamond and s_gold. Example: 40 diamonds, s_num 100 and
            // s_diamond 10 leave 130.
            Constrant.currentInfo.diamond -= targetItem.s_diamond;
            Constrant.currentInfo.gold -= targetItem.s_gold;
            // Asks HomeViewComponent to re-run updateHeroInfo so balances shown elsewhere catch
            // up.
            Utility.sendMessageToObject(typeof(HomeViewComponent), "updateHeroInfo");
            // Passes this with a null method, so the message's confirm button only closes the
            // message.
            MenuManager.getMenuManager().showConfirmMenu(this, null, "shop.buy.success", null);
        } else {
            MenuManager.getMenuManager().showConfirmMenu(this, null, "shop.buy.faild", null);
        }
    }

    /// <summary>
    /// Called by the pay component on success; productid and saleid are not used. The balance
    /// update matches buyItem's, but nothing is deducted from diamonds or gold.
    /// </summary>
    private void paySuccessed(string productid, string saleid) {
        if (Constrant.Shop_Stone1.Equals(targetItem.id)) {
            Constrant.currentInfo.stone1 += targetItem.s_num;
        } else if (Constrant.Shop_Stone2.Equals(targetItem.id)) {
            Constrant.currentInfo.stone2 += targetItem.s_num;
        } else if (Constrant.Shop_Stone3.Equals(targetItem.id)) {
            Constrant.currentInfo.stone3 += targetItem.s_num;
        } else if (targetItem.id.Contains(Constrant.Shop_Gold)) {
            Constrant.currentInfo.gold += targetItem.s_num;
        } else if (targetItem.id.Contains(Constrant.Shop_Diamond)) {
            Constrant.currentInfo.diamond += targetItem.s_num;
        }
        Utility.sendMessageToObject(typeof(HomeViewComponent), "updateHeroInfo");
        PayComponent payComponent = iapKitManager.getPayComponent();
        // Removal builds new delegates over the same methods. Delegate removal matches by target
        // and method, so this removes the handlers added in buyShop.
        payComponent.PaySuccess -= new PayComponent.paySuccessed(paySuccessed);
        payComponent.PayFaild -= new PayComponent.payFaild(payFaild);
        MenuManager.getMenuManager().hideWaitingView();
    }

    /// <summary>
    /// On failure it only unsubscribes both handlers and hides the waiting view. No balance changes
    /// and no message is shown.
    /// </summary>
    private void payFaild() {
        PayComponent payComponent = iapKitManager.getPayComponent();
        payComponent.PayFaild -= new PayComponent.payFaild(payFaild);
        payComponent.PaySuccess -= new PayComponent.paySuccessed(paySuccessed);
        MenuManager.getMenuManager().hideWaitingView();
    }
}
