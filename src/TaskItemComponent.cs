/*
 * Draws one task row in the rewards window and claims its reward. init fills the texts, creates
 * the price badge once, picks which reward to show and sets one of three states. The icon comes
 * from the RewardsViewComponent texture pool. A claim calls getTaskRewards, adds every reward
 * amount to Constrant.currentInfo, refreshes the home view, marks the task received and runs init
 * again to redraw the row.
 */
using UnityEngine;
using System.Collections;

public class TaskItemComponent :MonoBehaviour
{

	public UIStateToggleBtn bgButton;
	
	public SimpleSprite taskIcon;
	
	public TitleTextComponent titleText;
	
	public TitleTextComponent contentText;
	
	public Transform rewardIcon;
	
	/// <summary>
	/// Created on the first init and reused when init runs again after a claim.
	/// </summary>
	private GameObject priceObj;
	
	private PriceComponent priceComponent;
	
	public UIButton getButton;
	
	public TitleTextComponent getText;
	
	public TitleTextComponent gotText;
	
	private UserTaskData data=null;
	
	void Start(){
		
	}
	
	void Update(){
		
	}
	
	public void init(UserTaskData tmp){
		data=tmp;
		getButton.scriptWithMethodToInvoke=this;
		getButton.methodToInvoke="getButtonOnClick";
		LanguagePackageComponent.getLanguageComponent().setTextWithKey(getText,"task.text.get");
		LanguagePackageComponent.getLanguageComponent().setTextWithKey(titleText,data.name_key);
		// The required count is passed as a format argument only when it is positive.
		if(data.need>0){
			LanguagePackageComponent.getLanguageComponent().setTextWithKey(contentText,data.desc_key,new string[]{data.need.ToString()});
		}else{
			LanguagePackageComponent.getLanguageComponent().setTextWithKey(contentText,data.desc_key);
		}
		
		if(priceObj==null){
			priceObj=Instantiate(Resources.Load("UI/Common/PriceIcon")) as GameObject;
			priceComponent=priceObj.GetComponent<PriceComponent>();
			// The badge takes rewardIcon's parent and local position, so it sits where rewardIcon
			// sits.
			priceObj.transform.parent=rewardIcon.transform.parent;
			priceObj.transform.localPosition=rewardIcon.transform.localPosition;
			priceObj.transform.localScale=Vector3.one;
		}
		// Only the first positive amount is shown, in the order gold, diamond, stone1, stone2,
		// stone3. For example, gold 0 and diamond 5 shows "+5" diamonds, though a claim adds every
		// amount.
		if(data.gold>0){
			priceComponent.updateValue(PriceComponent.TYPE.Gold,"+"+data.gold);
		}else if(data.diamond>0){
			priceComponent.updateValue(PriceComponent.TYPE.Diamond,"+"+data.diamond);
		}else if(data.stone1>0){
			priceComponent.updateValue(PriceComponent.TYPE.Stone1,"+"+data.stone1);
		}else if(data.stone2>0){
			priceComponent.updateValue(PriceComponent.TYPE.Stone2,"+"+data.stone2);
		}else if(data.stone3>0){
			priceComponent.updateValue(PriceComponent.TYPE.Stone3,"+"+data.stone3);
		}else{
			priceComponent.updateValue(PriceComponent.TYPE.None,string.Empty);
		}
		// State 0 means not finished, state 1 means finished and claimable with the get button,
		// and state 2 means already claimed.
		if(!data.finished){
			bgButton.SetState(0);
			getButton.gameObject.SetActive(false);
			gotText.gameObject.SetActive(true);
			LanguagePackageComponent.getLanguageComponent().setTextWithKey(gotText,"task.text.no");
		}else if(!data.alreadyReceiving){
			bgButton.SetState(1);
			getButton.gameObject.SetActive(true);
			gotText.gameObject.SetActive(false);
		}else{
			bgButton.SetState(2);
			getButton.gameObject.SetActive(false);
			gotText.gameObject.SetActive(true);
			LanguagePackageComponent.getLanguageComponent().setTextWithKey(gotText,"task.text.got");
		}
		
		// A RewardsViewComponent must be in the scene. Its pool is filled before this row is
		// built, and a missing texture leaves the icon unchanged.
		RewardsViewComponent viewCompoent=FindObjectOfType(typeof(RewardsViewComponent)) as RewardsViewComponent;
		Texture2D texture=viewCompoent.getTexture(data.icon);
		if(texture!=null){
			// The sprite is sized to the texture's pixel dimensions, with UVs covering the whole
			// texture.
			taskIcon.Setup((float)texture.width,(float)texture.height,new Vector2(0,0),new Vector2(texture.width,texture.height));
			taskIcon.SetTexture(texture);
			taskIcon.SetUVs(new Rect(0,0,1,1));
		}
		
		// The background only shows state; claiming goes through getButton.
		bgButton.controlIsEnabled=false;
	}
	
	private void getButtonOnClick(){
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		StartCoroutine(startGetReward());
	}
	
	private IEnumerator startGetReward(){
		MenuManager.getMenuManager().showWaitingView();
		GameAPIComponent apiComponent=new GameAPIComponent();
		yield return StartCoroutine(apiComponent.getTaskRewards(data.id));
		MenuManager.getMenuManager().hideWaitingView();
		if(apiComponent.isSuccess){
			Constrant.currentInfo.gold+=data.gold;
			Constrant.currentInfo.diamond+=data.diamond;
			Constrant.currentInfo.stone1+=data.stone1;
			Constrant.currentInfo.stone2+=data.stone2;
			Constrant.currentInfo.stone3+=data.stone3;
			
			Utility.sendMessageToObject(typeof(HomeViewComponent),"updateHeroInfo");
			
			AudioManager.getAudioManager().playSoundEffect(AudioManager.UIBuyAudio);
			
			// Marking the task received before init runs again moves the row to state 2 and hides
			// the get button.
			data.alreadyReceiving=true;
			init(data);
			
			MenuManager.getMenuManager().showConfirmMenu(null,string.Empty,"task.text.success");
		}else{
			MenuManager.getMenuManager().showConfirmMenu(null,string.Empty,"task.text.faild");
		}
		
	}
		
}
