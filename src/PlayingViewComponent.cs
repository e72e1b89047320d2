/*
 * In-battle HUD. Start builds the skill buttons and wave markers from the current map and hero
 * data. While playing, Update refreshes the countdown, the blood and magic bars, the low-blood
 * alarm, and which skill and attack buttons are usable. The HUD reaches the hero only through a
 * LocalControlComponent found in the scene, and several methods look it up again while that
 * reference is null. Skill 0 is gated by magic and lock state alone; skills 1 to 3 also wait on
 * their own recover timers, which Update counts down.
 */
using UnityEngine;
using System.Collections.Generic;


public class PlayingViewComponent : MonoBehaviour {

	public GameObject heroMenu;// the menu components about hero
	public GameObject skillMenu;// the skill buttons
	public GameObject headMenu;// head item
	public GameObject countMenu;// the time and kill count

	public BloodAlarmComponent alarmComponent;//alarm showed when blood lower 
	
	public UIButton pauseButton;
	
	public UIStateToggleBtn flashButton;
	
	public UIButton attackButton;
	/// <summary>
	/// Seconds until the next attack is allowed. It is set from the hero's attack() return value
	/// and counted down in Update only while playing.
	/// </summary>
	private float attackRecover = 0;
	
	public SpriteText countText;
	
	public UIProgressBar bloodProgress;
	public TitleTextComponent bloodValueText;
	public UIProgressBar magicProgress;
	public TitleTextComponent magicValueText;


	public Transform waveTransform;
	/// <summary>
	/// Waves whose trigger equals this name get no marker.
	/// </summary>
	private string trigleName = "Trigger0";
	/// <summary>
	/// Maps a wave key to its marker. Dictionary.Add throws on a repeated key, so marked waves need
	/// distinct wave keys.
	/// </summary>
	private Dictionary<string,UIStateToggleBtn> waveBtns = new Dictionary<string, UIStateToggleBtn>();

	/// <summary>
	/// Places one input-disabled marker per wave, 25 units apart along x, skipping the trigger
	/// wave. For example, waves A (Trigger0), B and C put B at x 0 and C at x 25.
	/// </summary>
	private void loadWaveMarks()
	{
		if(Constrant.CurrentMap != null && Constrant.CurrentMap.waves.Length > 0)
		{
			Object item = Resources.Load("UI/PlayingScene/Wave");
			int i =0;
			foreach (WaveData data in Constrant.CurrentMap.waves) {
				if(data.trigger.Equals(trigleName)){
					continue;
				}
				GameObject waveObject = Instantiate(item) as GameObject;
				waveObject.transform.parent = waveTransform;
				waveObject.transform.localPosition = new Vector3(i * 25,0,0);
				waveObject.transform.localScale = Vector3.one;
				UIStateToggleBtn waveUI = waveObject.GetComponent<UIStateToggleBtn>();
				waveUI.controlIsEnabled = false;
				waveBtns.Add(data.wave,waveUI);
				i++;
			}
		}
	}

	/// <summary>
	/// Keys with no marker, such as the skipped trigger wave, are ignored; a known key switches its
	/// marker to state 1.
	/// </summary>
	public void waveShow(string key)
	{
		if(waveBtns.ContainsKey(key)){
			waveBtns[key].SetState(1);
		}
	}

	public void showMenu(){
		heroMenu.gameObject.SetActive(true);
		headMenu.gameObject.SetActive(true);
		skillMenu.gameObject.SetActive(true);
		countMenu.gameObject.SetActive(true);
	}
	public void hideMenu(){
		heroMenu.gameObject.SetActive(false);
		headMenu.gameObject.SetActive(false);
		skillMenu.gameObject.SetActive(false);
		countMenu.gameObject.SetActive(false);
	}

	void Awake ()
	{
		// Without a current map and outside a daily task, neither quality nor HUD setup runs.
		if(Constrant.CurrentMap == null && !Constrant.isDailyTask)
		{
			return;
		}
		// The quality flag selects level 2 when on and level 0 when off.
		if(Constrant.settingInfo.quality){
			QualitySettings.SetQualityLevel(2);
		}else{
			QualitySettings.SetQualityLevel(0);
		}
	}
	// Use this for initialization
	void Start () {
		if(Constrant.CurrentMap == null && !Constrant.isDailyTask)
		{
			return;
		}
		initData();
		// The four HUD groups start hidden until showMenu reveals them.
		hideMenu();
	}

	/// <summary>
	/// Hero magic cached each playing frame. The skill click handlers compare against this cached
	/// value, not a fresh read.
	/// </summary>
	private int magic;
	// Update is called once per frame
	void Update () {
		
		// Without a current map, nothing in the HUD is refreshed.
		if(Constrant.CurrentMap == null)
		{
			return;
		}
		switch (SceneManager.getSceneManager().state)
		{
			case SceneManager.GameState.PREPARE:
			break;	
			case SceneManager.GameState.PLAYING:
				// The attack cooldown drains only in the PLAYING state, so pausing freezes it.
				if (attackRecover > 0)
				{
					attackRecover -= Time.deltaTime;
				}

			if(controlComponent == null){
				controlComponent = FindObjectOfType(typeof(LocalControlComponent)) as LocalControlComponent;
			}

			if(Constrant.CurrentMap.m_passtime >0){
				// Remaining seconds are pass time minus elapsed condition time, floored, then
				// split into minutes and seconds. Seconds are not zero-padded: 125 seconds shows
				// "2:5".
				int time = Mathf.FloorToInt( Constrant.CurrentMap.m_passtime - SceneManager.getSceneManager().getPassConditionCountTime());
				int minute = time / 60;
				int second = time % 60;
				countText.Text = minute + ":" + second;
			}else{
				countText.Text = string.Empty;
			}
			if(controlComponent != null)		{
				magic = controlComponent.getMagic();
				// Multiplying by 1.0f forces float division; integer division would give 0 for any
				// blood below max.
				bloodProgress.Value = controlComponent.getBlood() * 1.0f / controlComponent.getMaxBlood();
				string bloodInfo = controlComponent.getBlood() + "/" + controlComponent.getMaxBlood();
				string magicInfo = controlComponent.getMagic() + "/" + controlComponent.getMaxMagic();
				
				LanguagePackageComponent.getLanguageComponent().setText(bloodValueText,bloodInfo);
				magicProgress.Value = controlComponent.getMagic()*1.0f / controlComponent.getMaxMagic();
				LanguagePackageComponent.getLanguageComponent().setText(magicValueText,magicInfo);
				// Below 30% blood the alarm shows. Both helpers only toggle the object when its
				// active state differs, so calling them every frame is cheap.
				if(bloodProgress.Value < 0.3f){
					showBloodAlarm();
				}else{
					hideBloodAlarm();
				}
			}else{
				bloodProgress.Value = 0;
				magicProgress.Value = 0;
			}
			if(skill0 != null){
				// Skill 0 has no cooldown. It is usable whenever the cached magic covers its cost,
				// the hero exists and skills aren't locked.
				if(skill0.s_magiccost > magic || controlComponent == null || controlComponent.isHeroSkillLock()){
					skillProgress0.Active = false;
				}else{
					skillProgress0.Active = true;
				}
			}
			if(skill1 != null){
				// The displayed countdown is the floor of the remaining time, so 2.7 seconds shows
				// 2. During the last fraction it shows 0, yet the button stays inactive until the
				// timer reaches 0 or below.
				if(skill1Recover > 0){
					skillProgress1.CountDown = Mathf.FloorToInt(skill1Recover);
					skill1Recover -= Time.deltaTime;
				}else{
					skillProgress1.CountDown = 0;
				}
				if(skill1Recover > 0 || skill1.s_magiccost > magic || controlComponent == null || controlComponent.isHeroSkillLock()){
					skillProgress1.Active = false;
				}else{
					skillProgress1.Active = true;
				}
			}
			
			if(skill2 != null){
				if(skill2Recover > 0){
					skillProgress2.CountDown = Mathf.FloorToInt(skill2Recover);
					skill2Recover -= Time.deltaTime;
				}else{
					skillProgress2.CountDown = 0;
				}
				if(skill2Recover > 0 || skill2.s_magiccost > magic || controlComponent == null || controlComponent.isHeroSkillLock()){
					skillProgress2.Active = false;
				}else{
					skillProgress2.Active = true;
				}
			}
			
			if(skill3 != null){
				if(skill3Recover > 0){
					skillProgress3.CountDown = Mathf.FloorToInt(skill3Recover);
					skill3Recover -= Time.deltaTime;
				}else{
					skillProgress3.CountDown = 0;
				}
				if(skill3Recover > 0 || skill3.s_magiccost > magic || controlComponent == null || controlComponent.isHeroSkillLock()){
					skillProgress3.Active = false;
				}else{
					skillProgress3.Active = true;
				}
			}
			// The attack button is disabled only when the hero is missing or fully locked.
			if(controlComponent == null || controlComponent.isHeroAllLock()){
				attackButton.controlIsEnabled = false;
			}else{
				attackButton.controlIsEnabled = true;
			}
				break;
			// Pause, over, die and victory each disable every skill button and the attack button;
			// die also empties the blood bar and shows "0/0". PREPARE leaves everything unchanged.
			case SceneManager.GameState.PAUSE:
				skillProgress0.Active = false;
				if(skillProgress1 != null){
					skillProgress1.Active = false;
				}
				if(skillProgress2 != null){
					skillProgress2.Active = false;
				}
				if(skillProgress3 != null){
					skillProgress3.Active = false;
				}
				attackButton.controlIsEnabled = false;
			break;
			case SceneManager.GameState.OVER:
				skillProgress0.Active = false;
				if(skillProgress1 != null){
					skillProgress1.Active = false;
				}
				if(skillProgress2 != null){
					skillProgress2.Active = false;
				}
				if(skillProgress3 != null){
					skillProgress3.Active = false;
				}
				attackButton.controlIsEnabled = false;
			break;
			case SceneManager.GameState.DIE:
				skillProgress0.Active = false;
				if(skillProgress1 != null){
					skillProgress1.Active = false;
				}
				if(skillProgress2 != null){
					skillProgress2.Active = false;
				}
				if(skillProgress3 != null){
					skillProgress3.Active = false;
				}
				attackButton.controlIsEnabled = false;
				bloodProgress.Value =0;
				LanguagePackageComponent.getLanguageComponent().setText(bloodValueText,"0/0");
				break;
			case SceneManager.GameState.VICTORY:
				skillProgress0.Active = false;
				if(skillProgress1 != null){
					skillProgress1.Active = false;
				}
				if(skillProgress2 != null){
					skillProgress2.Active = false;
				}
				if(skillProgress3 != null){
					skillProgress3.Active = false;
				}
				attackButton.controlIsEnabled = false;
			break;
		}
	}

	public MovingBarComponent movingBar;

	/// <summary>
	/// Converts a screen point to HUD-local coordinates: divide by the screen factor, then shift so
	/// the screen centre is the origin. With a factor of 2 and a 960 by 640 layout, a touch at
	/// (960, 640) becomes (0, 0).
	/// </summary>
	public void placeMovingBar(Vector2 v)
	{
		// The moving bar is shown and hidden by its scale, not by activation.
		movingBar.transform.localScale = Vector3.one;
		v.x = v.x / Constrant.SCREEN_FACTER - Constrant.SCREEN_WIDTH  / 2;
		v.y = v.y / Constrant.SCREEN_FACTER - Constrant.SCREEN_HEIGHT / 2;
		movingBar.transform.localPosition = new Vector3(v.x,v.y,0);
	}
	
	/// <summary>
	/// The Vector3 converts implicitly to a Vector2, dropping z. MovingBarComponent then places the
	/// knob 60 units along the normalized direction.
	/// </summary>
	public void moveMovingBar(Vector3 direction)
	{
		movingBar.move(direction);
	}
	public void finishMovingBar()
	{
		movingBar.transform.localScale = Vector3.zero;
	}

	/// <summary>
	/// Clears only the cooldowns of skills 1 to 3, since skill 0 has none.
	/// </summary>
	public void fullAllSkill(){
		skill1Recover = 0;
		skill2Recover = 0;
		skill3Recover = 0;
	}

	public void showBloodAlarm(){
		if(!alarmComponent.gameObject.activeSelf){
			alarmComponent.gameObject.SetActive(true);
		}
	}
	public void hideBloodAlarm(){
		if(alarmComponent.gameObject.activeSelf){
			alarmComponent.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Found by type in the scene and may be null while no hero control exists. Update, attack and
	/// callSkill repeat the lookup in that case.
	/// </summary>
	private LocalControlComponent controlComponent;
	
	private UIButton skillButton0;
	private UIButton skillButton1;
	private UIButton skillButton2;
	private UIButton skillButton3;
	
	private UISkillButtonComponent skillProgress0;
	private UISkillButtonComponent skillProgress1;
	private UISkillButtonComponent skillProgress2;
	private UISkillButtonComponent skillProgress3;
	
	/// <summary>
	/// Remaining cooldown seconds per skill. Each is set from s_recover when the skill is used and
	/// counted down in Update.
	/// </summary>
	private float skill1Recover = 0;
	private float skill2Recover = 0;
	private float skill3Recover = 0;
	
	public Transform skillTransform0;
	public Transform skillTransform1;
	public Transform skillTransform2;
	public Transform skillTransform3;
	
	/// <summary>
	/// Skill 0 is the rapid flash skill when the data has it. Skills 1 to 3 come either from the
	/// hero's equipped skills or from a fixed set.
	/// </summary>
	private Skill skill0;
	private Skill skill1;
	private Skill skill2;
	private Skill skill3;
	
	private void initData()
	{
		controlComponent = FindObjectOfType(typeof(LocalControlComponent)) as LocalControlComponent;

		movingBar.transform.localScale = Vector3.zero;

		pauseButton.scriptWithMethodToInvoke = this;
		pauseButton.methodToInvoke = "pauseButtonOnClick";
		attackButton.SetInputDelegate(attackButtonDelegate);
		
		// The rapid flash skill always uses its first level entry.
		if(Constrant.baseInfo.skills.ContainsKey(Constrant.SkillRapidflash)) {
			skill0 = Constrant.baseInfo.skills[Constrant.SkillRapidflash][0];
		}
		// Once the hero has a star record for the guide map, its three equipped skills are used at
		// their own levels, where level 1 reads entry 0. Before that, a fixed trio taken from
		// entry 3 of each skill is used.
		if(Constrant.currentInfo.hero.map_stars.ContainsKey(Constrant.GUIDMAP)){
			string skillName = Constrant.currentInfo.hero.skills[0];
			if(skillName != null && Constrant.baseInfo.skills.ContainsKey(skillName)) {
				skill1 = Constrant.baseInfo.skills[skillName][Constrant.currentInfo.hero.skillsLevel[skillName]-1];
			}
			skillName = Constrant.currentInfo.hero.skills[1];
			if(skillName != null && Constrant.baseInfo.skills.ContainsKey(skillName)) {
				skill2 = Constrant.baseInfo.skills[skillName][Constrant.currentInfo.hero.skillsLevel[skillName]-1];
			}
			skillName = Constrant.currentInfo.hero.skills[2];
			if(skillName != null && Constrant.baseInfo.skills.ContainsKey(skillName)) {
				skill3 = Constrant.baseInfo.skills[skillName][Constrant.currentInfo.hero.skillsLevel[skillName]-1];
			}
		}else{
			skill1 = Constrant.baseInfo.skills[Constrant.SkillGodMode][3];
			skill2 = Constrant.baseInfo.skills[Constrant.SkillWhirlwindName][3];
			skill3 = Constrant.baseInfo.skills[Constrant.SkillLandChopName][3];
		}
		
		if(skill0 != null)
		{
			// Each skill button is a prefab named after the skill's icon. It is parented to its
			// slot slightly in front (z -0.1) and wired to its click handler by method name. Its
			// progress child starts active.
			GameObject skillButtonGameObject = Instantiate(Resources.Load("UI/Icons/Skills/"+skill0.icon)) as GameObject;
			skillButton0 = skillButtonGameObject.GetComponent<UIButton>();
			skillButton0.transform.parent = skillTransform0;
			skillButton0.transform.localScale = Vector3.one;
			skillButton0.transform.localPosition = new Vector3(0,0,-0.1f);
			skillButton0.scriptWithMethodToInvoke = this;
			skillButton0.methodToInvoke = "skillButton0OnClick";
			skillProgress0 = skillButton0.transform.GetComponentInChildren<UISkillButtonComponent>();
			skillProgress0.Active = true;
		}

		if(skill1 != null)
		{
			GameObject skillButtonGameObject = Instantiate(Resources.Load("UI/Icons/Skills/"+skill1.icon)) as GameObject;
			skillButton1 = skillButtonGameObject.GetComponent<UIButton>();
			skillButton1.transform.parent = skillTransform1;
			skillButton1.transform.localPosition = new Vector3(0,0,-0.1f);
			skillButton1.transform.localScale = Vector3.one;
			skillButton1.scriptWithMethodToInvoke = this;
			skillButton1.methodToInvoke = "skillButton1OnClick";
			skillProgress1 = skillButton1.transform.GetComponentInChildren<UISkillButtonComponent>();
			skillProgress1.Active = true;
		}
		if(skill2 != null)
		{
			GameObject skillButtonGameObject = Instantiate(Resources.Load("UI/Icons/Skills/"+skill2.icon)) as GameObject;
			skillButton2 = skillButtonGameObject.GetComponent<UIButton>();
			skillButton2.transform.parent = skillTransform2;
			skillButton2.transform.localPosition = new Vector3(0,0,-0.1f);
			skillButton2.transform.localScale = Vector3.one;
			skillButton2.scriptWithMethodToInvoke = this;
			skillButton2.methodToInvoke = "skillButton2OnClick";
			skillProgress2 = skillButton2.transform.GetComponentInChildren<UISkillButtonComponent>();
			skillProgress2.Active = true;
		}

		if(skill3 != null)
		{
			GameObject skillButtonGameObject = Instantiate(Resources.Load("UI/Icons/Skills/"+skill3.icon)) as GameObject;
			skillButton3 = skillButtonGameObject.GetComponent<UIButton>();
			skillButton3.transform.parent = skillTransform3;
			skillButton3.transform.localPosition = new Vector3(0,0,-0.1f);
			skillButton3.transform.localScale = Vector3.one;
			skillButton3.scriptWithMethodToInvoke = this;
			skillButton3.methodToInvoke = "skillButton3OnClick";
			skillProgress3 = skillButton3.transform.GetComponentInChildren<UISkillButtonComponent>();
			skillProgress3.Active = true;
		}
		
		// Wave markers and the alarm reset come last, after the skill slots are filled.
		loadWaveMarks();
		hideBloodAlarm();
	}

	/// <summary>
	/// Keeps attacking while the button is held. A press arms hasPress. A drag still over the
	/// button attacks directly, and NO_CHANGE or TAP events attack while armed. Moving, releasing
	/// or dragging off disarms it. attack enforces the cooldown, so repeated calls don't speed up
	/// attacks.
	/// </summary>
	private void attackButtonDelegate(ref POINTER_INFO ptr)
	{
		switch (ptr.evt)
		{
			case POINTER_INFO.INPUT_EVENT.PRESS:
			hasPress = true;
			break;
			case POINTER_INFO.INPUT_EVENT.DRAG:
			if(ptr.hitInfo.collider != null && ptr.hitInfo.collider.gameObject == attackButton.gameObject)
			{
				attack();
			}else{
				hasPress = false;
			}
			break;
			case POINTER_INFO.INPUT_EVENT.MOVE:
			case POINTER_INFO.INPUT_EVENT.MOVE_OFF:
			hasPress = false;
			break;
			case POINTER_INFO.INPUT_EVENT.RELEASE:
			hasPress = false;
			break;
			case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
			hasPress = false;
			break;
			case POINTER_INFO.INPUT_EVENT.NO_CHANGE:
			if(hasPress)
			{
				attack();
			}
			break;
			case POINTER_INFO.INPUT_EVENT.TAP:
			if(hasPress)
			{
				attack();
			}
			break;
			
		}
	}

	private bool hasPress = false;
	private POINTER_INFO.INPUT_EVENT lastEvent;

	/// <summary>
	/// A call made with no control component only performs the lookup; the attack happens on a
	/// later call. The returned time becomes the cooldown.
	/// </summary>
	private void attack()
	{
		if(controlComponent == null){
			controlComponent = FindObjectOfType(typeof(LocalControlComponent)) as LocalControlComponent;
		}else{
			if(controlComponent.isHeroControlAble() && attackRecover <= 0){
				float time = controlComponent.attack();
				attackRecover = time;
			}
		}
	}

	/// <summary>
	/// Skill 0 checks only cached magic, hero presence and lock state, with no game-state or
	/// cooldown check and no click sound.
	/// </summary>
	private void skillButton0OnClick()
	{
		if(magic < skill0.s_magiccost || controlComponent == null || controlComponent.isHeroSkillLock()){
			return ;
		} 
		callSkill(skill0);
	}
	/// <summary>
	/// The magic check comes before the click sound, so an unaffordable press is silent, while an
	/// affordable press outside play still clicks.
	/// </summary>
	private void skillButton1OnClick()
	{

		if(magic < skill1.s_magiccost){
			return ;
		}
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		if(SceneManager.getSceneManager().getGameState() != SceneManager.GameState.PLAYING){
			return ;
		}
		if(magic < skill1.s_magiccost || skill1Recover > 0 || controlComponent == null || controlComponent.isHeroSkillLock()){
			return ;
		} 
		callSkill(skill1);
		// The cooldown starts once the cast is requested, even if callSkill skips it because the
		// hero isn't controllable.
		skill1Recover = skill1.s_recover;
	}

	private void skillButton2OnClick()
	{
		// Unlike skill 1, the sound plays only for a press that passes every check.
		if(SceneManager.getSceneManager().getGameState() != SceneManager.GameState.PLAYING){
			return ;
		}
		if(magic < skill2.s_magiccost || skill2Recover > 0|| controlComponent == null || controlComponent.isHeroSkillLock()){
			return ;
		} 
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		callSkill(skill2);
		skill2Recover = skill2.s_recover;
	}
	private void skillButton3OnClick()
	{
		if(SceneManager.getSceneManager().getGameState() != SceneManager.GameState.PLAYING){
			return ;
		}
		if(magic < skill3.s_magiccost || skill3Recover > 0|| controlComponent == null || controlComponent.isHeroSkillLock()){
			return ;
		} 
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		callSkill(skill3);
		skill3Recover = skill3.s_recover;
	}

	/// <summary>
	/// Casts only when the hero is controllable; magic and cooldown are left to the callers.
	/// </summary>
	private void callSkill(Skill skill)
	{
		if(controlComponent == null){
			controlComponent = FindObjectOfType(typeof(LocalControlComponent)) as LocalControlComponent;
		}
		if(controlComponent != null && controlComponent.isHeroControlAble()){
			controlComponent.callSkill(skill);
		}
	}

	private void pauseButtonOnClick()
	{
		AudioManager.getAudioManager().playSoundEffect(AudioManager.ButtonClickAudio);
		SceneManager.getSceneManager().pause();
		MenuManager.getMenuManager().showPauseView();
	}	


	/// <summary>
	/// Returns the created skill buttons in slot order, leaving out empty slots, as a new list on
	/// each call.
	/// </summary>
	public List<UIButton> getSkillButtons()
	{
		List<UIButton> buttons = new List<UIButton>();
		if(skillButton0 != null)
		{
			buttons.Add(skillButton0);
		}
		if(skillButton1 != null)
		{
			buttons.Add(skillButton1);
		}
		if(skillButton2 != null)
		{
			buttons.Add(skillButton2);
		}
		if(skillButton3 != null)
		{
			buttons.Add(skillButton3);
		}
		return buttons;
	}
}
