/*
 * Shows one gift pack: its main image, plus either an owned marker or a buy button with its price.
 * initView looks up the pack's shop entry and the player's owned list, switches between those two
 * states, and reads the image from GiftPackComponent's texture pool. A click on the buy button
 * passes the stored pack back to that component's buyGiftPack.
 */
using UnityEngine;
using System;

public class GiftPackDetailComponet : MonoBehaviour {
	
	private GiftPackageData data;
	private ShopItemData shopitem;
	
	public UIButton buyButton;
	public TitleTextComponent ownedText;
	public DynamicImageComponent imageSprite;

	
	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
	
	}
	
	public void clear() {
		imageSprite.gameObject.SetActive(false);
		
		LanguagePackageComponent.getLanguageComponent().setText(ownedText, string.Empty);
	}
	
	public void initView(GiftPackageData packageData) {
		bool owned = false;
		data = packageData;
		
		//check owned
		foreach (ShopItemData item in Constrant.baseInfo.shops) {
			if (data.shopid.Equals(item.id)) {
				shopitem = item;
				break;
			}
		}
		
		// A pack counts as owned when any entry in the player's giftPack list has its id.
		if (Constrant.currentInfo.giftPack != null) {
			foreach (OwnedGiftPackage item in Constrant.currentInfo.giftPack) {
				if (item.id.Equals(data.id)) {
					owned = true;
					buyButton.gameObject.SetActive(false);
				}
			}
		}
		
		if (owned) {
			ownedText.gameObject.SetActive(true);
			buyButton.gameObject.SetActive(false);
			LanguagePackageComponent.getLanguageComponent().setText(ownedText, string.Empty);
		}
		else {
			ownedText.gameObject.SetActive(false);
			buyButton.gameObject.SetActive(true);
			
			buyButton.scriptWithMethodToInvoke = this;
			buyButton.methodToInvoke = "buyButtonOnClick";
			
			PriceComponent priceText = null;
			// The price icon is created once as the button's first child and reused on later
			// calls, so switching tabs does not add more icons.
			if (buyButton.transform.childCount == 0) {
				GameObject priceComponent = Instantiate(Resources.Load("UI/Common/PriceIcon")) as GameObject;
				priceComponent.transform.parent = buyButton.transform;
				priceComponent.transform.localPosition = new Vector3(-10f, 0f, -0.1f);
				priceComponent.transform.localScale = Vector3.one;
				
				priceText = priceComponent.GetComponent<PriceComponent>();
			}
			else {
				priceText = buyButton.transform.GetChild(0).GetComponent<PriceComponent>();
			}
			
	
			
			// Money takes priority over diamonds, and diamonds over gold: s_money 0 with s_diamond
			// 20 shows a diamond price; with all three at zero the previous price stays.
			if (shopitem.s_money > 0) {
				priceText.updateValue(PriceComponent.TYPE.Doller, shopitem.money);
			}
			else if (shopitem.s_diamond > 0) {
				priceText.updateValue(PriceComponent.TYPE.Diamond, shopitem.diamond);
			}
			else if (shopitem.s_gold > 0) {
				priceText.updateValue(PriceComponent.TYPE.Gold, shopitem.gold);
			}
		}
		
		
		GiftPackComponent tmp = FindObjectOfType(typeof(GiftPackComponent)) as GiftPackComponent;
		// Null when the icon name is empty or its image failed to load.
		Texture2D imageTexture = tmp.getTexture(data.icon);
		imageSprite.init(imageTexture);

	}
	
	private void buyButtonOnClick() {
		GiftPackComponent tmp = FindObjectOfType(typeof(GiftPackComponent)) as GiftPackComponent;
		tmp.buyGiftPack(data);
	}
}
