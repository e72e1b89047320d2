/*
 * Drives one armor entry in an equipment list, showing whether it can be bought, used, upgraded or
 * is still locked, what the next step costs, and a new-item badge. init reads the hero's armor
 * levels and the per-level armor table into the equipment, nextLevel and level fields, which every
 * later click handler depends on. Buy, use and upgrade clicks check local currency and then run
 * coroutines that call the game API and, on success, update the shared hero data. After each
 * change they re-run init on this entry or on all entries so the displayed states stay consistent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 物品监听
/// </summary>


public class ArmorItemListener : MonoBehaviour
{
	public UIStateToggleBtn bgButton;
	public UIButton buyButton;
	public UIButton useButton;
	public UIButton upgradeButton;
	public TitleTextComponent nameText;
	public TitleTextComponent lvText;
	public UIButton previewButton;
	public UIButton lockButton;
	public UIButton lockBg;
	public TitleTextComponent lockText;
	public UIStateToggleBtn priceButton;
	public TitleTextComponent priceText;
	public GameObject newMarkObj;
	public Transform iconPoint;

	/// <summary>
	/// Data for the level currently owned; when the armor is not owned, the first level's entry.
	/// </summary>
	private Equipment equipment;
	/// <summary>
	/// Entry that the next purchase or upgrade would grant, which supplies the price; null once the
	/// armor is at its last level.
	/// </summary>
	private Equipment nextLevel;
	private string key;
	private int level;

	/// <summary>
	/// Original buy-button and price-button positions, recorded on the first init before any button
	/// is moved, so later calls can restore them.
	/// </summary>
	private Vector3 tmpPos=Vector3.zero;
	private Vector3 pricePos=Vector3.zero;
	/// <summary>
	/// Icon instance created only once per entry, from the equipment resolved on that first init.
	/// </summary>
	private GameObject iconObj;

	void Start ()
	{	

	}
	
	void Update ()
	{	
	
	}

	/// <summary>
	/// Re-runs init only if init has already run once, so re-enabling the entry redraws it from
	/// current data.
	/// </summary>
	void OnEnable()
	{
		if(equipment!=null && key!=null){
			init(key);
		}

	}
	/// <summary>
	/// Rebuilds the whole entry for armor akey. Every action button is first parked at the saved
	/// x/y with z set to 1, and the lock background is hidden by zero scale. The button matching
	/// the state is then moved back to the saved position: upgrade if equipped and not maxed, use
	/// if owned but not equipped, buy if unlocked but not owned, lock otherwise.
	/// </summary>
	public void init(string akey){
		key = akey;
		HomeViewComponent homeView =  FindObjectOfType(typeof(HomeViewComponent)) as HomeViewComponent;
		Vector3 loc = previewButton.transform.localPosition;
		// The preview button gets z -0.2 only while another armor, not the equipped one, is being
		// previewed; otherwise it gets z 1.
		if(!key.Equals(Constrant.currentInfo.hero.armor_key) && homeView.isPreviewing(key)){
			loc.z =-0.2f;
			previewButton.transform.localPosition = loc;
		}else{
			loc.z =1;
			previewButton.transform.localPosition = loc;
		}
		bgButton.SetState(0);
		//记录各个按钮的初始位置
		if(tmpPos == Vector3.zero){
			tmpPos = buyButton.transform.localPosition;
			pricePos = priceButton.transform.localPosition;
		}



		//设置背景按钮监听
		bgButton.scriptWithMethodToInvoke = this;
		bgButton.methodToInvoke = "preview";

		priceButton.controlIsEnabled = false;
		if(priceButton.GetComponent<Collider>()!=null)
			priceButton.GetComponent<Collider>().enabled=false;
		priceButton.transform.localPosition = pricePos;

		//设置购买按钮监听
		buyButton.scriptWithMethodToInvoke = this;
		buyButton.methodToInvoke = "buyButtonOnClick";

		//设置使用按钮监听
		useButton.scriptWithMethodToInvoke = this;
		useButton.methodToInvoke = "useButtonOnClick";

		//设置升级按钮监听
		upgradeButton.scriptWithMethodToInvoke = this;
		upgradeButton.methodToInvoke = "upgradeButtonOnClick";

		buyButton.transform.localPosition = new Vector3(tmpPos.x,tmpPos.y,1);
		useButton.transform.localPosition = new Vector3(tmpPos.x,tmpPos.y,1);
		upgradeButton.transform.localPosition = new Vector3(tmpPos.x,tmpPos.y,1);
		lockBg.transform.localScale = Vector3.zero;
		if(lockBg.GetComponent<Collider>()!=null)
			lockBg.GetComponent<Collider>().enabled=false;
		lockButton.transform.localPosition = new Vector3(tmpPos.x,tmpPos.y,1);
		//设置该物品情况
		if(Constrant.currentInfo.hero.armorsLevel.ContainsKey(key)){
			level = Constrant.currentInfo.hero.armorsLevel[key];
			// Levels are 1-based and index the per-level array. For example, with three levels and
			// level 2 owned, equipment is [1] and nextLevel is [2]; at level 3, nextLevel is null.
			equipment = Constrant.baseInfo.armors[key][level-1];
			if(level>=Constrant.baseInfo.armors[key].Length){
				nextLevel = null;
			}else{
				nextLevel = Constrant.baseInfo.armors[key][level];
			}

			if(Constrant.currentInfo.hero.armor_key.Equals(key)){
				bgButton.SetState(1);
				if(nextLevel != null){
					upgradeButton.scriptWithMethodToInvoke = this;
					upgradeButton.methodToInvoke = "upgradeButtonOnClick";
					upgradeButton.transform.localPosition = tmpPos;
				}
			//如果当前物品并没有使用
			}else{

				useButton.scriptWithMethodToInvoke = this;
				useButton.methodToInvoke = "useButtonOnClick";
				useButton.transform.localPosition = tmpPos;
				priceButton.transform.localPosition = new Vector3(pricePos.x,pricePos.y,1);			
			}
			
			//如果没有拥有
		}else{
			// Unowned armor uses the level-one entry both as what is shown and as what would be
			// bought.
			level=0;
			equipment = Constrant.baseInfo.armors[key][0];
			nextLevel = Constrant.baseInfo.armors[key][0];
			// Locked while the hero's level is below the first level's unlock requirement; the
			// lock text is filled with that entry's unlock value.
			if(nextLevel.e_unlock > Constrant.currentInfo.hero.level){
				lockButton.transform.localPosition = tmpPos;
				lockBg.transform.localScale = Vector3.one;
				LanguagePackageComponent.getLanguageComponent().setTextWithKey(lockText,"armor.text.lock",new string[]{nextLevel.unlock});
			}else{
				buyButton.transform.localPosition = tmpPos;
			}
		}

		if(iconObj == null){
			GameObject obj = Resources.Load("UI/Icons/Armors/"+equipment.icon) as GameObject;
			if(obj != null){
				iconObj = Instantiate(obj) as GameObject;
				iconObj.transform.parent = transform;
				iconObj.transform.localPosition = iconPoint.localPosition;
			}else{
				Debug.LogError("UI/Icons/Armors/"+equipment.icon+" not found!");
			}
		}
		//设置价格
		if(nextLevel!=null){
			if(nextLevel.e_diamond > 0){
				priceButton.SetState(1);
				LanguagePackageComponent.getLanguageComponent().setText(priceText,nextLevel.diamond+"");
			}else if(nextLevel.e_stone3>0){
				priceButton.SetState(4);
				LanguagePackageComponent.getLanguageComponent().setText(priceText,nextLevel.stone3+"");
			}else if(nextLevel.e_stone2>0){
				priceButton.SetState(3);
				LanguagePackageComponent.getLanguageComponent().setText(priceText,nextLevel.stone2+"");
			}else if(nextLevel.e_stone1>0){
				priceButton.SetState(2);
				LanguagePackageComponent.getLanguageComponent().setText(priceText,nextLevel.stone1+"");
			}else if(nextLevel.e_gold>0){
				priceButton.SetState(0);
				LanguagePackageComponent.getLanguageComponent().setText(priceText,nextLevel.gold+"");
			}else{
				priceButton.transform.localPosition = new Vector3(pricePos.x,pricePos.y,1);
			}
			LanguagePackageComponent.getLanguageComponent().setText(lvText,"LV:"+level);
			LanguagePackageComponent.getLanguageComponent().setTextWithKey(nameText,"armor.name."+equipment.id);
			
		}else{
			
			priceButton.transform.localPosition = new Vector3(pricePos.x,pricePos.y,1);
			LanguagePackageComponent.getLanguageComponent().setText(lvText,"LV:Max");
			LanguagePackageComponent.getLanguageComponent().setTextWithKey(nameText,"armor.name."+equipment.id);
		}
		updateNewMark();
	}

	/// <summary>
	/// Redraws from the current shared data using the equipment id as key, so it needs a prior
	/// init.
	/// </summary>
	public void reload(){
		init(equipment.id);
	}

	private void unlockButtonOnClick(){
		Debug.LogError("unlockButtonOnClick");
	}

	/// <summary>
	/// Each cost of nextLevel is checked against the player's balance in turn. The first shortfall
	/// shows its message and stops the purchase, and any active preview is cancelled before buying.
	/// </summary>
	private void buyButtonOnClick(){
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		if(nextLevel.e_diamond>Constrant.currentInfo.diamond){
			MenuManager.getMenuManager().showConfirmMenu(null,null,"shop.no.diamond");
			return;
		}
		if(nextLevel.e_gold>Constrant.currentInfo.gold){
			MenuManager.getMenuManager().showConfirmMenu(null,null,"shop.no.gold");
			return;
		}
		if(nextLevel.e_stone1>Constrant.currentInfo.stone1){
			MenuManager.getMenuManager().showConfirmMenu(null,null,"shop.no.stone1");
			return;
		}
		if(nextLevel.e_stone2>Constrant.currentInfo.stone2){
			MenuManager.getMenuManager().showConfirmMenu(null,null,"shop.no.stone2");
			return;
		}
		if(nextLevel.e_stone3>Constrant.currentInfo.stone3){
			MenuManager.getMenuManager().showConfirmMenu(null,null,"shop.no.stone3");
			return;
		}
		HomeViewComponent homeView =  FindObjectOfType(typeof(HomeViewComponent)) as HomeViewComponent;
		homeView.cancelPreview();

		StartCoroutine(buyArmor());
	}

	/// <summary>
	/// Shows a waiting view and yields one frame before the API call. On success it deducts every
	/// cost locally and records the armor at level 1. It then notifies the home and hero views,
	/// marks the item through addNewLock and redraws via init.
	/// </summary>
	private IEnumerator buyArmor(){
		MenuManager.getMenuManager().showWaitingView();
		yield return 1;
	
		GameAPIComponent apiComponent = new GameAPIComponent();
		yield return StartCoroutine(apiComponent.buyArmor(nextLevel.id));
		MenuManager.getMenuManager().hideWaitingView();
		if(apiComponent.isSuccess){
			Constrant.currentInfo.gold-=nextLevel.e_gold;
			Constrant.currentInfo.diamond-=nextLevel.e_diamond;
			Constrant.currentInfo.stone1-=nextLevel.e_stone1;
			Constrant.currentInfo.stone2-=nextLevel.e_stone2;
			Constrant.currentInfo.stone3-=nextLevel.e_stone3;
			Constrant.currentInfo.hero.armorsLevel.Add(nextLevel.id,1);
			Utility.sendMessageToObject(typeof(HomeViewComponent),"updateHeroInfo");
			Constrant.localData.addNewLock(equipment.id);
			Utility.sendMessageToObject(typeof(HeroViewComponent),"updateHeroCount");
			updateNewMark();
			init(nextLevel.id);
			AudioManager.getAudioManager().playSoundEffect(AudioManager.UIBuyAudio);
		}else{
			MenuManager.getMenuManager().showConfirmMenu(this,null,"armor.buy.faild");	
		}
	}

	/// <summary>
	/// Every entry is reloaded and the home view is refreshed before the use request starts; the
	/// equipped key itself only changes once the server call succeeds.
	/// </summary>
	private void useButtonOnClick(){
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		ArmorItemListener[] listeners = FindObjectsOfType(typeof(ArmorItemListener)) as ArmorItemListener[];
		foreach(ArmorItemListener listener in listeners ){
			listener.reload();
		}
		Utility.sendMessageToObject(typeof(HomeViewComponent),"updateHeroInfo");

		HomeViewComponent homeView =  FindObjectOfType(typeof(HomeViewComponent)) as HomeViewComponent;
		homeView.cancelPreview();
		StartCoroutine(useArmor());
	}

	/// <summary>
	/// On success it sets the equipped armor key first, so the reload of all entries and the
	/// following init see this armor as equipped and show its upgrade button.
	/// </summary>
	private IEnumerator useArmor(){
		MenuManager.getMenuManager().showWaitingView();
		yield return 1;
		GameAPIComponent apiComponent = new GameAPIComponent();
		yield return StartCoroutine(apiComponent.useArmor(equipment.id));
		MenuManager.getMenuManager().hideWaitingView();
		if(apiComponent.isSuccess){
			Constrant.currentInfo.hero.armor_key = equipment.id;
			HeroViewComponent heroView =  FindObjectOfType(typeof(HeroViewComponent)) as HeroViewComponent;
			heroView.changeArmro(equipment);
			ArmorItemListener[] listeners = FindObjectsOfType(typeof(ArmorItemListener)) as ArmorItemListener[];
			foreach(ArmorItemListener listener in listeners ){
				listener.reload();
			}
			init(equipment.id);
			Utility.sendMessageToObject(typeof(HomeViewComponent),"updateHeroInfo");
			AudioManager.getAudioManager().playSoundEffect(AudioManager.UIUse);
		}else{
			MenuManager.getMenuManager().showConfirmMenu(this,null,"armor.use.faild");	
		}
	}

	/// <summary>
	/// Does nothing at max level. Otherwise it runs the same ordered balance checks as a purchase
	/// and passes the current nextLevel to the coroutine, so the price and id stay fixed for that
	/// request.
	/// </summary>
	private void upgradeButtonOnClick(){
		if(nextLevel == null){
			return;
		}
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		if(nextLevel.e_diamond>Constrant.currentInfo.diamond){
			MenuManager.getMenuManager().showConfirmMenu(null,null,"shop.no.diamond");
			return;
		}
		if(nextLevel.e_gold>Constrant.currentInfo.gold){
			MenuManager.getMenuManager().showConfirmMenu(null,null,"shop.no.gold");
			return;
		}
		if(nextLevel.e_stone1>Constrant.currentInfo.stone1){
			MenuManager.getMenuManager().showConfirmMenu(null,null,"shop.no.stone1");
			return;
		}
		if(nextLevel.e_stone2>Constrant.currentInfo.stone2){
			MenuManager.getMenuManager().showConfirmMenu(null,null,"shop.no.stone2");
			return;
		}
		if(nextLevel.e_stone3>Constrant.currentInfo.stone3){
			MenuManager.getMenuManager().showConfirmMenu(null,null,"shop.no.stone3");
			return;
		}
		HomeViewComponent homeView =  FindObjectOfType(typeof(HomeViewComponent)) as HomeViewComponent;
		homeView.cancelPreview();

		StartCoroutine(upgradeArmor(nextLevel));
	}
	
	/// <summary>
	/// On success it deducts that level's costs and increments the stored level by one, so the next
	/// init moves both equipment and nextLevel one step up. It then plays the upgrade effect at the
	/// icon point.
	/// </summary>
	private IEnumerator upgradeArmor(Equipment nextLevel){ 
		MenuManager.getMenuManager().showWaitingView();
		yield return 1;
		GameAPIComponent apiComponent = new GameAPIComponent();
		yield return StartCoroutine(apiComponent.upgradeArmor(nextLevel.id));
		MenuManager.getMenuManager().hideWaitingView();
		if(apiComponent.isSuccess){
			Constrant.currentInfo.gold-=nextLevel.e_gold;
			Constrant.currentInfo.diamond-=nextLevel.e_diamond;
			Constrant.currentInfo.stone1-=nextLevel.e_stone1;
			Constrant.currentInfo.stone2-=nextLevel.e_stone2;
			Constrant.currentInfo.stone3-=nextLevel.e_stone3;
			Constrant.currentInfo.hero.armorsLevel[equipment.id]++;
			init(equipment.id);
			Utility.sendMessageToObject(typeof(HomeViewComponent),"updateHeroInfo");
			MenuManager.getMenuManager().showSkillUpgradeEffect(iconPoint,Vector3.zero);
		}else{
			MenuManager.getMenuManager().showConfirmMenu(this,null,"armor.upgrade.faild");	
		}
	}

	/// <summary>
	/// Highlights the background only for the equipped armor and asks the home view to preview this
	/// armor at its current entry's level. Because the preview state changes how every entry places
	/// its preview button, all entries are reloaded.
	/// </summary>
	private void preview(){
		if(Constrant.currentInfo.hero.armor_key.Equals(key)){
			bgButton.SetState(1);
		}else{
			bgButton.SetState(0);
		}
		HomeViewComponent homeView =  FindObjectOfType(typeof(HomeViewComponent)) as HomeViewComponent;
		homeView.previewArmor(equipment.id,equipment.e_level);
		Constrant.localData.addNewLock(equipment.id);
		Utility.sendMessageToObject(typeof(HomeViewComponent),"updateHeroInfo");
		Utility.sendMessageToObject(typeof(HeroViewComponent),"updateHeroCount");
		//刷新所有物品
		ArmorItemListener[] listeners = FindObjectsOfType(typeof(ArmorItemListener)) as ArmorItemListener[];
		foreach(ArmorItemListener listener in listeners ){
			listener.reload();
		}
	}
	/// <summary>
	/// Redraws this entry from current data; needs a prior init.
	/// </summary>
	public void cancelPreview(){
		init(equipment.id);
	}

	/// <summary>
	/// Shows the badge by scaling it to one when the hero's level meets the first level's unlock
	/// requirement and the armor is not yet owned, otherwise scales it to zero. The local level
	/// here is the hero's level, not the field holding this armor's level.
	/// </summary>
	private void updateNewMark(){
		int level = Constrant.currentInfo.hero.level;
		if((Constrant.baseInfo.armors[key][0].e_unlock<=level)&&!Constrant.currentInfo.hero.armorsLevel.ContainsKey(equipment.id)){
			newMarkObj.transform.localScale = Vector3.one;
		}else{
			newMarkObj.transform.localScale = Vector3.zero;
		}
	}
}
