/*
 * Builds the talent panel: init orders the talent definitions by index and places one TalentItem
 * prefab under each slot in talentPoints, and loadSelectedItem fills in the detail texts, icon and
 * study button for the chosen talent. Pressing the button calls studyButtonOnClick by name, which
 * checks diamonds and gold before the studyTalent coroutine sends the request. After a successful
 * request the local gold, diamonds and talent level are updated. Then the home view, this panel
 * and every talent item are refreshed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/*
 * 职业天赋界面
 */
public class TalentViewComponent : MonoBehaviour {
	//天赋位置
	public Transform[] talentPoints; 
	//天赋名称
	public TitleTextComponent talentName;
	//天赋图标
	public Transform talentIconTransform;
	private GameObject talentIcon;
	//天赋等级
	public TitleTextComponent talentLevel;
	//花费价格
	public TitleTextComponent priceText;
	//天赋效果
	public TitleTextComponent effectText;
	//下一级文字
	public TitleTextComponent nextText;
	//下一级描述
	public TitleTextComponent nextEffectText;
	//天赋描叙
	public TitleTextComponent descText;
	//学习按钮
	public UIButton studyButton;

	//当前选中的天赋球状态
	public Talent selectedTalent;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public IEnumerator init (){
		// Keys are exchange-sorted ascending by talent index: each outer pass swaps any smaller
		// entry into position i, so indexes 3,1,2 become 1,3,2 and then 1,2,3.
		List<string> keys = new List<string>(Constrant.baseInfo.talents.Keys);
		for(int i = 0;i < keys.Count;i++){
			string tmpKey = keys[i];
			string key = keys[i];
			for(int j = i + 1;j < keys.Count;j++){
				string tmpKey2 = keys[j];
				if(Constrant.baseInfo.talents[tmpKey].index.CompareTo(Constrant.baseInfo.talents[tmpKey2].index) > 0){
					keys[i] = tmpKey2;
					keys[j] = key;
					key = tmpKey2;
					tmpKey = tmpKey2;
				}
			}
		}
		
		//加载天赋球
		if(talentPoints != null){
			//天赋球资源
			GameObject itemResource = Resources.Load("UI/Talent/TalentItem") as GameObject;
			for(int i = 0;i < talentPoints.Length;i++){
				// Slots beyond the number of talents stay empty, and talents beyond the number of
				// slots get no item.
				if(keys.Count > i){
					//实力化天赋球
					GameObject itemObj = Instantiate(itemResource) as GameObject;
					//天赋球主组建
					TalentItemComponent itemComponent = itemObj.GetComponent<TalentItemComponent>();
					// The second argument is true only for the first item in sorted order.
					itemComponent.init(Constrant.baseInfo.talents[keys[i]],i == 0);
					//设置位置
					itemObj.transform.parent = talentPoints[i];
					itemObj.transform.localPosition = Vector3.zero;
					itemObj.transform.localScale = Vector3.one;
					itemObj.transform.localRotation = Quaternion.identity;
				}
			}
			itemResource = null;
			Resources.UnloadUnusedAssets();
		}
		yield return 1;
	}
	
	//处理天赋球选中的事件
	public void loadSelectedItem(Talent tmptalent){
		selectedTalent = tmptalent;
		// The button looks up its handler by name, so renaming studyButtonOnClick breaks the study
		// action.
		studyButton.scriptWithMethodToInvoke = this;
		studyButton.methodToInvoke = "studyButtonOnClick";
		studyButton.controlIsEnabled = true;
		//判断是否可以学习
		if(Constrant.currentInfo.hero.level < tmptalent.t_unlcok){
			studyButton.SetState((int)AutoStateButton.State.Gray);
			studyButton.controlIsEnabled = false;
		}
		
		//天赋当前等级
		int currentLevel = 0;
		int nextLevel = 1;
		// Without an entry the talent counts as level 0; a stored level n means levels[n - 1] is
		// current and levels[n] is offered next.
		if(Constrant.currentInfo.hero.talentsLevel.ContainsKey(selectedTalent.key)){
			currentLevel = Constrant.currentInfo.hero.talentsLevel[selectedTalent.key];
			nextLevel = Constrant.currentInfo.hero.talentsLevel[selectedTalent.key] + 1;
		}
		
		// Three cases follow: not yet learned, fully learned (for example 3 of 3 levels, giving
		// nextLevel 4), and everything in between.
		if(nextLevel == 1){
			//天赋等级0级
			LanguagePackageComponent.getLanguageComponent().setText(talentLevel,"Lv:0");
			//天赋当前效果
			LanguagePackageComponent.getLanguageComponent().setText(effectText,string.Empty);
			//下一级文字
			LanguagePackageComponent.getLanguageComponent().setTextWithKey(nextText,"talent.text.nextlevel");
			//下一级效果
			LanguagePackageComponent.getLanguageComponent().setTextWithKey(nextEffectText,"talent.effect." + selectedTalent.key,selectedTalent.levels[nextLevel - 1].effectvalue);
			//花费价格
			LanguagePackageComponent.getLanguageComponent().setText(priceText,selectedTalent.levels[nextLevel - 1].t_gold.ToString());

		}else if(nextLevel > selectedTalent.levels.Count){
			studyButton.SetState((int)AutoStateButton.State.Gray);
			studyButton.controlIsEnabled = false;
			//设置满级
			LanguagePackageComponent.getLanguageComponent().setText(talentLevel,"Lv:Max");
			LanguagePackageComponent.getLanguageComponent().setTextWithKey(effectText,"talent.effect." + selectedTalent.key,selectedTalent.levels[currentLevel - 1].effectvalue);
			LanguagePackageComponent.getLanguageComponent().setText(nextText,string.Empty);
			LanguagePackageComponent.getLanguageComponent().setTextWithKey(nextEffectText,"talent.text.nextlevel");
			LanguagePackageComponent.getLanguageComponent().setText(priceText,string.Empty);
			// Clearing the handler name means a click on a maxed talent calls nothing.
			studyButton.methodToInvoke = string.Empty;
		}else{
			//天赋等级
			LanguagePackageComponent.getLanguageComponent().setText(talentLevel,"Lv:" + currentLevel);
			//天赋当前效果
			LanguagePackageComponent.getLanguageComponent().setTextWithKey(effectText,"talent.effect." + selectedTalent.key,selectedTalent.levels[currentLevel - 1].effectvalue);
			//下一级文字
			LanguagePackageComponent.getLanguageComponent().setTextWithKey(nextText,"talent.text.nextlevel");
			LanguagePackageComponent.getLanguageComponent().setTextWithKey(nextEffectText,"talent.effect." + selectedTalent.key,selectedTalent.levels[nextLevel - 1].effectvalue);
			//花费价格
			LanguagePackageComponent.getLanguageComponent().setText(priceText,selectedTalent.levels[nextLevel - 1].t_gold.ToString());
		}
		//天赋名称
		LanguagePackageComponent.getLanguageComponent().setTextWithKey(talentName,selectedTalent.name);
		//删除目前图标,替换成新的
		if(talentIcon != null){
			// The previous icon is destroyed before a new one is created under
			// talentIconTransform, so only one icon is shown at a time.
			Destroy(talentIcon);
		}
		//天赋描叙
		LanguagePackageComponent.getLanguageComponent().setTextWithKey(descText,selectedTalent.desc);
		//加载天赋图标
		talentIcon = Instantiate(Resources.Load("UI/Icons/Talents/" + selectedTalent.icon)) as GameObject;
		talentIcon.transform.parent = talentIconTransform;
		talentIcon.transform.localPosition = Vector3.zero;
		talentIcon.transform.localScale = Vector3.one;
		talentIcon.transform.localRotation = Quaternion.identity;
	}
	
	private void studyButtonOnClick(){
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		// nextLevel follows the same rule as in loadSelectedItem, so the costs checked are those
		// of the level being offered.
		int nextLevel = 1;
		if(Constrant.currentInfo.hero.talentsLevel.ContainsKey(selectedTalent.key)){
			nextLevel = Constrant.currentInfo.hero.talentsLevel[selectedTalent.key] + 1;
		}
		//检查钻石是否足够
		if(selectedTalent.levels[nextLevel - 1].t_diamond > Constrant.currentInfo.diamond){
			MenuManager.getMenuManager().showConfirmMenu(null,null,"shop.no.diamond");
			return;
		}
		//判断金币是否充足
		if(selectedTalent.levels[nextLevel - 1].t_gold > Constrant.currentInfo.gold){
			MenuManager.getMenuManager().showConfirmMenu(null,null,"shop.no.gold");
			return;
		}
		StartCoroutine (studyTalent());
	}
	
	private IEnumerator studyTalent(){
		MenuManager.getMenuManager().showWaitingView();
		GameAPIComponent apiComponent = new GameAPIComponent();
		yield return StartCoroutine(apiComponent.studyTalent(selectedTalent.key));
		MenuManager.getMenuManager().hideWaitingView();
		if(apiComponent.isSuccess){
			//下一级为
			int nextLevel = 1;
			if(Constrant.currentInfo.hero.talentsLevel.ContainsKey(selectedTalent.key)){
				nextLevel = Constrant.currentInfo.hero.talentsLevel[selectedTalent.key] + 1;
			}
			//减去扣除的钻石和金币
			Constrant.currentInfo.gold -= selectedTalent.levels[nextLevel - 1].t_gold;
			Constrant.currentInfo.diamond -= selectedTalent.levels[nextLevel - 1].t_diamond;
			//增加天赋等级
			if(!Constrant.currentInfo.hero.talentsLevel.ContainsKey(selectedTalent.key)){
				Constrant.currentInfo.hero.talentsLevel.Add(selectedTalent.key,1);
			}else{
				Constrant.currentInfo.hero.talentsLevel[selectedTalent.key] = nextLevel;
			}
			//刷新信息
			Utility.sendMessageToObject(typeof(HomeViewComponent),"updateHeroInfo");
			// Reloading after the level change shows the new level and replaces talentIcon, so the
			// upgrade effect below attaches to the new icon.
			loadSelectedItem(selectedTalent);
			
			TalentItemComponent[] itemListeners = FindObjectsOfType(typeof(TalentItemComponent)) as TalentItemComponent[];
			foreach(TalentItemComponent itemListener in itemListeners){
				// Every TalentItemComponent in the scene reinitialises so the items reflect the
				// new level.
				itemListener.reloadInit();
			}
			//天赋升级特效
			MenuManager.getMenuManager().showSkillUpgradeEffect(talentIcon.transform,Vector3.zero);
		}else{
			MenuManager.getMenuManager().showConfirmMenu(null,null,"talent.study.faild");
		}
	}
}
