/*
 * Drives one weapon row. init reads the hero's owned weapon levels and the base weapon table to
 * decide which single action (buy, use, upgrade or lock) occupies the shared slot, what the price
 * badge shows, and whether the new-mark appears. The other controls are pushed back along z.
 * Clicks check local currency, then call the game API in a coroutine behind a waiting view, update
 * the shared player info locally, and re-run init. Use and preview also reload every weapon row so
 * their states agree.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using JsonFx.Json;

public class WeaponItemListener : MonoBehaviour {
	
	public UIStateToggleBtn bgButton;
	
	public UIButton buyButton;
	
	public UIButton useButton;
	
	public UIButton upgradeButton;
	
	public UIButton previewButton;
	
	public UIStateToggleBtn priceButton;
	
	public TitleTextComponent priceText;
	
	public TitleTextComponent nameText;
	
	public TitleTextComponent lvText;
	
	public UIButton lockButton;
	
	public UIButton lockBg;
	
	public TitleTextComponent lockText;
	
	public GameObject newMarkObj;
	
	public Transform iconPoint;
	
	private GameObject iconObj;
	
	private Equipment equipment;
	
	/// <summary>
	/// The tier the next purchase or upgrade is priced from: tier 0 for an unowned weapon, tier
	/// index level for an owned one, and null at the last tier.
	/// </summary>
	private Equipment nextLevel;
	
	private string key;
	
	private int level;
	
	/// <summary>
	/// The slot position, captured from the buy button on the first init; Vector3.zero means it has
	/// not been captured yet.
	/// </summary>
	private Vector3 tmpPos = Vector3.zero;
	
	private Vector3 pricePos = Vector3.zero;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Rebuilds the row on re-enable, only after init has run once.
	/// </summary>
	void OnEnable() {
		if(equipment != null && key != null) {
			init(key);
		}
	}
	
	public void init(string akey) {
		key = akey;

		HomeViewComponent home = FindObjectOfType(typeof(HomeViewComponent)) as HomeViewComponent;
		
		Vector3 tmparr1 = previewButton.transform.localPosition;
		// The preview button comes forward (z -0.2) only when the home view reports this weapon as
		// previewed and it is not equipped; otherwise it sits at z 1. A HomeViewComponent must
		// exist in the scene.
		if(!akey.Equals(Constrant.currentInfo.hero.weapon_key) && home.isPreviewing(akey)) {
			tmparr1.z = -0.2f;
			previewButton.transform.localPosition = tmparr1;
		} else {
			tmparr1.z = 1.0f;
			previewButton.transform.localPosition = tmparr1;
		}
		
		bgButton.SetState(0);
		
		if(tmpPos == Vector3.zero) {
			tmpPos = buyButton.transform.localPosition;
			pricePos = priceButton.transform.localPosition;
		}
		
		// The price badge is display only, so its control and collider are switched off.
		priceButton.controlIsEnabled = false;
		if(priceButton.GetComponent<Collider>() != null) {
			priceButton.GetComponent<Collider>().enabled = false;
		}
		priceButton.transform.localPosition = pricePos;
		
		buyButton.scriptWithMethodToInvoke = this;
		buyButton.methodToInvoke = "buyButtonOnClick";
		
		useButton.scriptWithMethodToInvoke = this;
		useButton.methodToInvoke = "useButtonOnClick";
		
		upgradeButton.scriptWithMethodToInvoke = this;
		upgradeButton.methodToInvoke = "upgradeButtonOnClick";
		
		// Every action button starts pushed back to z 1 at the slot. The branches below bring at
		// most one of them to the slot's own z.
		buyButton.transform.localPosition = new Vector3(tmpPos.x, tmpPos.y, 1.0f);
		useButton.transform.localPosition = new Vector3(tmpPos.x, tmpPos.y, 1.0f);
		upgradeButton.transform.localPosition = new Vector3(tmpPos.x, tmpPos.y, 1.0f);
		lockBg.transform.localScale = Vector3.zero;
		if(lockBg.GetComponent<Collider>() != null) {
			lockBg.GetComponent<Collider>().enabled = false;
		}
		lockButton.transform.localPosition = new Vector3(tmpPos.x, tmpPos.y, 1.0f);
		
		// Owned weapons: level is 1-based, so the current tier is index level-1 and the next tier
		// is index level. For example, level 2 of a 3-tier weapon uses tiers [1] and [2], while
		// level 3 has no next tier.
		if(Constrant.currentInfo.hero.weaponsLevel.ContainsKey(key)) {
			level = Constrant.currentInfo.hero.weaponsLevel[key];
			equipment = Constrant.baseInfo.weapons[key][level - 1];
			if(level >= Constrant.baseInfo.weapons[key].Length) {
				nextLevel = null;
			} else {
				nextLevel = Constrant.baseInfo.weapons[key][level];
			}
			// The equipped weapon gets the highlighted background and, unless it is maxed, the
			// upgrade button. Any other owned weapon shows the use button with its price badge
			// pushed back.
			if(Constrant.currentInfo.hero.weapon_key.Equals(key)) {
				bgButton.SetState(1);
				if(nextLevel != null) {
					upgradeButton.transform.localPosition = tmpPos;
				}
			} else {
				useButton.transform.localPosition = tmpPos;
				priceButton.transform.localPosition = new Vector3(pricePos.x, pricePos.y, 1.0f);
			}
		} else {
			// Unowned weapons: current and next both point at tier 0, so the shown price is the
			// buy price. A hero below the tier's unlock level sees the lock button and mask
			// instead of buy.
			level = 0;
			equipment = Constrant.baseInfo.weapons[key][0];
			nextLevel = Constrant.baseInfo.weapons[key][0];
			if(nextLevel.e_unlock > Constrant.currentInfo.hero.level) {
				lockButton.transform.localPosition = tmpPos;
				lockBg.transform.localScale = Vector3.one;
				LanguagePackageComponent.getLanguageComponent().setTextWithKey(lockText, "weapon.text.lock", new string[]{nextLevel.unlock});
			} else {
				buyButton.transform.localPosition = tmpPos;
			}
		}
		
		// set icon
		if(iconObj == null) {
			GameObject go = Resources.Load("UI/Icons/Weapons/" + equipment.icon) as GameObject;
			if(go != null) {
				iconObj = Instantiate<GameObject>(go);
				iconObj.transform.parent = transform;
				iconObj.transform.localPosition = iconPoint.localPosition;
			} else {
				Debug.LogError("UI/Icons/Weapons/" + equipment.icon + " not found!");
			}
		}
		
		bgButton.scriptWithMethodToInvoke = this;
		bgButton.methodToInvoke = "preview";
		
		// Only the first nonzero cost is shown, checked as diamond, third-, second- and first-tier
		// stone, then gold. SetState selects the matching badge state, so a tier costing both gold
		// and diamond shows only diamond.
		if(nextLevel != null) {
			if(nextLevel.e_diamond > 0) {
				priceButton.SetState(1);
				LanguagePackageComponent.getLanguageComponent().setText(priceText, nextLevel.diamond);
			} else if(nextLevel.e_stone3 > 0) {
				priceButton.SetState(4);
				LanguagePackageComponent.getLanguageComponent().setText(priceText, nextLevel.stone3);
			} else if(nextLevel.e_stone2 > 0) {
				priceButton.SetState(3);
				LanguagePackageComponent.getLanguageComponent().setText(priceText, nextLevel.stone2);
			} else if(nextLevel.e_stone1 > 0) {
				priceButton.SetState(2);
				LanguagePackageComponent.getLanguageComponent().setText(priceText, nextLevel.stone1);
			} else if(nextLevel.e_gold > 0) {
				priceButton.SetState(0);
				LanguagePackageComponent.getLanguageComponent().setText(priceText, nextLevel.gold);
			} else {
				// A tier with no cost pushes the badge back.
				priceButton.transform.localPosition = new Vector3(pricePos.x, pricePos.y, 1.0f);
			}
			LanguagePackageComponent.getLanguageComponent().setText(lvText, "LV:" + level);
			LanguagePackageComponent.getLanguageComponent().setTextWithKey(nameText, "weapon.name." + equipment.id);
		} else {
			priceButton.transform.localPosition = new Vector3(pricePos.x, pricePos.y, 1.0f);
			LanguagePackageComponent.getLanguageComponent().setText(lvText, "LV:Max");
			LanguagePackageComponent.getLanguageComponent().setTextWithKey(nameText, "weapon.name." + equipment.id);
		}
		
		updateNewMark();
	}
	
	public void reload() {
		init(equipment.id);
	}
	
	private void unlockButtonOnClick() {
		Debug.LogError("unlockButtonOnClick");
	}
	
	/// <summary>
	/// Diamond and gold are checked against equipment, and stones against nextLevel. For an unowned
	/// weapon both are tier 0, so the checks refer to the same costs.
	/// </summary>
	private void buyButtonOnClick() {
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		
		if(equipment.e_diamond > Constrant.currentInfo.diamond) {
			MenuManager.getMenuManager().showConfirmMenu(null, null, "shop.no.diamond");
			return;
		}
		if(equipment.e_gold > Constrant.currentInfo.gold) {
			MenuManager.getMenuManager().showConfirmMenu(null, null, "shop.no.gold");
			return;
		}
		
		if(nextLevel.e_stone1 > Constrant.currentInfo.stone1) {
			MenuManager.getMenuManager().showConfirmMenu(null, null, "shop.no.stone1");
			return;
		}
		if(nextLevel.e_stone2 > Constrant.currentInfo.stone2) {
			MenuManager.getMenuManager().showConfirmMenu(null, null, "shop.no.stone2");
			return;
		}
		if(nextLevel.e_stone3 > Constrant.currentInfo.stone3) {
			MenuManager.getMenuManager().showConfirmMenu(null, null, "shop.no.stone3");
			return;
		}
		
		HomeViewComponent home = FindObjectOfType(typeof(HomeViewComponent)) as HomeViewComponent;
		home.cancelPreview();
		
		StartCoroutine(buyWeapon());
	}
	
	private IEnumerator buyWeapon() {
		MenuManager.getMenuManager().showWaitingView();
		// Waits one frame after showing the waiting view before starting the request.
		yield return 1;
		
		GameAPIComponent apiComponent = new GameAPIComponent();
		yield return StartCoroutine(apiComponent.buyWeapon(equipment.id));
				
		MenuManager.getMenuManager().hideWaitingView();
		
		if(apiComponent.isSuccess) {			
			// Costs are deducted locally only after the server reports success. Dictionary.Add
			// then records level 1, and init has shown buy only for weapons missing from that
			// dictionary.
			Constrant.currentInfo.gold -= nextLevel.e_gold;
			Constrant.currentInfo.diamond -= nextLevel.e_diamond;
			Constrant.currentInfo.stone1 -= nextLevel.e_stone1;
			Constrant.currentInfo.stone2 -= nextLevel.e_stone2;
			Constrant.currentInfo.stone3 -= nextLevel.e_stone3;
                
			Constrant.currentInfo.hero.weaponsLevel.Add(equipment.id, 1);
			
			Utility.sendMessageToObject(typeof(HomeViewComponent), "updateHeroInfo");
			Constrant.localData.addNewLock(equipment.id);
			Utility.sendMessageToObject(typeof(HeroViewComponent), "updateHeroCount");
			
			updateNewMark();
			
			// Re-running init moves the row from the buy state to the use state.
			init(equipment.id);
			AudioManager.getAudioManager().playSoundEffect(AudioManager.UIBuyAudio);
		} else {
			MenuManager.getMenuManager().showConfirmMenu(this, null, "weapon.buy.faild");
		}
	}
	
	private void useButtonOnClick() {
		HomeViewComponent home = FindObjectOfType(typeof(HomeViewComponent)) as HomeViewComponent;
		home.cancelPreview();
		
		StartCoroutine(useWeapon());
	}
	
	private IEnumerator useWeapon() {
		MenuManager.getMenuManager().showWaitingView();
		yield return 1;
		
		GameAPIComponent apiComponent = new GameAPIComponent();
		yield return StartCoroutine(apiComponent.useWeapon(equipment.id));
				
		MenuManager.getMenuManager().hideWaitingView();
		
		if(apiComponent.isSuccess) {
			Constrant.currentInfo.hero.weapon_key = equipment.id;
			HeroViewComponent heroView = FindObjectOfType(typeof(HeroViewComponent)) as HeroViewComponent;
			heroView.changeWeapon(equipment);
			
			// Every row is reloaded so the previously equipped weapon loses its highlight and
			// upgrade button.
			WeaponItemListener[] listeners = FindObjectsOfType(typeof(WeaponItemListener)) as WeaponItemListener[];
			foreach(WeaponItemListener listener in listeners) {
				listener.reload();
			}
			
			init(equipment.id);
			
			Utility.sendMessageToObject(typeof(HomeViewComponent), "updateHeroInfo");
			
			AudioManager.getAudioManager().playSoundEffect(AudioManager.UIUse);
		} else {
			MenuManager.getMenuManager().showConfirmMenu(this, null, "weapon.use.faild");
		}
	}
	
	private void upgradeButtonOnClick() {
		// A maxed weapon has no next tier to check or pay for.
		if(nextLevel == null) {
			return;
		}
		
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		
		if(nextLevel.e_diamond > Constrant.currentInfo.diamond) {
			MenuManager.getMenuManager().showConfirmMenu(null, null, "shop.no.diamond");
			return;
		}
		if(nextLevel.e_gold > Constrant.currentInfo.gold) {
			MenuManager.getMenuManager().showConfirmMenu(null, null, "shop.no.gold");
			return;
		}
		
		if(nextLevel.e_stone1 > Constrant.currentInfo.stone1) {
			MenuManager.getMenuManager().showConfirmMenu(null, null, "shop.no.stone1");
			return;
		}
		if(nextLevel.e_stone2 > Constrant.currentInfo.stone2) {
			MenuManager.getMenuManager().showConfirmMenu(null, null, "shop.no.stone2");
			return;
		}
		if(nextLevel.e_stone3 > Constrant.currentInfo.stone3) {
			MenuManager.getMenuManager().showConfirmMenu(null, null, "shop.no.stone3");
			return;
		}
		
		HomeViewComponent home = FindObjectOfType(typeof(HomeViewComponent)) as HomeViewComponent;
		home.cancelPreview();
		
		// The tier is passed in so the coroutine deducts the costs shown at click time, because
		// init replaces the field before the deduction runs.
		StartCoroutine(upgradeWeapon(nextLevel));
	}
	
	private IEnumerator upgradeWeapon(Equipment nextLevel) {
		MenuManager.getMenuManager().showWaitingView();
		yield return 1;
		
		GameAPIComponent apiComponent = new GameAPIComponent();
		yield return StartCoroutine(apiComponent.upgradeWeapon(equipment.id));
				
		MenuManager.getMenuManager().hideWaitingView();
		
		if(apiComponent.isSuccess) {			
			Constrant.currentInfo.gold -= nextLevel.e_gold;
			Constrant.currentInfo.diamond -= nextLevel.e_diamond;
			Constrant.currentInfo.stone1 -= nextLevel.e_stone1;
			Constrant.currentInfo.stone2 -= nextLevel.e_stone2;
			Constrant.currentInfo.stone3 -= nextLevel.e_stone3;
			
			// The level is raised in place, and init then advances nextLevel by one tier; for
			// example, level 2 becomes 3 and prices move to tier [3].
			Constrant.currentInfo.hero.weaponsLevel[equipment.id] += 1;
			
			init(equipment.id);
			
			Utility.sendMessageToObject(typeof(HomeViewComponent), "updateHeroInfo");
			
			MenuManager.getMenuManager().showSkillUpgradeEffect(iconPoint, Vector3.zero);
		} else {
			MenuManager.getMenuManager().showConfirmMenu(this, null, "weapon.upgrade.faild");
		}
	}
	
	/// <summary>
	/// Handles the background toggle: it forces the state back to match equipped status, asks the
	/// home view to preview this weapon with the current tier's e_level, calls addNewLock, and
	/// reloads all rows so their preview buttons follow.
	/// </summary>
	private void preview() {
		if(Constrant.currentInfo.hero.weapon_key.Equals(key)) {
			bgButton.SetState(1);	
		} else {
			bgButton.SetState(0);
		}
            
		HomeViewComponent home = FindObjectOfType(typeof(HomeViewComponent)) as HomeViewComponent;
        	home.previewWeapon(equipment.id, equipment.e_level);
        
		Constrant.localData.addNewLock(equipment.id);
		Utility.sendMessageToObject(typeof(HomeViewComponent), "updateHeroInfo");
		Utility.sendMessageToObject(typeof(HeroViewComponent), "updateHeroCount");
		
		WeaponItemListener[] listeners = FindObjectsOfType(typeof(WeaponItemListener)) as WeaponItemListener[];
		foreach(WeaponItemListener listener in listeners) {
			listener.reload();
		}
	}
	
	/// <summary>
	/// The mark shows only when the hero meets tier 0's unlock level and the weapon is not owned
	/// yet, so buying the weapon hides it.
	/// </summary>
	private void updateNewMark() {
		int heroLevel = Constrant.currentInfo.hero.level;
		
		if(Constrant.baseInfo.weapons[key][0].e_unlock <= heroLevel
			&& !Constrant.currentInfo.hero.weaponsLevel.ContainsKey(equipment.id)) {
			newMarkObj.transform.localScale = Vector3.one;
		} else {
			newMarkObj.transform.localScale = Vector3.zero;
		}
	}
}
