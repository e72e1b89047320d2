/*
 * Runs the hero equipment screen. Four radio tabs refill a single scroll list with weapon, armor,
 * decoration or stone-shop rows, and each row prefab is set up through its listener's init.
 * currentPanel records the tab on screen, which makes a repeated click on the same tab do nothing.
 * Icons of the equipped weapon, armor and decoration sit at three anchor points and are rebuilt
 * when item rows call the change methods. Tab badges count items that are unlocked by hero level,
 * not owned and reported by Constrant.localData.isNewLock; item rows trigger a recount with the
 * updateHeroCount message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeroViewComponent : MonoBehaviour
{
	public	UIScrollList		itemList;	
	
	public 	Transform			weaponPoint;
	public 	Transform			armorPoint;
	public 	Transform			decorationPoint;
	
	public	UIRadioBtn			weaponBtn;
	public	GameObject			weaponMarkObj;
	public	TitleTextComponent	weaponMarkText;
	
	public	UIRadioBtn			armorBtn;	
	public	GameObject			armorMarkObj;
	public	TitleTextComponent	armorMarkText;
	
	public	UIRadioBtn			decorationBtn;
	public	GameObject			decorationMarkObj;
	public	TitleTextComponent	decorationMarkText;
	
	public	UIRadioBtn			otherBtn;
	
	/// <summary>
	/// Holds Weapons, Armors, Decorations or Others after a panel load, and is empty before the
	/// first load.
	/// </summary>
	private string currentPanel = string.Empty;
	
	private GameObject heroObj;
	private GameObject CurrentPanel;
	private GameObject armorIconObj;
	private GameObject weaponIconObj;
	private GameObject decorationIconObj;
	
	void Start ()
	{
		
	}

	void Update ()
	{
	}
	
	/// <summary>
	/// This is an iterator, so none of its body runs until a caller enumerates it, for example
	/// through StartCoroutine. It wires the tabs by method name, builds the three equipped icons,
	/// opens the weapon panel as the default and sets the badges, then yields once.
	/// </summary>
	public IEnumerator init(){
		//init the button controller
		weaponBtn.scriptWithMethodToInvoke = this;
		weaponBtn.methodToInvoke = "weaponBtnOnClick";
		
		armorBtn.scriptWithMethodToInvoke = this;
		armorBtn.methodToInvoke = "armorBtnOnClick";
		
		decorationBtn.scriptWithMethodToInvoke = this;
		decorationBtn.methodToInvoke = "decorationBtnOnClick";
		
		otherBtn.scriptWithMethodToInvoke = this;
		otherBtn.methodToInvoke = "otherBtnOnClick";
		
		loadCurrentArmorIcon();
		loadWeapons();
		loadCurrentWeaponIcon();
		loadCurrentDecorationIcon();
		updateHeroCount();
		yield return 1;
	}
	
	private void loadDecorations(){
		//play the button sound effect
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		
		// Returning early keeps the list and its rows intact when the open tab is clicked again.
		if("Decorations".Equals(currentPanel)){
			return;
		}
		
		itemList.ClearList(true);
		UnityEngine.Object itemObj = Resources.Load("UI/Hero/DecorationItem");
		if(itemObj != null){
			// Exchange sort of keys, ascending by the index of each item's first entry. s and t
			// always hold the key now at position i, so after a swap the following comparisons use
			// the new smaller one. Example: indices 3,1,2 become 1,3,2 at i = 0, then 1,2,3 at i =
			// 1.
			List<String> sortList = new List<String>(Constrant.baseInfo.decorations.Keys);
			for(int i = 0; i < sortList.Count; i++){
				string s = sortList[i];
				string t = sortList[i];
				for(int j = i + 1; j < sortList.Count; j++){
					string tmp = sortList[j];
					if(Constrant.baseInfo.decorations[s][0].index.CompareTo(Constrant.baseInfo.decorations[tmp][0].index) > 0){
						sortList[i] = tmp;
						sortList[j] = t;
						t = tmp;
						s = tmp;
					}
				}
			}
			
			foreach(string key in sortList){
				GameObject item = Instantiate(itemObj) as GameObject;
				DecorationItemListener listener = item.GetComponent<DecorationItemListener>();
				listener.init(key);
				itemList.AddItem(item);
			}
			
			// Dropping the prefab reference lets Resources.UnloadUnusedAssets release it once the
			// rows are instantiated.
			itemObj = null;
			Resources.UnloadUnusedAssets();
		}
		
		// The panel name is recorded even when the prefab failed to load, so the same tab does
		// nothing again until another tab has been opened.
		currentPanel = "Decorations";
	}
	
	private void loadArmors(){
		if("Armors".Equals(currentPanel)){
			return;
		}
		
		itemList.ClearList(true);
		GameObject itemObj = Resources.Load("UI/Hero/ArmorItem") as GameObject;
		if(itemObj != null){
			List<String> sortList = new List<String>(Constrant.baseInfo.armors.Keys);
			for(int i = 0; i < sortList.Count; i++){
				string s = sortList[i];
				string t = sortList[i];
				for(int j = i + 1; j < sortList.Count; j++){
					string tmp = sortList[j];
					if(Constrant.baseInfo.armors[s][0].index.CompareTo(Constrant.baseInfo.armors[tmp][0].index) > 0){
						sortList[i] = tmp;
						sortList[j] = t;
						t = tmp;
						s = tmp;
					}
				}
			}
			
			foreach(string key in sortList){
				// The armor with key a100 is never listed.
				if(key.Equals("a100")){
					continue;
				}
				GameObject item = Instantiate(itemObj) as GameObject;
				ArmorItemListener listener = item.GetComponent<ArmorItemListener>();
				listener.init(key);
				itemList.AddItem(item);
			}
			
			itemObj = null;
			Resources.UnloadUnusedAssets();
		}
		
		currentPanel = "Armors";
	}
	
	/// <summary>
	/// Every tab click reloads the hero model and cancels any preview before switching the panel.
	/// </summary>
	private void weaponBtnOnClick(){
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		HomeViewComponent viewComponent = (HomeViewComponent)FindObjectOfType(typeof(HomeViewComponent));
		viewComponent.loadHero();
		viewComponent.cancelPreview();
		loadWeapons();
	}
	
	private void armorBtnOnClick(){
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		HomeViewComponent viewComponent = (HomeViewComponent)FindObjectOfType(typeof(HomeViewComponent));
		viewComponent.loadHero();
		viewComponent.cancelPreview();
		loadArmors();
	}
	
	private void decorationBtnOnClick(){
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		HomeViewComponent viewComponent = (HomeViewComponent)FindObjectOfType(typeof(HomeViewComponent));
		viewComponent.loadHero();
		viewComponent.cancelPreview();
		loadDecorations();
	}
	
	private void otherBtnOnClick(){
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		HomeViewComponent viewComponent = (HomeViewComponent)FindObjectOfType(typeof(HomeViewComponent));
		viewComponent.loadHero();
		viewComponent.cancelPreview();
		loadOthers();
	}
	
	private void loadWeapons(){
		if("Weapons".Equals(currentPanel)){
			return;
		}
		
		itemList.ClearList(true);
		GameObject itemObj = Resources.Load("UI/Hero/WeaponItem") as GameObject;
		if(itemObj != null){
			List<String> sortList = new List<String>(Constrant.baseInfo.weapons.Keys);
			for(int i = 0; i < sortList.Count; i++){
				string s = sortList[i];
				string t = sortList[i];
				for(int j = i + 1; j < sortList.Count; j++){
					string tmp = sortList[j];
					if(Constrant.baseInfo.weapons[s][0].index.CompareTo(Constrant.baseInfo.weapons[tmp][0].index) > 0){
						sortList[i] = tmp;
						sortList[j] = t;
						t = tmp;
						s = tmp;
					}
				}
			}
			
			foreach(string key in sortList){
				GameObject item = Instantiate(itemObj) as GameObject;
				WeaponItemListener listener = item.GetComponent<WeaponItemListener>();
				listener.init(key);
				// Weapon rows are named after their key; the other row types keep the instantiated
				// name.
				item.name = key;
				itemList.AddItem(item);
			}
			
			itemObj = null;
			Resources.UnloadUnusedAssets();
		}
		
		currentPanel = "Weapons";
	}
	
	private void loadOthers(){
		if("Others".Equals(currentPanel)){
			return;
		}
		
		itemList.ClearList(true);
		// Only the three stone entries of the shop list become rows. With no shop data the list
		// stays empty, but the panel is still marked Others.
		if(Constrant.baseInfo.shops != null){
			GameObject itemObj = Resources.Load("UI/Hero/StoneItem") as GameObject;
			foreach(ShopItemData data in Constrant.baseInfo.shops){
				if(data.id.Equals(Constrant.Shop_Stone1)
						|| data.id.Equals(Constrant.Shop_Stone2)
						|| data.id.Equals(Constrant.Shop_Stone3)){
					GameObject item = Instantiate(itemObj) as GameObject;
					StoneItemListener listener = item.GetComponent<StoneItemListener>();
					listener.init(data);
					itemList.AddItem(item);
				}
			}
			
			itemObj = null;
			Resources.UnloadUnusedAssets();
		}
		
		currentPanel = "Others";
	}
	
	
	/// <summary>
	/// Replaces the armor icon. The old instance is destroyed, the entry at level-1 of the equipped
	/// armor is looked up (level 1 maps to index 0), and its prefab is placed at armorPoint at 0.6
	/// scale.
	/// </summary>
	private void loadCurrentArmorIcon(){
		if(armorIconObj != null){
			Destroy(armorIconObj);
		}
		
		string armor_key = Constrant.currentInfo.hero.armor_key;
		int armor_level = Constrant.currentInfo.hero.getCurrentArmorLevel();
		
		Equipment armor = Constrant.baseInfo.armors[armor_key][armor_level - 1];
		UnityEngine.Object obj = Resources.Load("UI/Icons/Armors/" + armor.icon);
		if(obj != null){
			armorIconObj = Instantiate(obj) as GameObject;
			armorIconObj.transform.parent = armorPoint;
			armorIconObj.transform.localPosition = Vector3.zero;
			armorIconObj.transform.localScale = Vector3.one * 0.6f;
			obj = null;
		}else{
			Debug.LogError("UI/Icons/Armors/" + armor.icon + " not found!");
		}
	}
	
	private void loadCurrentWeaponIcon(){
		if(weaponIconObj != null){
			Destroy(weaponIconObj);
		}
		
		string weapon_key = Constrant.currentInfo.hero.weapon_key;
		// The level is read straight from weaponsLevel, so the equipped weapon key must be present
		// in that dictionary.
		int weapon_level = Constrant.currentInfo.hero.weaponsLevel[weapon_key];
		
		Equipment weapon = Constrant.baseInfo.weapons[weapon_key][weapon_level - 1];
		UnityEngine.Object obj = Resources.Load("UI/Icons/Weapons/" + weapon.icon);
		if(obj != null){
			weaponIconObj = Instantiate(obj) as GameObject;
			weaponIconObj.transform.parent = weaponPoint;
			weaponIconObj.transform.localPosition = Vector3.zero;
			weaponIconObj.transform.localScale = Vector3.one * 0.6f;
			obj = null;
		}else{
			Debug.LogError("UI/Icons/Weapons/" + weapon.icon + " not found!");
		}
	}
	
	private void loadCurrentDecorationIcon(){
		if(decorationIconObj != null){
			Destroy(decorationIconObj);
		}
		
		string decoration_key = Constrant.currentInfo.hero.decoration_key;
		int decoration_level = Constrant.currentInfo.hero.getCurrentDecorationLevel();
		
		Equipment decoration = Constrant.baseInfo.decorations[decoration_key][decoration_level - 1];
		UnityEngine.Object obj = Resources.Load("UI/Icons/Decorations/" + decoration.icon);
		if(obj != null){
			decorationIconObj = Instantiate(obj) as GameObject;
			decorationIconObj.transform.parent = decorationPoint;
			decorationIconObj.transform.localPosition = Vector3.zero;
			decorationIconObj.transform.localScale = Vector3.one * 0.6f;
			obj = null;
		}else{
			Debug.LogError("UI/Icons/Decorations/" + decoration.icon + " not found!");
		}
	}
	
	/// <summary>
	/// Called with the chosen armor entry: stores its key, reloads the hero model and rebuilds the
	/// armor icon.
	/// </summary>
	public void changeArmro(Equipment armor){
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		
		Constrant.currentInfo.hero.armor_key = armor.id;
		HomeViewComponent viewComponent = (HomeViewComponent)FindObjectOfType(typeof(HomeViewComponent));
		viewComponent.loadHero();
		
		loadCurrentArmorIcon();
	}
	
	public void changeWeapon(Equipment weapon){
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		
		Constrant.currentInfo.hero.weapon_key = weapon.id;
		HomeViewComponent viewComponent = (HomeViewComponent)FindObjectOfType(typeof(HomeViewComponent));
		viewComponent.loadHero();
		loadCurrentWeaponIcon();
	}
	
	/// <summary>
	/// Only the key and icon change here; the hero model is not reloaded, unlike the armor and
	/// weapon changes.
	/// </summary>
	public void changeDecoration(Equipment decoration){
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		Constrant.currentInfo.hero.decoration_key = decoration.id;
		loadCurrentDecorationIcon();
	}
	
	/// <summary>
	/// Recomputes the three tab badges. Each badge's collider is switched off so it takes no
	/// clicks, and each badge is shown with its number only when its count is positive.
	/// </summary>
	public void updateHeroCount(){
		int weaponCount = getNewWeaponCount();
		Collider weaponCollider = weaponMarkObj.GetComponent<Collider>();
		if(weaponCollider != null){
			weaponCollider.enabled = false;
		}
		if(weaponCount > 0){
			weaponMarkObj.SetActive(true);
			LanguagePackageComponent.getLanguageComponent().setText(weaponMarkText, weaponCount.ToString());
		}else{
			weaponMarkObj.SetActive(false);
		}
		
		Collider armorCollider = armorMarkObj.GetComponent<Collider>();
		if(armorCollider != null){
			armorCollider.enabled = false;
		}
		int armorCount = getNewArmorCount();
		if(armorCount > 0){
			armorMarkObj.SetActive(true);
			LanguagePackageComponent.getLanguageComponent().setText(armorMarkText, armorCount.ToString());
		}else{
			armorMarkObj.SetActive(false);
		}
		
		Collider decorationCollider = decorationMarkObj.GetComponent<Collider>();
		if(decorationCollider != null){
			decorationCollider.enabled = false;
		}
		int decorationCount = getNewDecorationCount();
		if(decorationCount > 0){
			decorationMarkObj.SetActive(true);
			LanguagePackageComponent.getLanguageComponent().setText(decorationMarkText, decorationCount.ToString());
		}else{
			decorationMarkObj.SetActive(false);
		}
	}
	
	/// <summary>
	/// Counts weapons whose first entry's e_unlock is at most the hero's level, that the hero does
	/// not own, and for which isNewLock returns true. Example: at hero level 5, one unowned weapon
	/// unlocking at 3 and reported new gives 1.
	/// </summary>
	private int getNewWeaponCount(){
		int count = 0;
		int heroLevel = Constrant.currentInfo.hero.level;
		foreach(string key in Constrant.baseInfo.weapons.Keys){
			if(Constrant.baseInfo.weapons[key][0].e_unlock <= heroLevel 
				&& !Constrant.currentInfo.hero.weaponsLevel.ContainsKey(key)
				&& Constrant.localData.isNewLock(key)){
				count++;
			}
		}
		return count;
	}
	
	/// <summary>
	/// Same rule as the weapon count, applied to armorsLevel and the armor table.
	/// </summary>
	private int getNewArmorCount(){
		int count = 0;
		int heroLevel = Constrant.currentInfo.hero.level;
		foreach(string key in Constrant.baseInfo.armors.Keys){
			if(Constrant.baseInfo.armors[key][0].e_unlock <= heroLevel 
				&& !Constrant.currentInfo.hero.armorsLevel.ContainsKey(key)
				&& Constrant.localData.isNewLock(key)
				){
				count++;
			}
		}
		return count;
	}
	
	/// <summary>
	/// Same rule for decorations. DecorationItemListener passes a key to addNewLock when it is
	/// previewed or bought, then asks for this recount.
	/// </summary>
	private int getNewDecorationCount(){
		int count = 0;
		int heroLevel = Constrant.currentInfo.hero.level;
		foreach(string key in Constrant.baseInfo.decorations.Keys){
			if(Constrant.baseInfo.decorations[key][0].e_unlock <= heroLevel
				&& !Constrant.currentInfo.hero.decorationsLevel.ContainsKey(key)
				&& Constrant.localData.isNewLock(key)){
				count++;
			}
		}
		return count;
		
	}
}
