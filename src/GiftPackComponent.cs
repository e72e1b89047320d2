/*
 * Loads the list of gift packs from the game API, caches their images, builds one tab per visible
 * pack and shows the selected pack's detail. Buying also runs through this component. Start hides
 * the content and runs loadData, which waits for the API call, then for cacheImages (which fills
 * texturesPool through loadTexture) before initView creates the tabs, so tabs and the detail view
 * can read textures through getTexture. The tab and detail components find this component with
 * FindObjectOfType and call back into loadDetail and buyGiftPack. A purchase takes either the
 * real-money path through PayComponent events or the gold/diamond path through startBuy; each
 * success path records the pack as owned, refreshes the detail and grants rewards.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class GiftPackComponent : MonoBehaviour {
	/// <summary>
	/// Packs returned by the API, in server order; null until loadData succeeds.
	/// </summary>
	private GiftPackageData[] datas;
	
	public GameObject contentObj;
	public UIScrollList tabList;
	
	public UIButton buyButton;
	public TitleTextComponent ownedText;
	public TitleTextComponent buyText;
	public UIButton closeButton;
	
	public GiftPackDetailComponet detailComponent;
	
	/// <summary>
	/// Textures are keyed by the file name given to loadTexture, not the full path, so lookups use
	/// the pack's icon fields directly.
	/// </summary>
	private Dictionary<string, Texture2D> texturesPool = new Dictionary<string, Texture2D>();
	
	private PayComponent payComponent;
	
	/// <summary>
	/// Pack being bought; set by buyGiftPack and read later by paySuccess and startBuy once the
	/// asynchronous purchase finishes.
	/// </summary>
	private GiftPackageData itemData;
	
	/// <summary>
	/// Shop entry matched to the pack through its shopid; holds the prices that are checked and
	/// charged.
	/// </summary>
	private ShopItemData shopItem;
	
	private IAPKitManager iapKitManager;
	
	void Awake() {
		// Added in Awake so it exists before any purchase asks it for a PayComponent.
		iapKitManager = gameObject.AddComponent<IAPKitManager>();
	}
	
	// Use this for initialization
	void Start () {
		init();
	}

	
	// Update is called once per frame
	void Update () {

	}
	
	void init() {
		// Content stays hidden until data and images are ready; loadData shows it.
		contentObj.SetActive(false);
		closeButton.scriptWithMethodToInvoke = this;
		// The button calls its handler by this name, so the string has to match
		// closeButtonOnClick.
		closeButton.methodToInvoke = "closeButtonOnClick";
		StartCoroutine(loadData()); 
	}
	
	/// <summary>
	/// Returns null for a null or empty key, and for any name that was not cached, for example when
	/// its load failed.
	/// </summary>
	public Texture2D getTexture(string key) {
		if (!string.IsNullOrEmpty(key) && texturesPool.ContainsKey(key)) {
			return texturesPool[key]; 
		}
		
		return null;
	}
	
	//load giftpack list
	private IEnumerator loadData() {
		// The waiting view is hidden at the end on every branch, including the failure ones.
		MenuManager.getMenuManager().showWaitingView();
		
		GameAPIComponent apiComponent = new GameAPIComponent();
		yield return StartCoroutine(apiComponent.getGiftPacks());
		
		if (apiComponent.isSuccess) {
			datas = apiComponent.result as GiftPackageData[];
			if (datas == null || datas.Length == 0) {
				// A null, empty or wrongly typed result counts as no packs: the notice is shown
				// and the whole gift view is closed.
				MenuManager.getMenuManager().showConfirmMenu(null, string.Empty, "gift.text.nofound");
				MenuManager.getMenuManager().hideGiftPacksView();
			}
			else{
				// All images load before initView, so each tab and the first detail view find
				// their textures in the pool.
				yield return StartCoroutine(cacheImages());
				
				contentObj.SetActive(true);
				initView(datas);
			}
		
		} else {
			MenuManager.getMenuManager().showConfirmMenu(null, string.Empty, "network.connect.faild");
			Debug.LogError("No Gift Pack Data Found::loadData");
		}
		
		MenuManager.getMenuManager().hideWaitingView();
	}
	
	/// <summary>
	/// Loads the four icons of each pack one after another, skipping empty names; a name shared by
	/// several packs is loaded again and overwrites the same pool entry.
	/// </summary>
	private IEnumerator cacheImages() {
		if (datas != null) {
			foreach (GiftPackageData item in datas) {
				if (!string.IsNullOrEmpty(item.icon_tab1))
					yield return StartCoroutine(loadTexture(item.icon_tab1));
				
				if (!string.IsNullOrEmpty(item.icon_tab2))
					yield return StartCoroutine(loadTexture(item.icon_tab2));
				
				if (!string.IsNullOrEmpty(item.icon))
					yield return StartCoroutine(loadTexture(item.icon));
				
				if (!string.IsNullOrEmpty(item.icon_small))
					yield return StartCoroutine(loadTexture(item.icon_small));
			}
		}
		else {
			Debug.LogError("No Gift Pack Data Found::cacheImages");
		}
	}
	
	private IEnumerator loadTexture(string filename) {
		string filePath = Utility.getDataFilePath(filename);
			
		//check file exist, repair wrong map package
		if (!File.Exists(filePath)) {
			GameAPIComponent apiComponent = new GameAPIComponent();
			yield return StartCoroutine(apiComponent.downLoadMapPackage(filename));
		}
		
		WWW www = new WWW("file://"+filePath);
		yield return www;
		
		if (www.error == null && www.texture != null) {			
			// Only a successful load is stored, so a failed image leaves getTexture returning null
			// for that name.
			texturesPool[filename] = www.texture;
		}
		else {
			Debug.LogError("file://"+filePath + " not found!");
		}	
		
	}
	
	private void initView(GiftPackageData[] datas) {
		if (datas == null || datas.Length == 0) {
			return ;
		}
		
		UnityEngine.Object tabBtnObj = Resources.Load("UI/GiftPack/GiftTabButton");
		int i = 0;
		GiftPackageData selectData = null;
		// Hidden packs get no tab, and i counts only shown ones, so for packs [A hidden, B, C] tab
		// B is selected and its detail is loaded.
		foreach (GiftPackageData data in datas) {
			//if dont show filter the item
			if (!data.show) {
				continue;
			}
						
			GameObject tabBtn = Instantiate(tabBtnObj) as GameObject;
			tabBtn.name = data.id;
			GiftPackTabComponent giftTabComponent = tabBtn.GetComponentInChildren<GiftPackTabComponent>();
			//default select first tab
			if (i == 0) {
				selectData = data;
				giftTabComponent.init(data, true);
			}
			else {
				giftTabComponent.init(data, false);
			}
			i++;
			tabList.AddItem(tabBtn);
		}
		
		// If every pack is hidden, no detail is loaded.
		if (selectData != null) {
			loadDetail(selectData);
		}
		
	}
	
	//buy button is clicked
	public void buyGiftPack(GiftPackageData data) {
		itemData = data;
		
		// Takes the first shop entry whose id equals the pack's shopid.
		foreach (ShopItemData item in Constrant.baseInfo.shops) {
			if (data.shopid.Equals(item.id)) {
				shopItem = item;
				break;
			}
		}
		
		// A positive real-money price goes to the in-app payment; otherwise the price is in gold
		// and/or diamonds.
		if(shopItem.s_money > 0) {
			
			if(payComponent == null) {
				payComponent = iapKitManager.getPayComponent();
			}
			
			// Handlers are attached for this purchase and removed again in paySuccess or payFaild.
			payComponent.PaySuccess += new PayComponent.paySuccessed(paySuccess);
			payComponent.PayFaild += new PayComponent.payFaild(payFaild);
			
			payComponent.buyItem(shopItem);
			
		}
		else{
			//check gold and diamond
			if (shopItem.s_gold > Constrant.currentInfo.gold) {
				MenuManager.getMenuManager().showConfirmMenu(null, string.Empty, "shop.no.gold");
				return;
			}
			else if (shopItem.s_diamond > Constrant.currentInfo.diamond) {
				MenuManager.getMenuManager().showConfirmMenu(null, string.Empty, "shop.no.diamond");
				return;
			}
			
			//do buy
			StartCoroutine(startBuy(shopItem));
		}
	}
	
	
	/// <summary>
	/// Adding the pack to giftPack before loadDetail is what makes the detail view show it as owned
	/// and hide the buy button.
	/// </summary>
	private void paySuccess(string p_id, string s_id) {
		OwnedGiftPackage giftPackage = new OwnedGiftPackage();
		giftPackage.id = itemData.id;
		
		Constrant.currentInfo.giftPack.Add(giftPackage);
		loadDetail(itemData);
		
		getGiftPackReward();
		payComponent.PaySuccess -= new PayComponent.paySuccessed(paySuccess);
		payComponent.PayFaild -= new PayComponent.payFaild(payFaild);
	}
	
	/// <summary>
	/// Adds the pack's currency and stone amounts, then each listed armor, weapon and decoration at
	/// level 1; an item the hero already has is converted to its price through getItemPriceBack
	/// instead.
	/// </summary>
	private void getGiftPackReward() {
		Constrant.currentInfo.gold += itemData.otg_gold;
		Constrant.currentInfo.diamond += itemData.otg_diamond;
		Constrant.currentInfo.stone1 += itemData.otg_stone1;
		Constrant.currentInfo.stone2 += itemData.otg_stone2;
		Constrant.currentInfo.stone3 += itemData.otg_stone3;
		
		if (itemData.otg_armors != null) {
			foreach (string item in itemData.otg_armors) {
				if (Constrant.currentInfo.hero.armorsLevel.ContainsKey(item)) {
					getItemPriceBack(item);
				}
				else {
					Constrant.currentInfo.hero.armorsLevel.Add(item, 1);
				}
			}
		}
		
		if (itemData.otg_weapons != null) {
			foreach (string item in itemData.otg_weapons) {
				if (Constrant.currentInfo.hero.weaponsLevel.ContainsKey(item)) {
					getItemPriceBack(item);
				}
				else {
					Constrant.currentInfo.hero.weaponsLevel.Add(item, 1);
				}
			}
		}
		
		if (itemData.otg_decorations != null) {
			foreach (string item in itemData.otg_decorations) {
				if (Constrant.currentInfo.hero.decorationsLevel.ContainsKey(item)) {
					getItemPriceBack(item);
				}
				else {
					Constrant.currentInfo.hero.decorationsLevel.Add(item, 1);
				}
			}
		}
		
		Utility.sendMessageToObject(typeof(HomeViewComponent), "updateHeroInfo");
	}
	
	/// <summary>
	/// Refunds the gold and diamond cost of level entry 0 of the equipment with this id. It
	/// searches weapons, then armors, then decorations and stops at the first match; an unknown id
	/// adds nothing. Example: an owned armor whose first level costs 100 gold and 5 diamonds adds
	/// 100 gold and 5 diamonds.
	/// </summary>
	private void getItemPriceBack(string id) {
		foreach (Equipment[] itemLevel in Constrant.baseInfo.weapons.Values) {
			if (id.Equals(itemLevel[0].id)) {
				Constrant.currentInfo.gold += itemLevel[0].e_gold;
				Constrant.currentInfo.diamond += itemLevel[0].e_diamond;
				return ;
			}
		}
			
		foreach (Equipment[] itemLevel in Constrant.baseInfo.armors.Values) {
			if (id.Equals(itemLevel[0].id)) {
				Constrant.currentInfo.gold += itemLevel[0].e_gold;
				Constrant.currentInfo.diamond += itemLevel[0].e_diamond;
				return ;
			}
		}
		
		foreach (Equipment[] itemLevel in Constrant.baseInfo.decorations.Values) {
			if (id.Equals(itemLevel[0].id)) {
				Constrant.currentInfo.gold += itemLevel[0].e_gold;
				Constrant.currentInfo.diamond += itemLevel[0].e_diamond;
				return ;
			}
		}
	}
	
	
	/// <summary>
	/// Only detaches the handlers; the pack is not marked as owned.
	/// </summary>
	private void payFaild() {
		payComponent.PaySuccess -= new PayComponent.paySuccessed(paySuccess);
		payComponent.PayFaild -= new PayComponent.payFaild(payFaild);
	}
	
	/// <summary>
	/// Server-side purchase for gold/diamond prices; local balances drop only after the server
	/// reports success, and only by costs above zero.
	/// </summary>
	private IEnumerator startBuy(ShopItemData data) {
		MenuManager.getMenuManager().showWaitingView();
		GameAPIComponent apiComponent = new GameAPIComponent();
		yield return StartCoroutine(apiComponent.buyItem(data.id));
		
		MenuManager.getMenuManager().hideWaitingView();
		if(apiComponent.isSuccess) {
			if (shopItem.s_gold > 0) {
				Constrant.currentInfo.gold -= shopItem.s_gold;
			}
			if (shopItem.s_diamond > 0) {
				Constrant.currentInfo.diamond -= shopItem.s_diamond;
			}
			
			// Same ownership, detail refresh and reward steps as paySuccess.
			OwnedGiftPackage giftPackage = new OwnedGiftPackage();
			giftPackage.id = itemData.id;
			
			Constrant.currentInfo.giftPack.Add(giftPackage);
			loadDetail(itemData);
			
			getGiftPackReward();
			Utility.sendMessageToObject(typeof(HomeViewComponent), "updateHeroInfo");
			MenuManager.getMenuManager().showConfirmMenu(null, null, "gift.text.success");
		}
		else {
			MenuManager.getMenuManager().showConfirmMenu(null, null, "gift.text.faild");
		}
	}
	
	/// <summary>
	/// Refreshes every tab's on/off images from its radio state, then shows this pack in the detail
	/// view.
	/// </summary>
	public void loadDetail(GiftPackageData data) {		
		updateTabState();
		detailComponent.initView(data);
	}
	
	public void updateTabState() {
		// Searches the whole scene, so every GiftPackTabComponent present is refreshed.
		GiftPackTabComponent[] giftTabs = FindObjectsOfType(typeof(GiftPackTabComponent)) as GiftPackTabComponent[];
		if (giftTabs != null) {
			foreach (GiftPackTabComponent item in giftTabs) {
				item.updateBtnState();
			}
		}
	}
	
	private void closeButtonOnClick() {
		MenuManager.getMenuManager().hideGiftPacksView();
	}
}
