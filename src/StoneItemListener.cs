/*
 * Drives one stone row in the shop: it shows how many of that stone the player holds, loads its
 * icon, and for the lower two tiers offers a combine button. A click checks the count and asks for
 * confirmation, and the confirmed callback runs a server request. On success the local counts
 * shift three-for-one into the next tier, and every stone row on screen re-reads them.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using JsonFx.Json;

public class StoneItemListener : MonoBehaviour {
	
	public TitleTextComponent nameText;
	
	public TitleTextComponent numText;
	
	public TitleTextComponent buyText;
	
	public UIButton buyButton;
	
	public Transform iconPoint;
	
	private GameObject iconObj;
	
	private ShopItemData shopData;
	
	private int stonenum;
	
	private string key;
	
	private int level;
	      
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Refreshes the shown count whenever the row is re-enabled, but only once init has supplied
	/// item data.
	/// </summary>
	void OnEnable() {
		if(shopData != null) {
			init(shopData);
		}
	}
	
	public void reInit() {
		init(shopData);
	}
	
	public void init(ShopItemData itemData) {
		shopData = itemData;
		
		// An id that matches none of the three stones leaves stonenum at its previous value, which
		// is 0 on the first init.
		if(Constrant.Shop_Stone1.Equals(shopData.id)) {
			stonenum = Constrant.currentInfo.stone1;
		} else if(Constrant.Shop_Stone2.Equals(shopData.id)) {
			stonenum = Constrant.currentInfo.stone2;
		} else if(Constrant.Shop_Stone3.Equals(shopData.id)) {
			stonenum = Constrant.currentInfo.stone3;
		}
		
		// The icon is created on the first successful load only; later inits keep it.
		if(iconObj == null) {
			GameObject go = Resources.Load("UI/Icons/Shops/" + shopData.icon) as GameObject;
			if(go != null) {
				iconObj = Instantiate<GameObject>(go);
				iconObj.transform.parent = transform;
				iconObj.transform.localPosition = iconPoint.localPosition;
			} else {
				Debug.LogError("UI/Icons/Shops/" + shopData.icon + " not found!");
			}
		}
		
		LanguagePackageComponent.getLanguageComponent().setText(numText, "x" + stonenum);
		LanguagePackageComponent.getLanguageComponent().setTextWithKey(nameText, itemData.name);
		
		// Third-tier stones get no combine action: the button is unhooked and scaled to zero.
		if(Constrant.Shop_Stone3.Equals(shopData.id)) {
			buyButton.scriptWithMethodToInvoke = null;
			buyButton.transform.localScale = Vector3.zero;
			LanguagePackageComponent.getLanguageComponent().setText(buyText, string.Empty);
		} else {
			buyButton.scriptWithMethodToInvoke = this;
			buyButton.methodToInvoke = "buyButtonOnClick";
			LanguagePackageComponent.getLanguageComponent().setTextWithKey(buyText, "stone.text.synthetic");
		}
	}
	
	private void buyButtonOnClick() {
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		
		// Combining needs three stones; for example, holding 2 shows the not-enough message and
		// sends no request.
		if(stonenum < 3) {
			MenuManager.getMenuManager().showConfirmMenu(null, null, "stone.synthetic.no");
			
		} else if(Constrant.Shop_Stone1.Equals(shopData.id)) {
			// The confirm menu calls startSynthetic by name on this object, so the method name and
			// this string must match.
			MenuManager.getMenuManager().showConfirmMenu(this, "startSynthetic", "stone.synthetic.comfirm1");
		} else {
			MenuManager.getMenuManager().showConfirmMenu(this, "startSynthetic", "stone.synthetic.comfirm2");
		}
	}
	
	private void startSynthetic() {
		StartCoroutine(finishSynthetic());
	}
	
	private IEnumerator finishSynthetic() {
		MenuManager.getMenuManager().showWaitingView();
		
		GameAPIComponent apiComponent = new GameAPIComponent();
		if(Constrant.Shop_Stone1.Equals(shopData.id)) {
			yield return StartCoroutine(apiComponent.syntheticStone2());
		} else if(Constrant.Shop_Stone2.Equals(shopData.id)) {
			yield return StartCoroutine(apiComponent.syntheticStone3());
		}
		
		MenuManager.getMenuManager().hideWaitingView();
		
		if(apiComponent.isSuccess) {
			// Counts are adjusted locally, not re-fetched. For example, 7 first-tier and 1
			// second-tier stones become 4 and 2.
			if(Constrant.Shop_Stone1.Equals(shopData.id)) {
				Constrant.currentInfo.stone1 -= 3;
				Constrant.currentInfo.stone2 += 1;
				
				AudioManager.getAudioManager().playSoundEffect(AudioManager.UIUpgrage);
			} else if(Constrant.Shop_Stone2.Equals(shopData.id)) {
				Constrant.currentInfo.stone2 -= 3;
				Constrant.currentInfo.stone3 += 1;
				
				AudioManager.getAudioManager().playSoundEffect(AudioManager.UIUpgrage);
			}
			
			// Every row is refreshed because a combine changes the counts of two tiers shown on
			// different rows.
			StoneItemListener[] items = FindObjectsOfType(typeof(StoneItemListener)) as StoneItemListener[];
			foreach(StoneItemListener item in items) {
				item.reInit();
			}
		} else {
			MenuManager.getMenuManager().showConfirmMenu(null, string.Empty, "stone.synthetic.faild");
		}
	}
}
