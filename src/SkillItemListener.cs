/*
 * One entry in the skill list. init resolves the hero's level for a skill key into a Skill
 * definition and a progress value, and can mark this entry as the selected one in its radio group.
 * It then refreshes the "new" marker and builds a draggable icon. Learned skills can be dragged
 * onto one of three slots owned by SkillViewComponent. Clicking the entry selects it, records the
 * key through localData.addNewLock and loads the skill into SkillViewComponent.
 */
using UnityEngine;
using System;

public class SkillItemListener : MonoBehaviour {
	
	public UIRadioBtn bgButton;
	public TitleTextComponent levelText;
	public Transform iconPointTransform;
	public UIProgressBar progressBar;
	public GameObject  newMarkObj;
	
	private GameObject iconObj;

	private Skill skill;
	private int level;
	
	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void init(string key,bool isSelected){
		if(Constrant.currentInfo.hero.skillsLevel.ContainsKey(key)){
			level = Constrant.currentInfo.hero.skillsLevel[key];
			// Stored levels are 1-based, so level 3 uses index 2. Progress is level over the
			// number of levels, so level 3 of 5 gives 0.6.
			skill = Constrant.baseInfo.skills[key][level-1];
			progressBar.Value = (level * 1.0f)/Constrant.baseInfo.skills[key].Length;
		}else{
			level = 0;
			// A skill the hero does not have shows its first-level definition with level 0.
			skill = Constrant.baseInfo.skills[key][level];
			progressBar.Value = 0;
		}
		bgButton.scriptWithMethodToInvoke = this;
		bgButton.methodToInvoke = "bgButtonOnClick";
		
		if(isSelected){
			// Every radio button in the same group is reset to Normal before this one is
			// highlighted, so only one entry looks selected.
			UIRadioBtn [] radioBtns = FindObjectsOfType(typeof(UIRadioBtn)) as UIRadioBtn[];
			foreach(UIRadioBtn radioBtn in radioBtns){
				if(radioBtn.radioGroup == bgButton.radioGroup){
					radioBtn.SetState((int)AutoStateButton.State.Normal);
				}
			}
			bgButton.SetState((int)AutoStateButton.State.HoverOn);
			SkillViewComponent skillViewComponent = FindObjectOfType(typeof(SkillViewComponent)) as SkillViewComponent;
			skillViewComponent.loadSelectedSkill(skill);
		}
		
		showNewMark();
		
		addDragIcon();
	}
	
	public void reloadInit(){
		// Re-runs init with the stored key and without selecting, which refreshes level, progress,
		// marker and icon.
		init(skill.key,false);
	}
	
	#region iconDrag
	
	private void addDragIcon(){
		// While the hero's level is below the unlock level, the unlock text is shown and no icon
		// is built or updated.
		if(skill.s_unlock > Constrant.currentInfo.hero.level){
			LanguagePackageComponent.getLanguageComponent().setText(levelText,skill.unlock);
			return;
		}
		// The icon is instantiated once per entry. Later calls only reconfigure it.
		if(iconObj == null){
			GameObject tmpObj = Resources.Load("UI/Icons/Skills/" + skill.icon) as GameObject;
			if(tmpObj != null){
				iconObj = (GameObject) Instantiate(tmpObj);
				iconObj.transform.parent = this.transform;
				iconObj.transform.localPosition =iconPointTransform.localPosition;
				iconObj.transform.localScale = Vector3.one;
				iconObj.name = skill.key;
			}else{
				Debug.LogError("UI/Icons/Skills/" + skill.icon+ " Not Found!");
			}
		}
		
		UIButton button = iconObj.GetComponent<UIButton>();
		// Only learned skills (level > 0) get the drag delegate and an active skill button.
		if(level > 0){
			button.SetDragDropDelegate(OnEZDragDrop);
			button.isDraggable = true;
			UISkillButtonComponent skillButtonComponent = iconObj.GetComponentInChildren<UISkillButtonComponent>();
			skillButtonComponent.Active = true;
		}else{
			button.SetDragDropDelegate(null);
			button.isDraggable = false;
			UISkillButtonComponent skillButtonComponent = iconObj.GetComponentInChildren<UISkillButtonComponent>();
			skillButtonComponent.Active = false;
		}
		button.scriptWithMethodToInvoke = this;
		button.methodToInvoke = "bgButtonOnClick";
	}
	
	private void OnEZDragDrop( EZDragDropParams parms ){
		if( parms.evt == EZDragDropEvent.Begin ){
			// The icon being dragged is released from iconObj, and a fresh one is built so the
			// entry keeps an icon during the drag.
			iconObj = null;
			addDragIcon();
		}
		if( parms.evt == EZDragDropEvent.CancelDone){
			// A cancelled drag destroys the dragged copy.
			Destroy(parms.dragObj.transform.gameObject);
		}
		// Drop
		if( parms.evt == EZDragDropEvent.Dropped ){
			SkillViewComponent skillViewComponent = FindObjectOfType(typeof(SkillViewComponent)) as SkillViewComponent;
			Vector3 dragpos = parms.dragObj.transform.position;
			// Zeroing z compares positions only in the x/y plane. Each slot is tested on its own
			// with a 50-unit radius, so slots closer together than that could both receive the
			// skill.
			dragpos.z = 0;
			
			Vector3 pos = skillViewComponent.getSkillPosition1();
			pos.z = 0;
			if(Vector3.Distance(dragpos , pos) < 50){
				AudioManager.getAudioManager().playSoundEffect(AudioManager.UIUse);
				skillViewComponent.addSkill(1,skill);
			}
		
			Vector3 pos2 = skillViewComponent.getSkillPosition2();
			pos2.z = 0;
			if(Vector3.Distance(dragpos , pos2) < 50){
				AudioManager.getAudioManager().playSoundEffect(AudioManager.UIUse);
				skillViewComponent.addSkill(2,skill);
			}
			
			Vector3 pos3 = skillViewComponent.getSkillPosition3();
			pos3.z = 0;
			if(Vector3.Distance(dragpos , pos3) < 50){
				AudioManager.getAudioManager().playSoundEffect(AudioManager.UIUse);
				skillViewComponent.addSkill(3,skill);
			}
			
			// The drop is marked handled and the dragged copy is destroyed whether or not it hit a
			// slot.
			parms.dragObj.transform.gameObject.GetComponent<UIButton>().IsDraggable = false ;
			parms.dragObj.transform.gameObject.GetComponent<UIButton>().DropHandled = true ;
			Destroy(parms.dragObj.transform.gameObject);
		}
	}
	
	#endregion

	private void bgButtonOnClick(){
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		UIRadioBtn [] radioBtns = FindObjectsOfType(typeof(UIRadioBtn)) as UIRadioBtn[];
		foreach(UIRadioBtn radioBtn in radioBtns){
			if(radioBtn.radioGroup == bgButton.radioGroup){
				radioBtn.SetState((int)AutoStateButton.State.Normal);
			}
		}
		bgButton.SetState((int)AutoStateButton.State.HoverOn);
		
		Constrant.localData.addNewLock(skill.key);
		Utility.sendMessageToObject(typeof(HomeViewComponent),"updateHeroInfo");
		
		showNewMark();
		SkillViewComponent skillViewComponent = FindObjectOfType(typeof(SkillViewComponent)) as SkillViewComponent;
		skillViewComponent.loadSelectedSkill(skill);
	}
	
	private void showNewMark(){
		int userLv = Constrant.currentInfo.hero.level;
		// The marker shows when the first level's unlock is at or below the hero level, the skill
		// is not learned, and the key is not SkillRapidflash. For example, unlock 5, hero level 7
		// and not learned shows the marker.
		if(Constrant.baseInfo.skills[skill.key][0].s_unlock <= userLv 
		&& !Constrant.currentInfo.hero.skillsLevel.ContainsKey(skill.key)
		&& !Constrant.SkillRapidflash.Equals(skill.key) ){
			newMarkObj.SetActive(true);
		}else{
			newMarkObj.SetActive(false);
		}
	}
}
