/*
 * Drives the game-over dialog. init finds the shop entry of type "life", then either shows a
 * single finish button or offers a revival priced in real money or in diamonds. A revival click
 * starts a store purchase when the entry has a money price. Otherwise it spends diamonds through
 * the resurrection API, once the local diamond count covers the price. init sets itemData and
 * needDiamond, and the click handlers read them, so init has to run before either button is
 * pressed. Every successful path calls the scene's resurrect and hides this menu.
 */
using System;
using UnityEngine;
using System.Collections;

public class GameOverMenuListener :MonoBehaviour{

	public UIButton  finishButton;// back
	public UIButton  resurrectButton;
	public Transform costTransform;
	
	public TitleTextComponent finishText;
	public TitleTextComponent resurrectText;
	public TitleTextComponent contentText;

	/// <summary>
	/// Diamond price of a revival. It is set only on init's diamond-priced branch and stays 0
	/// otherwise.
	/// </summary>
	private int needDiamond;
	
	private IAPKitManager iapKitManager;
	
	/// <summary>
	/// The "life" shop entry picked by init; buyShop overwrites it with whatever entry it receives.
	/// </summary>
	private ShopItemData itemData;
	

	void Awake ()
	{
		// The purchase manager is added to this object at runtime, so each instance of the menu
		// gets its own. buyShop and the pay callbacks ask it for the pay component.
		iapKitManager = gameObject.AddComponent<IAPKitManager>();
	}

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	/// <summary>
	/// With canSave false, only the finish button shows, centred, with the battle-failed text. With
	/// true, the price icon and revival button are added. Nothing is set up when the shop list is
	/// null. When no "life" entry exists, the menu goes straight on to the result menu.
	/// </summary>
	public void init(bool canSave)
	{
		if(Constrant.baseInfo.shops == null){
			return;
		}
		foreach (ShopItemData item in Constrant.baseInfo.shops) {
			// The first entry whose type is "life" is used; any later duplicates are ignored.
			if("life".Equals(item.type)){
				itemData = item;
				break;
			}
		}
		if(itemData == null){
			finishButtonOnClick();
			return;
		}
		if(!canSave){
			finishButton.scriptWithMethodToInvoke = this;
			finishButton.methodToInvoke = "finishButtonOnClick";
			LanguagePackageComponent.getLanguageComponent().setTextWithKey(finishText,"gameover.ok");
			// X is zeroed to centre the lone finish button. The revival button is hidden by
			// scaling it to zero rather than deactivating it.
			finishButton.transform.localPosition = new Vector3(0,finishButton.transform.localPosition.y,finishButton.transform.localPosition.z);
			resurrectButton.transform.localScale = Vector3.zero;
			LanguagePackageComponent.getLanguageComponent().setTextWithKey(contentText,"gameover.battle.faild");
		}else{
			finishButton.scriptWithMethodToInvoke = this;
			finishButton.methodToInvoke = "finishButtonOnClick";
			LanguagePackageComponent.getLanguageComponent().setTextWithKey(finishText,"gameover.back");
		
			// The price icon prefab is attached under costTransform with an identity local
			// transform, so it sits exactly on that anchor.
			GameObject priceIconGameObject = Instantiate(Resources.Load("UI/Common/PriceIcon")) as GameObject;
			priceIconGameObject.transform.parent = costTransform;
			priceIconGameObject.transform.localPosition = Vector3.zero;
			priceIconGameObject.transform.localRotation = Quaternion.identity;
			priceIconGameObject.transform.localScale = Vector3.one;
			PriceComponent priceIcon = priceIconGameObject.GetComponent<PriceComponent>();
			// Any positive s_money makes this a real-money revival that displays the money field.
			// Otherwise the diamond price grows with each death.
			if(itemData.s_money >0){
				priceIcon.updateValue(PriceComponent.TYPE.Doller,itemData.money);
			}else{
					
				int level = Constrant.currentInfo.hero.level;
				HeroData basicHero = Constrant.baseInfo.heroinfo[level - 1];
				int deadCount = SceneManager.getSceneManager().getHeroDeadCount();
				// Base price plus one step per death after the first. For example, h_lifeprice 10,
				// h_lifestep 5 and a dead count of 3 give 10 + 2*5 = 20. heroinfo is indexed by
				// level - 1, so level 1 reads entry 0.
				needDiamond = basicHero.h_lifeprice + (deadCount - 1) * basicHero.h_lifestep;
				priceIcon.updateValue(PriceComponent.TYPE.Diamond,needDiamond.ToString());
			}
			resurrectButton.scriptWithMethodToInvoke = this;
			resurrectButton.methodToInvoke = "resurrectButtonOnClick";
			LanguagePackageComponent.getLanguageComponent().setTextWithKey(resurrectText,"gameover.resurrect");
			LanguagePackageComponent.getLanguageComponent().setTextWithKey(contentText,"gameover.hero.faild");
		}

	}

	private void finishButtonOnClick()
	{	
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		MenuManager.getMenuManager().showBattleResultMenu();
		MenuManager.getMenuManager().hideGameOverMenu();
	}

	private void resurrectButtonOnClick()
	{
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		// Real-money revivals go to the store, and the store callbacks perform the resurrection.
		if(itemData.s_money >0){
			buyShop(itemData);
			return;
		}
		// With too few diamonds, the extra shop opens for the full price and the server is not
		// called.
		if(Constrant.currentInfo.diamond < needDiamond){
			MenuManager.getMenuManager().showExtraShopView(PriceComponent.TYPE.Diamond,needDiamond);
			return;
		}
		
		StartCoroutine(finishResurrect());
	}
	/// <summary>
	/// Diamonds are deducted locally only after the server reports success. On failure, the confirm
	/// menu calls resurrectButtonOnClick by name, so confirming repeats the whole click, price
	/// check included.
	/// </summary>
	IEnumerator finishResurrect()
	{
		MenuManager.getMenuManager().showWaitingView();
		GameAPIComponent apiComponent = new GameAPIComponent();
		yield return StartCoroutine(apiComponent.resurrectionHero(Constrant.CurrentMap.mapid));
		MenuManager.getMenuManager().hideWaitingView();
		if(apiComponent.isSuccess){
			Constrant.currentInfo.diamond -= needDiamond;
			SceneManager.getSceneManager().resurrect();
			MenuManager.getMenuManager().hideGameOverMenu();
		}else{
			MenuManager.getMenuManager().showConfirmMenu(this,"resurrectButtonOnClick","network.connect.faild");		
			
		}
	}

	/// <summary>
	/// The handlers are removed before being added, so repeated purchases don't register them
	/// twice. Nothing happens when no pay component is returned, or when the entry has neither a
	/// money nor a diamond price.
	/// </summary>
	public void buyShop(ShopItemData tmpData)
	{
		itemData = tmpData;
		if(itemData.s_money > 0)
		{
		    PayComponent component = iapKitManager.getPayComponent();
			if(component != null)
			{
				MenuManager.getMenuManager().showWaitingView();
				component.PaySuccess -= new PayComponent.paySuccessed(paySuccessed);
				component.PayFaild -= new PayComponent.payFaild(payFaild);
				component.PaySuccess += new PayComponent.paySuccessed(paySuccessed);
				component.PayFaild += new PayComponent.payFaild(payFaild);
				component.buyItem(itemData);
			}
		}
		else if(itemData.s_diamond >0)
		{
			StartCoroutine(buyItem());
		}
	}

	
	/// <summary>
	/// On success, the bought amount goes to the matching counter: stones are matched by exact id,
	/// gold and diamond by the id containing the key. Then the entry's diamond and gold prices are
	/// deducted, the home view is refreshed and the hero is resurrected. On failure, the confirm
	/// menu has no callback.
	/// </summary>
	IEnumerator buyItem()
	{
		MenuManager.getMenuManager().showWaitingView();
		GameAPIComponent apiComponent = new GameAPIComponent();
		yield return StartCoroutine(apiComponent.buyItem(itemData.id));
		MenuManager.getMenuManager().hideWaitingView();
		if(apiComponent.isSuccess)
		{
			if(Constrant.Shop_Stone1.Equals( itemData.id))
			{
				Constrant.currentInfo.stone1 += itemData.s_num;
			}
			else if(Constrant.Shop_Stone2.Equals( itemData.id))
			{
				Constrant.currentInfo.stone2 += itemData.s_num;
			}
			else if(Constrant.Shop_Stone3.Equals( itemData.id))
			{
				Constrant.currentInfo.stone3 += itemData.s_num;
			}
			else if(itemData.id.Contains(Constrant.Shop_Gold))
			{
				Constrant.currentInfo.gold += itemData.s_num;
			}
			else if(itemData.id.Contains(Constrant.Shop_Diamond))
			{
				Constrant.currentInfo.diamond += itemData.s_num;
			}
			Constrant.currentInfo.diamond -= itemData.s_diamond;
			Constrant.currentInfo.gold -= itemData.s_gold;
			Utility.sendMessageToObject(typeof(HomeViewComponent),"updateHeroInfo");
			SceneManager.getSceneManager().resurrect();
			MenuManager.getMenuManager().hideGameOverMenu();
		}
		else{
			MenuManager.getMenuManager().showConfirmMenu(this,null,"shop.buy.faild");		
		}
	}
	/// <summary>
	/// Each callback unsubscribes only itself, so the other handler stays attached until the next
	/// buyShop removes and re-adds both.
	/// </summary>
	private void paySuccessed(string productid , string saleid)
	{
		Constrant.currentInfo.gold -=  needDiamond;
		SceneManager.getSceneManager().resurrect();
		PayComponent component = iapKitManager.getPayComponent();
		component.PaySuccess -= new PayComponent.paySuccessed(paySuccessed);
		
		MenuManager.getMenuManager().hideWaitingView();
		MenuManager.getMenuManager().hideGameOverMenu();
	}
	private void payFaild()
	{
		PayComponent component = iapKitManager.getPayComponent();
		component.PayFaild -= new PayComponent.payFaild(payFaild);
		MenuManager.getMenuManager().hideWaitingView();
	}
}
