/*
 * Shows one buffer that can be bought, as an entry in a scroll list, and handles buying it. init
 * stores the data, attaches the icon prefab, picks diamond or gold pricing and wires the
 * background button. A click checks the local balances. The buyBuffer coroutine then calls the
 * server and, on success, deducts the cost, records the buffer in Constrant.buffers and locks the
 * entry.
 */
using UnityEngine;
using System.Collections;



[RequireComponent (typeof(UIListItemContainer))]
public class BufferItemComponent : MonoBehaviour {

	public UIStateToggleBtn bgBtn;
	
	public TitleTextComponent descText;
	
	public UIStateToggleBtn priceIcon;
	
	public TitleTextComponent priceText;
	
	public Transform iconPoint;
	
	private BufferItemData itemData;
	
	void Start(){
		
	}
	
	void Update(){
		
	}
	
	public void init(BufferItemData param){
		itemData=param;
		
		Object temp=Resources.Load("UI/Icons/Buffers/"+itemData.icon);
		if(temp!=null){
			GameObject objInstance=Instantiate(temp) as GameObject;
			objInstance.transform.parent=iconPoint.transform;
			objInstance.transform.localPosition=Vector3.zero;
			objInstance.transform.localRotation=Quaternion.identity;
		}
		
		// Diamond pricing wins whenever b_diamond is positive; otherwise the gold price is shown,
		// and the icon state is switched to match.
		if(itemData.b_diamond>0){
			priceIcon.SetState(1);
			LanguagePackageComponent.getLanguageComponent().setText(priceText,itemData.diamond);
		}else{
			priceIcon.SetState(0);
			LanguagePackageComponent.getLanguageComponent().setText(priceText,itemData.gold);
		}
		priceIcon.controlIsEnabled=false;
		
		LanguagePackageComponent.getLanguageComponent().setTextWithKey(descText,itemData.desc,new string[]{itemData.effectvalue});
		
		this.bgBtn.SetState(0);
		this.bgBtn.scriptWithMethodToInvoke=this;
		this.bgBtn.methodToInvoke="bgBtnOnClick";
	}
	
	private void bgBtnOnClick(){
		// Both costs are checked against current balances, so an item with b_diamond 0 and b_gold
		// 0 always goes on to the purchase.
		if(itemData.b_diamond>Constrant.currentInfo.diamond){
			MenuManager.getMenuManager().showConfirmMenu(null,null,"shop.no.diamond");
			return;
		}
		if(itemData.b_gold>Constrant.currentInfo.gold){
			MenuManager.getMenuManager().showConfirmMenu(null,null,"shop.no.gold");
			return;
		}
		StartCoroutine(buyBuffer());
	}
	
	private IEnumerator buyBuffer(){
		MenuManager.getMenuManager().showWaitingView();
		GameAPIComponent apiComponent=new GameAPIComponent();
		yield return StartCoroutine(apiComponent.buyBuffer(itemData.key));
		MenuManager.getMenuManager().hideWaitingView();
		if(apiComponent.isSuccess){
			Constrant.currentInfo.diamond-=itemData.b_diamond;
			Constrant.currentInfo.gold-=itemData.b_gold;
			// Dictionary.Add throws if the key is already there. The button is disabled just
			// below, and BufferViewComponent.init clears this dictionary when it rebuilds the
			// list.
			Constrant.buffers.Add(itemData.key,itemData);
			this.bgBtn.SetState(1);
			this.bgBtn.controlIsEnabled=false;
		}else{
			MenuManager.getMenuManager().showConfirmMenu(null,null,"buffer.buy.faild!");
		}
	}
	
}
