/*
 * One row of the shop list. init stores the item, fills its labels and shows exactly one price
 * style, chosen by the first positive cost in the order money, diamond, gold. It also rebuilds the
 * item's icon under iconPoint and wires the buy button. A click checks the diamond balance, then
 * forwards the item to the scene's ShopViewComponent.buyShop.
 */
using UnityEngine;

public class ShopItemComponent : MonoBehaviour {

	public GameObject goldIconObj;
	public TitleTextComponent goldPriceText;
	public GameObject diamondIconObj;
	public TitleTextComponent diamondPriceText;
	
	public TitleTextComponent moneyPriceText;
	
	public TitleTextComponent nameText;
	public TitleTextComponent numText;

	public TitleTextComponent buyText;
	
	public UIButton buyButton;
	public Transform iconPoint;
	private GameObject iconObj;
	
	private ShopItemData itemData;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void init(ShopItemData tmpData){
		itemData = tmpData;
		LanguagePackageComponent.getLanguageComponent().setTextWithKey(nameText,itemData.name);
		// For example, s_money 0 and s_diamond 50 hides the money text and the gold icon and shows
		// the diamond price. If no cost is positive, every price element keeps its scale.
		if(itemData.s_money > 0){
			goldIconObj.transform.localScale = Vector3.zero;
			diamondIconObj.transform.localScale = Vector3.zero;
			LanguagePackageComponent.getLanguageComponent().setText(moneyPriceText,EternalPlugin.Money + itemData.s_money);
		}else if(itemData.s_diamond > 0){
			moneyPriceText.transform.localScale = Vector3.zero;
			goldIconObj.transform.localScale = Vector3.zero;
			// The display uses the diamond text field, while the branch test uses the numeric
			// s_diamond. The gold branch works the same way.
			LanguagePackageComponent.getLanguageComponent().setText(diamondPriceText,itemData.diamond);
		}else if(itemData.s_gold > 0){
			moneyPriceText.transform.localScale = Vector3.zero;
			diamondIconObj.transform.localScale = Vector3.zero;
			LanguagePackageComponent.getLanguageComponent().setText(goldPriceText,itemData.gold);
		}
		
		
		LanguagePackageComponent.getLanguageComponent().setText(numText,"X" + itemData.num);
		
		LanguagePackageComponent.getLanguageComponent().setTextWithKey(buyText,"shop.text.buy");
		
		// Removes any icon from an earlier init so that a reused row does not stack icons.
		if(iconObj != null){
			Destroy(iconObj);
		}
		// When the prefab is missing, an error is logged and iconObj stays unset.
		Object obj = Resources.Load("UI/Icons/Shops/" + itemData.icon);
		if(obj != null){
			iconObj = Instantiate(obj) as GameObject;
			iconObj.transform.parent = iconPoint;
			iconObj.transform.localPosition = Vector3.zero;
			iconObj.transform.localRotation = Quaternion.identity;
		}else{
			Debug.LogError("The Icon :UI/Icons/Shops/" + itemData.icon + " not found!");
		}
		
		buyButton.scriptWithMethodToInvoke = this;
		buyButton.methodToInvoke = "buyButtonOnClick";
	}
	
	private void buyButtonOnClick(){
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		// Only the diamond balance is checked here. Gold and real-money items go straight to
		// buyShop, which makes its own checks.
		if(itemData.s_diamond > 0 && Constrant.currentInfo.diamond < itemData.s_diamond){ 
			MenuManager.getMenuManager().showConfirmMenu(null,string.Empty,"shop.no.diamond");
			return;
		}
		// Uses the first ShopViewComponent found in the scene to run the purchase.
		ShopViewComponent shopComponent = FindObjectOfType(typeof(ShopViewComponent)) as ShopViewComponent;
		shopComponent.buyShop(itemData);
	}

}
