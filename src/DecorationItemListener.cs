/*
 * Drives one row of the decoration list. init reads the hero's owned level for a decoration key
 * from Constrant.currentInfo and the level table from Constrant.baseInfo. It places at most one of
 * the buy, use, upgrade or lock controls at the cached button position, parks the rest at z = 1,
 * and fills in the price, level and name labels. Buy, use and upgrade show the waiting view while
 * a GameAPIComponent coroutine runs, and they change shared hero data and re-run init only when
 * the call reports success. Use and preview reload every DecorationItemListener in the scene, so
 * all rows reflect the new equipped or previewed decoration.
 */
using UnityEngine;
using System.Collections;

public class DecorationItemListener : MonoBehaviour
{
	public UIStateToggleBtn bgButton;
	public UIButton buyButton;
	public UIButton useButton;
	public UIButton upgradeButton;
	public UIButton previewButton;
	public UIStateToggleBtn priceButton;
	public TitleTextComponent priceText;
	public TitleTextComponent nameText;
	public TitleTextComponent lvText;
	
	//new mark
	public GameObject newMarkObj;
	
	//lock button
	public UIButton lockButton;
	public UIButton lockBg;
	public TitleTextComponent lockText;
	
	public Transform iconPoint;
	
	/// <summary>
	/// tmpPos and pricePos hold the authored positions of the buy and price buttons. Vector3.zero
	/// in tmpPos marks that the positions have not been captured yet.
	/// </summary>
	private Vector3 tmpPos = Vector3.zero;
	private Vector3 pricePos = Vector3.zero;
	
	/// <summary>
	/// equipment is the level entry the row describes: the owned level, or entry 0 when unowned.
	/// nextLevel is the entry that buying or upgrading would reach, or null at the top level. init
	/// sets both, and the click handlers read them.
	/// </summary>
	private Equipment equipment;
	private Equipment nextLevel;
	private string key;
	/// <summary>
	/// Owned level, or 0 when the hero lacks the decoration. Entries are zero-based, so level
	/// indexes the next entry directly.
	/// </summary>
	private int level;
	
	private GameObject iconObj;
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	/// <summary>
	/// Rebuilds the row on re-enable, but only once init has run, because equipment and key are
	/// null before that.
	/// </summary>
	void OnEnable()
	{
		if(equipment != null && key != null){
			init(key);
		}
	}
	
	/// <summary>
	/// Lays out the row for decoration akey. It can be called again at any time: every control is
	/// first reset to its hidden place and then the relevant one is restored, so the result depends
	/// only on the current shared data.
	/// </summary>
	public void init(string akey)
	{
		key = akey;
		HomeViewComponent viewComponent = (HomeViewComponent)FindObjectOfType(typeof(HomeViewComponent));
		Vector3 previewButtonPos = previewButton.transform.localPosition;
		// The preview button comes forward (z = -0.2) only while this decoration is being
		// previewed and is not the equipped one. Otherwise it is pushed back to z = 1.
		if(!akey.Equals(Constrant.currentInfo.hero.decoration_key) && viewComponent.isPreviewing(akey)){
			//preview is currently.
			previewButtonPos.z = -0.2f;
			previewButton.transform.localPosition = previewButtonPos;
		}else{
			previewButtonPos.z = 1f;
			previewButton.transform.localPosition = previewButtonPos;
		}
		
		bgButton.SetState(0);
		// First call only: record the authored positions before any of these buttons are moved.
		if(tmpPos == Vector3.zero){ 
			tmpPos = buyButton.transform.localPosition;
			pricePos = priceButton.transform.localPosition;
		}
		
		bgButton.scriptWithMethodToInvoke = this;
		bgButton.methodToInvoke = "preview";
		
		// The price button is display-only, so both its control and its collider are switched off.
		priceButton.controlIsEnabled = false;
		if(priceButton.GetComponent<Collider>() != null){
			priceButton.GetComponent<Collider>().enabled = false;
		}
		priceButton.transform.localPosition = pricePos;
		
		buyButton.scriptWithMethodToInvoke = this;
		buyButton.methodToInvoke = "buyButtonOnClick";
		
		useButton.scriptWithMethodToInvoke = this;
		useButton.methodToInvoke = "useButtonOnClick";
		
		upgradeButton.scriptWithMethodToInvoke = this;
		upgradeButton.methodToInvoke = "upgradeButtonOnClick";
		
		// Hide every action button by moving it to z = 1 at the same x and y. The branch below
		// restores at most one of them to tmpPos; an equipped decoration at its top level gets
		// none.
		buyButton.transform.localPosition = new Vector3(tmpPos.x, tmpPos.y, 1f);
		useButton.transform.localPosition = new Vector3(tmpPos.x, tmpPos.y, 1f);
		upgradeButton.transform.localPosition = new Vector3(tmpPos.x, tmpPos.y, 1f);
		
		// lockBg is hidden by zero scale with its collider off. It is scaled back to one only for
		// a locked decoration.
		lockBg.transform.localScale = Vector3.zero;
		
		if(lockBg.GetComponent<Collider>() != null){
			lockBg.GetComponent<Collider>().enabled = false;
		}
		
		lockButton.transform.localPosition = new Vector3(tmpPos.x, tmpPos.y, 1f);
		
		if(Constrant.currentInfo.hero.decorationsLevel.ContainsKey(key)){
			level = Constrant.currentInfo.hero.decorationsLevel[key];
			// Owned: entry level-1 is the current one and entry level is the next. Example: with 3
			// entries and level 2, equipment is index 1 and nextLevel is index 2. At level 3 the
			// index would reach Length, so nextLevel becomes null and the row shows LV:Max.
			equipment = Constrant.baseInfo.decorations[key][level - 1];
			if(level >= Constrant.baseInfo.decorations[key].Length){
				nextLevel = null;
			}else{
				nextLevel = Constrant.baseInfo.decorations[key][level];
			}
			
			// The equipped decoration gets the selected background, plus the upgrade button if a
			// higher entry exists. Any other owned decoration gets the use button, and its price
			// is pushed back.
			if(Constrant.currentInfo.hero.decoration_key.Equals(key)){
				bgButton.SetState(1);
				if(nextLevel != null){
					upgradeButton.transform.localPosition = tmpPos;
				}
			}else{
				useButton.transform.localPosition = tmpPos;
				priceButton.transform.localPosition = new Vector3(pricePos.x, pricePos.y, 1f);
			}
		}else{
			// Unowned: both fields point at entry 0, whose costs are the purchase price. If the
			// hero's level is below its e_unlock, the lock button and background show the unlock
			// text instead of the buy button.
			level = 0;
			equipment = Constrant.baseInfo.decorations[key][0];
			nextLevel = Constrant.baseInfo.decorations[key][0];
			if(nextLevel.e_unlock > Constrant.currentInfo.hero.level){
				//show the lock button
				lockButton.transform.localPosition = tmpPos;
				lockBg.transform.localScale = Vector3.one;
				LanguagePackageComponent.getLanguageComponent().setTextWithKey(lockText, 
					"decoration.text.lock", new string[]{nextLevel.unlock});
			}else{
				buyButton.transform.localPosition = tmpPos;
			}
		}
		
		// The icon is instantiated on the first init that finds the prefab, using the entry
		// current at that moment. Later calls keep that object.
		if(iconObj == null){
			GameObject iconTmp = Resources.Load("UI/Icons/Decorations/" + equipment.icon) as GameObject;
			if(iconTmp != null){
				iconObj = Instantiate(iconTmp) as GameObject;
				iconObj.transform.parent = transform;
				iconObj.transform.localPosition = iconPoint.localPosition;
			}else{
				Debug.LogError("UI/Icons/Decorations/" + equipment.icon + " not found!");
			}
		}
		
		// One currency is shown, picked by checking diamond, stone3, stone2, stone1 and then gold,
		// taking the first with a positive e_ amount. The matching SetState indices are 1, 4, 3, 2
		// and 0. Example: 0 diamond and 50 stone1 gives state 2 with the stone1 text. If no cost
		// is positive, the price button is pushed back.
		if(nextLevel != null){
			if(nextLevel.e_diamond > 0){
				priceButton.SetState(1);
				LanguagePackageComponent.getLanguageComponent().setText(priceText, nextLevel.diamond);
			}else if(nextLevel.e_stone3 > 0){
				priceButton.SetState(4);
				LanguagePackageComponent.getLanguageComponent().setText(priceText, nextLevel.stone3);
			}else if(nextLevel.e_stone2 > 0){
				priceButton.SetState(3);
				LanguagePackageComponent.getLanguageComponent().setText(priceText, nextLevel.stone2);
			}else if(nextLevel.e_stone1 > 0){
				priceButton.SetState(2);
				LanguagePackageComponent.getLanguageComponent().setText(priceText, nextLevel.stone1);
			}else if(nextLevel.e_gold > 0){
				priceButton.SetState(0);
				LanguagePackageComponent.getLanguageComponent().setText(priceText, nextLevel.gold);
			}else{
				priceButton.transform.localPosition = new Vector3(pricePos.x, pricePos.y, 1f);
			}
			
			LanguagePackageComponent.getLanguageComponent().setText(lvText, "LV:" + level);
			LanguagePackageComponent.getLanguageComponent().setTextWithKey(nameText, "decoration.name." + equipment.id);	
		}else{
			priceButton.transform.localPosition = new Vector3(pricePos.x, pricePos.y, 1f);
			LanguagePackageComponent.getLanguageComponent().setText(lvText, "LV:Max");
			LanguagePackageComponent.getLanguageComponent().setTextWithKey(nameText, "decoration.name." + equipment.id);	
		}
		
		updateNewMark();
	}
	
	/// <summary>
	/// Re-runs init for the decoration already shown. init must have run first, because
	/// equipment.id is read here.
	/// </summary>
	public void reload(){
		init(equipment.id);
	}
	
	private void unlockButtonOnClick(){
		Debug.LogError("unlockButtonOnClick");
	}
	
	/// <summary>
	/// Takes the entry at index level, which for an unowned row (level 0) is the first entry. Each
	/// currency is checked in turn; the first shortfall shows its message and stops. The preview is
	/// cancelled before the purchase starts.
	/// </summary>
	private void buyButtonOnClick(){
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		
		Equipment nextLevel = Constrant.baseInfo.decorations[equipment.id][level];
		if(nextLevel.e_diamond > Constrant.currentInfo.diamond){
			MenuManager.getMenuManager().showConfirmMenu(null, null, "shop.no.diamond");
			return;
		}
		if(nextLevel.e_gold > Constrant.currentInfo.gold){
			MenuManager.getMenuManager().showConfirmMenu(null, null, "shop.no.gold");
			return;
		}
		if(nextLevel.e_stone1 > Constrant.currentInfo.stone1){
			MenuManager.getMenuManager().showConfirmMenu(null, null, "shop.no.stone1");
			return;
		}
		if(nextLevel.e_stone2 > Constrant.currentInfo.stone2){
			MenuManager.getMenuManager().showConfirmMenu(null, null, "shop.no.stone2");
			return;
		}
		if(nextLevel.e_stone3 > Constrant.currentInfo.stone3){
			MenuManager.getMenuManager().showConfirmMenu(null, null, "shop.no.stone3");
			return;
		}
		
		HomeViewComponent viewComponent = (HomeViewComponent)FindObjectOfType(typeof(HomeViewComponent));
		viewComponent.cancelPreview();
		
		StartCoroutine(buyDecoration());
	}
	
	/// <summary>
	/// Shows the waiting view and yields one frame before the request. It then waits for the API
	/// coroutine to finish before reading isSuccess.
	/// </summary>
	private IEnumerator buyDecoration(){
		MenuManager.getMenuManager().showWaitingView();
		yield return 1;
		
		GameAPIComponent apiComponent = new GameAPIComponent();
		yield return StartCoroutine(apiComponent.buyDecoration(equipment.id));
		
		MenuManager.getMenuManager().hideWaitingView();
		
		if(apiComponent.isSuccess){
			// Costs are deducted from the nextLevel field before init runs, because init
			// overwrites that field with the following entry. Level 1 is then added with Add,
			// which needs the key to be absent; it is absent here because only an unowned row
			// reaches buy.
			Constrant.currentInfo.gold -= nextLevel.e_gold;
			Constrant.currentInfo.diamond -= nextLevel.e_diamond;
			Constrant.currentInfo.stone1 -= nextLevel.e_stone1;
			Constrant.currentInfo.stone2 -= nextLevel.e_stone2;
			Constrant.currentInfo.stone3 -= nextLevel.e_stone3;
			//update the interface
			Constrant.currentInfo.hero.decorationsLevel.Add(equipment.id, 1);
			init(equipment.id);
			
			Utility.sendMessageToObject(typeof(HomeViewComponent), "updateHeroInfo");
			
			// The key goes to addNewLock before HeroViewComponent is told to recount its new-item
			// badges.
			Constrant.localData.addNewLock(equipment.id);
			Utility.sendMessageToObject(typeof(HeroViewComponent), "updateHeroCount");
			
			updateNewMark();
			
			AudioManager.getAudioManager().playSoundEffect(AudioManager.UIBuyAudio);
		}else{
			MenuManager.getMenuManager().showConfirmMenu(this, null, "decoration.buy.faild");
		}
	}
	
	/// <summary>
	/// The preview is cancelled before the request so the hero shows the equipped decoration
	/// afterwards.
	/// </summary>
	private void useButtonOnClick(){
		HomeViewComponent viewComponent = (HomeViewComponent)FindObjectOfType(typeof(HomeViewComponent));
		viewComponent.cancelPreview();
		
		StartCoroutine(useDecoration());
	}
	
	private IEnumerator useDecoration(){
		MenuManager.getMenuManager().showWaitingView();
		yield return 1;
		
		GameAPIComponent apiComponent = new GameAPIComponent();
		yield return StartCoroutine(apiComponent.useDecoration(equipment.id));
		
		MenuManager.getMenuManager().hideWaitingView();
		
		// On success the equipped key is set, the hero view swaps its decoration icon, and every
		// row is reloaded. Reloading all rows matters because both the previously equipped row and
		// this one change their buttons and background.
		if(apiComponent.isSuccess){
			//update the interface
			Constrant.currentInfo.hero.decoration_key = equipment.id;
			HeroViewComponent heroView = (HeroViewComponent)FindObjectOfType(typeof(HeroViewComponent));
			heroView.changeDecoration(equipment);
			DecorationItemListener[] listeners = (DecorationItemListener[])FindObjectsOfType(typeof(DecorationItemListener));
			foreach(DecorationItemListener listener in listeners){
				listener.reload();
			}
			
			Utility.sendMessageToObject(typeof(HomeViewComponent), "updateHeroInfo");
			AudioManager.getAudioManager().playSoundEffect(AudioManager.UIUse);
		}else{
			MenuManager.getMenuManager().showConfirmMenu(this, null, "decoration.use.faild");
		}
	}
	
	private void upgradeButtonOnClick(){
		HomeViewComponent viewComponent = (HomeViewComponent)FindObjectOfType(typeof(HomeViewComponent));
		viewComponent.cancelPreview();
		
		// This local nextLevel shadows the field and is passed to the coroutine, so the deduction
		// uses the same entry that was checked here.
		Equipment nextLevel = Constrant.baseInfo.decorations[equipment.id][level];
		if(nextLevel == null){
			return;
		}
		
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		
		if(nextLevel.e_diamond > Constrant.currentInfo.diamond){
			MenuManager.getMenuManager().showConfirmMenu(null, null, "shop.no.diamond");
			return;
		}
		if(nextLevel.e_gold > Constrant.currentInfo.gold){
			MenuManager.getMenuManager().showConfirmMenu(null, null, "shop.no.gold");
			return;
		}
		if(nextLevel.e_stone1 > Constrant.currentInfo.stone1){
			MenuManager.getMenuManager().showConfirmMenu(null, null, "shop.no.stone1");
			return;
		}
		if(nextLevel.e_stone2 > Constrant.currentInfo.stone2){
			MenuManager.getMenuManager().showConfirmMenu(null, null, "shop.no.stone2");
			return;
		}
		if(nextLevel.e_stone3 > Constrant.currentInfo.stone3){
			MenuManager.getMenuManager().showConfirmMenu(null, null, "shop.no.stone3");
			return;
		}
		
		StartCoroutine(upgradeDecoration(nextLevel));
	}
	
	private IEnumerator upgradeDecoration(Equipment nextLevel){
		MenuManager.getMenuManager().showWaitingView();
		yield return 1;
		
		GameAPIComponent apiComponent = new GameAPIComponent();
		yield return StartCoroutine(apiComponent.upgradeDecoration(equipment.id));
		
		MenuManager.getMenuManager().hideWaitingView();
		
		// Deduct first, then raise the owned level by one and re-run init, which moves equipment
		// and nextLevel up one entry. The upgrade effect plays at iconPoint.
		if(apiComponent.isSuccess){
			Constrant.currentInfo.gold -= nextLevel.e_gold;
			Constrant.currentInfo.diamond -= nextLevel.e_diamond;
			Constrant.currentInfo.stone1 -= nextLevel.e_stone1;
			Constrant.currentInfo.stone2 -= nextLevel.e_stone2;
			Constrant.currentInfo.stone3 -= nextLevel.e_stone3;
			//update the interface
			Constrant.currentInfo.hero.decorationsLevel[equipment.id]++;
			init(equipment.id);
			
			Utility.sendMessageToObject(typeof(HomeViewComponent), "updateHeroInfo");
			
			MenuManager.getMenuManager().showSkillUpgradeEffect(iconPoint, Vector3.zero);
		}else{
			MenuManager.getMenuManager().showConfirmMenu(this, null, "decoration.upgrade.faild");
		}
	}
	
	/// <summary>
	/// Background click: the background state is re-applied from equipped status, selected only for
	/// the equipped decoration. The hero view previews this entry at its e_level.
	/// </summary>
	private void preview(){
		if(Constrant.currentInfo.hero.decoration_key.Equals(key)){
			bgButton.SetState(1);
		}else{
			bgButton.SetState(0);
		}
		
		HomeViewComponent viewComponent = (HomeViewComponent)FindObjectOfType(typeof(HomeViewComponent));
		
		viewComponent.previewDecoration(equipment.id, equipment.e_level);
		// Previewing also passes the key to addNewLock and sends the same badge messages as
		// buying.
		Constrant.localData.addNewLock(equipment.id);
		
		Utility.sendMessageToObject(typeof(HomeViewComponent), "updateHeroInfo");
		
		Utility.sendMessageToObject(typeof(HeroViewComponent), "updateHeroCount");
		
		// Every row is reloaded so each preview button's depth matches the new preview.
		DecorationItemListener[] listeners = (DecorationItemListener[])FindObjectsOfType(typeof(DecorationItemListener));
		foreach(DecorationItemListener listener in listeners){
			listener.reload();
		}
	}
	/// <summary>
	/// The mark shows while the first entry's e_unlock is at or below the hero's level and the hero
	/// does not own the decoration. Unlike HeroViewComponent's badge counts, isNewLock is not
	/// consulted here.
	/// </summary>
	private void updateNewMark(){
		int heroLevel = Constrant.currentInfo.hero.level;
		if(Constrant.baseInfo.decorations[key][0].e_unlock <= heroLevel 
				&& !Constrant.currentInfo.hero.decorationsLevel.ContainsKey(equipment.id)){
			newMarkObj.transform.localScale = Vector3.one;
		}else{
			newMarkObj.transform.localScale = Vector3.zero;
		}
	}
}
