/*
 * Shop screen. init builds one ShopItem row per shop entry that is marked to show. buyShop picks
 * the payment path from the item's cost fields: real money goes through PayComponent events, and
 * diamonds or gold go through a server call in buyItem. The itemData field holds the current
 * purchase and is read later by buyItem, paySuccessed and payFaild, so a new buyShop call replaces
 * the item those callbacks act on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShopViewComponent : MonoBehaviour {
	
	public UIScrollList list;
	
	private IAPKitManager iapKitManager;
	
	private ShopItemData itemData ;
	
	// Use this for initialization
	void Awake () {
		// Added in Awake, so the manager exists before any buyShop call.
		iapKitManager = gameObject.AddComponent<IAPKitManager>() ;
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public IEnumerator init(){
		// Yielding 1 waits one frame before the list is built.
		yield return 1;
		if(Constrant.baseInfo.shops != null){
			Object itemResource = Resources.Load("UI/Shop/ShopItem");
			// This loop variable hides the itemData field, which the loop leaves unchanged.
			foreach(ShopItemData itemData in Constrant.baseInfo.shops){
				if(Constrant.TRUE.Equals(itemData.show)){
					GameObject itemObj = Instantiate(itemResource ) as GameObject;
					ShopItemComponent itemComponent = itemObj.GetComponent<ShopItemComponent>();
					itemComponent.init(itemData);
					list.AddItem(itemObj);
				}
			}
			itemResource = null;
		}
	}
	
	public void buyShop(ShopItemData tmpData ){
		itemData = tmpData;
		if(itemData.s_money > 0){
			PayComponent payComponent = iapKitManager.getPayComponent();
			// If no PayComponent is available, nothing happens and no waiting view is shown.
			if(payComponent != null){
				MenuManager.getMenuManager().showWaitingView();
				// Removing each handler before adding it keeps exactly one subscription even
				// across repeated purchases. In C#, removing a delegate that is not subscribed
				// does nothing.
				payComponent.PaySuccess -= new PayComponent.paySuccessed(paySuccessed);
				payComponent.PayFaild -= new PayComponent.payFaild(payFaild);
				payComponent.PaySuccess += new PayComponent.paySuccessed(paySuccessed);
	            payComponent.PayFaild += new PayComponent.payFaild(payFaild);
 				payComponent.buyItem(itemData);
			}
		}else if(itemData.s_diamond > 0){
			if(Constrant.currentInfo.diamond < itemData.s_diamond){ 
				MenuManager.getMenuManager().showConfirmMenu(null,string.Empty,"shop.no.diamond");
				return;
			}
			StartCoroutine(buyItem());
		}else if(itemData.s_gold > 0){
			if(Constrant.currentInfo.gold < itemData.s_gold){ 
				MenuManager.getMenuManager().showConfirmMenu(null,string.Empty,"shop.no.gold");
				return;
			}
			StartCoroutine(buyItem());
		}
	}
	
	private IEnumerator buyItem(){
		MenuManager.getMenuManager().showWaitingView();
		GameAPIComponent apiComponent = new GameAPIComponent();
		// Waits for the server call to finish before reading isSuccess.
		yield return StartCoroutine(apiComponent.buyItem(itemData.id));
		MenuManager.getMenuManager().hideWaitingView();
		if(apiComponent.isSuccess){
			// Stone ids must match exactly, while gold and diamond ids only need to contain their
			// marker. The first match wins.
			if(Constrant.Shop_Stone1.Equals(itemData.id)){
				Constrant.currentInfo.stone1 += itemData.s_num;
			}else if(Constrant.Shop_Stone2.Equals(itemData.id)){
				Constrant.currentInfo.stone2 += itemData.s_num;
			}else if(Constrant.Shop_Stone3.Equals(itemData.id)){
				Constrant.currentInfo.stone3 += itemData.s_num;
			}else if(itemData.id.Contains(Constrant.Shop_Gold)){
				Constrant.currentInfo.gold += itemData.s_num;
			}else if(itemData.id.Contains(Constrant.Shop_Diamond)){
				Constrant.currentInfo.diamond += itemData.s_num;
			}
			// The cost is subtracted after the reward is granted. For example, with diamond 100,
			// an item giving gold s_num 500 for s_diamond 30 leaves diamond at 70 and adds 500
			// gold.
			Constrant.currentInfo.diamond -= itemData.s_diamond;
			Constrant.currentInfo.gold -= itemData.s_gold;
			Utility.sendMessageToObject(typeof(HomeViewComponent),"updateHeroInfo");
			MenuManager.getMenuManager().showConfirmMenu(this,null,"shop.buy.success");
		}else{
			MenuManager.getMenuManager().showConfirmMenu(this,null,"shop.buy.faild");
		}
	}
	
	
	/// <summary>
	/// Grants the same rewards as buyItem but deducts no in-game currency. Only the success handler
	/// is unsubscribed here.
	/// </summary>
	private void paySuccessed(string productid , string saleid){
		if(Constrant.Shop_Stone1.Equals(itemData.id)){
			Constrant.currentInfo.stone1 += itemData.s_num;
		}else if(Constrant.Shop_Stone2.Equals(itemData.id)){
			Constrant.currentInfo.stone2 += itemData.s_num;
		}else if(Constrant.Shop_Stone3.Equals(itemData.id)){
			Constrant.currentInfo.stone3 += itemData.s_num;
		}else if(itemData.id.Contains(Constrant.Shop_Gold)){
			Constrant.currentInfo.gold += itemData.s_num;
		}else if(itemData.id.Contains(Constrant.Shop_Diamond)){
			Constrant.currentInfo.diamond += itemData.s_num;
		}
		Utility.sendMessageToObject(typeof(HomeViewComponent),"updateHeroInfo");
		PayComponent payComponent = iapKitManager.getPayComponent();
		payComponent.PaySuccess -=  new PayComponent.paySuccessed(paySuccessed);
		MenuManager.getMenuManager().hideWaitingView();
	}
	
	/// <summary>
	/// On failure, only the waiting view is hidden and no message is shown.
	/// </summary>
	private void payFaild(){
		PayComponent payComponent = iapKitManager.getPayComponent();
		payComponent.PayFaild -= new PayComponent.payFaild(payFaild);
		MenuManager.getMenuManager().hideWaitingView();
	}
	
	
}
