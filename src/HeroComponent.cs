/*
 * Drives one player hero: it builds the hero's stats and body model, moves and animates it,
 * resolves its attacks and the damage it takes, and destroys it on death. init must run first: it
 * fills currentHero, spawns the armor and weapon models, and for LOCAL control subscribes this
 * component's handlers to HeroEventManager and fetches the CharacterController that Update moves.
 * Input then arrives as events (playerRun, playerStay, attack, callSkill), which write currentData
 * and state; Update applies currentData.speed each frame and regenerates blood and magic. Incoming
 * hits go through physicalAttacked, magicAttacked or attackedWFEAOE, which lower blood and start
 * either the heroAttacked knockback or the heroDie coroutine. Temporary buffs are
 * HeroTempPropertyComponent instances on the same object, summed as percentages by the calculate
 * methods.
 */
using System.Globalization;
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Timers;

/// <summary>
/// Unity adds these components automatically when this one is added, so the GetComponent calls in
/// Start and init find them.
/// </summary>
[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(HeroSkillComponent))]
[RequireComponent(typeof(HeroLockComponent))]
[RequireComponent(typeof(HeroAnimationComponent))]
public class HeroComponent : MilitaryObject {
	
	/// <summary>
	/// Only LOCAL does real work in this class: init subscribes event handlers and fetches the
	/// CharacterController, and playerRun and playerRush act only for LOCAL. The REMOTE branches do
	/// nothing.
	/// </summary>
	public enum ControlType {
		LOCAL,
		REMOTE
	}
	
	/// <summary>
	/// NONE is the value that attack, skill and knockback coroutines leave behind, and Update turns
	/// it into STAY on the next frame. Dieing and Dead block movement, attacks and incoming damage.
	/// </summary>
	public enum HeroState {
		NONE,
		STAY,
		RUN,
		ATTACK,
		ATTACKED,
		RUNSKILL,
		STAYSKILL,
		SKILL,
		FAILD,
		VICTORY,
		Dieing,
		Dead
	}
	
	/// <summary>
	/// Holds the latest movement command. speed is a velocity in units per second that
	/// calculateMoveSpeedVector scales and Update applies. point is the position passed with the
	/// command.
	/// </summary>
	private struct CurrentData {
		public bool hasSet;
		public Vector3 speed;
		public Vector3 point;
	}
	
	public ControlType controlType;
	
	/// <summary>
	/// Not serialized by Unity, so it always starts true. It is cleared during death and during
	/// knockback, and HeroEventManager reads it through playerControlAble.
	/// </summary>
	[System.NonSerialized]
	public bool isControlAble=true;
	
	/// <summary>
	/// Holds the computed stats that init fills in. maxBlood and maxMagic cap the blood and magic
	/// fields.
	/// </summary>
	[System.NonSerialized]
	public CurrentHero currentHero = new CurrentHero();
	
	private HeroSkillComponent skillComponent;
	private HeroAnimationComponent animationComponent;
	private CharacterController character;
	private Transform myTransform;
	private HeroCameraComponent cameraComponent;
	private HeroLockComponent lockComponent;
	
	/// <summary>
	/// Current combo step. -1 means no combo is running. attack advances it 0, 1, 2, 3 and then
	/// wraps back to 0. It returns to -1 when actionRecover runs out or when a swing hits nothing.
	/// </summary>
	private int actionIndex=-1;
	private HeroData info;
	
	/// <summary>
	/// Current health. Once it reaches zero or below, damage starts heroDie, and addBlood refuses
	/// to heal.
	/// </summary>
	private int blood;
	private int magic;
	
	/// <summary>
	/// Seconds since the last regeneration tick. Attacking and being hit reset them to 0, which
	/// delays the next tick by a full 3 seconds.
	/// </summary>
	private float bloodRecoverPeriod=0f;
	private float magicRecoverPeriod=0f;
	/// <summary>
	/// Countdown of the window in which the next attack continues the combo. attack sets it to the
	/// animation length plus 1 second.
	/// </summary>
	private float actionRecover=0f;
	
	private SkinnedMeshRenderer skinMeshRenderer;
	
	protected PathGridComponent pathGridComponent;
	protected RoleFootPrintComponent roleFootPrintComponent;
	
	BloodBarListener bloodListener;
	
	/// <summary>
	/// When true, Update returns before applying any movement, although regeneration still runs.
	/// </summary>
	public bool isControl;
	public bool isNoSkillAttack;
	
	private HeroEventManager eventManager;
	/// <summary>
	/// Set to false while a skill coroutine runs, so heroAttacked skips knockback during skills.
	/// </summary>
	private bool isHeroWait=true;
	
	private CurrentData currentData;
	/// <summary>
	/// The body model that is currently shown. While the god-mode body is active, normalHero keeps
	/// the regular body, hidden, so returnToNormalHero can restore it.
	/// </summary>
	private Transform playerTransform;
	private Transform normalHero;
	public HeroState state;
	
	
	private void Awake() {
		
	}
	
	/// <summary>
	/// Sets the boss layer for the local camp and finds the scene's camera component, which
	/// heroAttack shakes on the fourth combo swing.
	/// </summary>
	void Start () {
		myTransform = transform;
		
		gameObject.layer = Utility.getBossLayer(Constrant.LocalCamp);
		
		cameraComponent = FindObjectOfType(typeof(HeroCameraComponent)) as HeroCameraComponent;
		lockComponent = GetComponent<HeroLockComponent>();
		
	}
	
	/// <summary>
	/// Runs each frame in this order: skip unless the game is playing, handle death, leave NONE,
	/// regenerate, count down the combo window, then move.
	/// </summary>
	void Update () {
		// Without a loaded map the hero does nothing, except during a daily task.
		if(Constrant.CurrentMap==null&&!Constrant.isDailyTask){return;}
		if(SceneManager.getSceneManager().getGameState() != SceneManager.GameState.PLAYING) {
			return ;
		}
		// While dying or dead, blood is pinned to 0 so that getters and event handlers report an
		// empty health bar.
		if(state==HeroState.Dieing||state==HeroState.Dead){
			blood=0;
			return;
		}
		// Coroutines end by setting NONE. playerStay then zeroes the speed and plays idle, so the
		// hero stops once an action ends.
		if(state==HeroState.NONE){
			playerStay(myTransform.position);
		}
		// A tick fires once more than 3 seconds have built up and health is below max. Example:
		// with maxBlood 1000 and bloodRecover 2, it adds ceil(20) = 20, and the clamp keeps the
		// result at or below max.
		bloodRecoverPeriod+=Time.deltaTime;
		if(bloodRecoverPeriod>3f&&blood<currentHero.maxBlood) {
			blood+=Mathf.CeilToInt(currentHero.maxBlood*currentHero.bloodRecover/100f);
			if(blood>currentHero.maxBlood) {
				blood=currentHero.maxBlood;
			}
			bloodRecoverPeriod=0;
		}
		// Same as blood regeneration, using maxMagic and magicRecover. Casting a skill resets this
		// timer in showSkill.
		magicRecoverPeriod+=Time.deltaTime;
		if(magicRecoverPeriod>3f&&magic<currentHero.maxMagic) {
			magic+=Mathf.CeilToInt(currentHero.maxMagic*currentHero.magicRecover/100f);
			if(magic>currentHero.maxMagic) {
				magic=currentHero.maxMagic;
			}
			magicRecoverPeriod=0;
		}
		// When the window expires, actionIndex returns to -1, so the next attack starts again at
		// step 0.
		if(actionRecover>0f) {
			actionRecover-=Time.deltaTime;
			if(actionRecover<=0f) {
				actionIndex=-1;
			}
		}
		
		if(isControl){
			return ;
		} else {
			// character is assigned only in init's LOCAL branch. After the move, y is forced to 0
			// so the hero stays on the ground plane. The hero then turns to face the velocity the
			// CharacterController actually reached.
			Vector3 tempVecPos = calculateMoveSpeedVector();
			if(tempVecPos.magnitude>0f) {
				character.Move(tempVecPos*Time.deltaTime);
        tempVecPos = myTransform.position;
        tempVecPos.y = 0f;
				myTransform.position = tempVecPos;
				
				faceMovementDirection();
			}
		}
	}
	
	void LateUpdate() {
	}
	
	/// <summary>
	/// The order matters. Stats come first, then components, then the body model, then
	/// animationComponent.init on that body, and only then the event subscriptions that can call
	/// into the animations. In guide (tutorial) mode, blood, magic and force are raised and fixed
	/// asset names are used.
	/// </summary>
	public void init(SimpleRTS.Camp theCamp,ControlType type,HeroData theInfo) {
		info=theInfo;
		HeroPropertyComponent herProperty = new HeroPropertyComponent();
		currentHero.maxBlood = herProperty.getBlood();
		
		// Health starts full. The guide check below overwrites both the max and the current value.
		blood=currentHero.maxBlood;
		
		if(SceneManager.getSceneManager().isGuide) {
			currentHero.maxBlood = 1000;
			blood=1000;
			
		}
		
		currentHero.maxMagic = herProperty.getMagic();
		magic=currentHero.maxMagic;
		
		if(SceneManager.getSceneManager().isGuide) {
			currentHero.maxMagic = 1000;
			magic=1000;
		
		}
		 
		currentHero.force = herProperty.getForce();
		
		if(SceneManager.getSceneManager().isGuide) {
			currentHero.force = 800;
		}
		 
		currentHero.defense = herProperty.getDefense();
		currentHero.weapon = herProperty.getWeapon();
		currentHero.Armor = herProperty.getArmor();
		currentHero.decoration = herProperty.getDecoration();
		// backRate is copied from HeroData. The other stats come from HeroPropertyComponent.
		currentHero.backRate = info.h_backrate;
		currentHero.bloodRecover = herProperty.getBloodRecover();
		currentHero.magicRecover = herProperty.getMagicRecover();
		currentHero.critRate = herProperty.getCrit();
		currentHero.hit = herProperty.getHit();
		currentHero.dodgeRate = herProperty.getDodge();
		// speed is stored in HeroData as a string. float.Parse throws if it is not a number.
		currentHero.speed = float.Parse(info.speed);
		
		controlType=type;
		
		pathGridComponent=FindObjectOfType(typeof(PathGridComponent)) as PathGridComponent;
		if(pathGridComponent==null){
			Debug.LogError("pathGridComponent not found");
		}
		
		// A new footprint component is added on each init call. Its camp and EnemyCamp are used
		// later by heroAttack to pick targets and by heroDie to report the death.
		roleFootPrintComponent=gameObject.AddComponent<RoleFootPrintComponent>();
		if(roleFootPrintComponent==null) {
			Debug.LogError("roleFootPrintComponent not found");
		} else {
			roleFootPrintComponent.init(theCamp);
		}
		
		skillComponent=GetComponent<HeroSkillComponent>();
		lockComponent=GetComponent<HeroLockComponent>();
		animationComponent=GetComponent<HeroAnimationComponent>();
		eventManager=FindObjectOfType(typeof(HeroEventManager)) as HeroEventManager;
		if(eventManager==null){
			Debug.LogError("HeroEventManager not found!");
		}
		
		myTransform=transform;
		// Armor levels are 1-based, while the per-key armor list is indexed from 0, hence the - 1.
		string assetName=Constrant.baseInfo.armors[Constrant.currentInfo.hero.armor_key][Constrant.currentInfo.hero.getCurrentArmorLevel()-1].asset; 
		if(SceneManager.getSceneManager().isGuide) {
			assetName="a09.Asset";
		}
		GameObject armor = Instantiate(AssetsManager.getAssetsManager().getAsset(assetName).mainAsset) as GameObject;

		assetName=Constrant.baseInfo.weapons[Constrant.currentInfo.hero.weapon_key][Constrant.currentInfo.hero.getCurrentWeaponLevel()-1].asset;
		if(SceneManager.getSceneManager().isGuide) {
			assetName="w09.Asset";
		}
		
		// The body may have one or two weapon bones. Each bone present gets its own weapon
		// instance. The copy under Prop2 is named "weapon1", which setWeaponEffect looks up by
		// path.
		if(armor.transform.Find("Bip01/Bip01 Prop1") != null) {
			GameObject weapon1 = Instantiate(AssetsManager.getAssetsManager().getAsset(assetName).mainAsset) as GameObject;
			weapon1.transform.parent = armor.transform.Find("Bip01/Bip01 Prop1");
			weapon1.transform.localPosition = Vector3.zero;
			weapon1.transform.localRotation = Quaternion.identity;
			weapon1.name="weapon";
		}
		
		if(armor.transform.Find("Bip01/Bip01 Prop2") != null) {
			GameObject weapon2 = Instantiate(AssetsManager.getAssetsManager().getAsset(assetName).mainAsset) as GameObject;
			weapon2.transform.parent = armor.transform.Find("Bip01/Bip01 Prop2");
			weapon2.transform.localPosition = Vector3.zero;
			weapon2.transform.localRotation = Quaternion.identity;
			weapon2.name="weapon1";
		}
	
		// The body is attached at the hero's origin. Its own Animation is stopped because
		// animationComponent drives it from here on.
		armor.transform.parent = myTransform;
		armor.transform.localPosition = Vector3.zero;
		armor.transform.localRotation = Quaternion.identity;
		
		armor.animation.Stop();
		armor.name="body";

		playerTransform=armor.transform;
		
		animationComponent.init(playerTransform);
		
		// Every handler added here is removed with a matching delegate in destoryHero. C# removes
		// a delegate by matching its target and method, so both lists must stay in step.
		switch(controlType) {
		case ControlType.LOCAL:
			
			//玩家操作触发的事件
			eventManager.PlayerCallSkill+=new HeroEventManager.CallSkillEventHandler(callSkill);
			eventManager.PlayerAttack+=new HeroEventManager.AttackEventHandler(attack);
			eventManager.PlayerStay+=new HeroEventManager.StayEventHandler(playerStay);
			eventManager.PlayerRun+=new HeroEventManager.RunEventHandler(playerRun);
			//玩家状态触发的事件
			eventManager.heroControlAble+=new HeroEventManager.HeroControlAbleHandler(playerControlAble);
			eventManager.heroAttackAble+=new HeroEventManager.HeroAttackAbleHandler(playerAttackAble);
			eventManager.HeroMagic+=new HeroEventManager.HeroMagicEventHandler(playerMagic);
			eventManager.HeroMaxMagic+=new HeroEventManager.HeroMaxMagicEventHandler(playerMaxMagic);
			eventManager.HeroBlood+=new HeroEventManager.HeroBloodEventHandler(playerBlood);
			eventManager.HeroMaxBlood+=new HeroEventManager.HeroMaxBloodEventHandler(playerMaxBlood);
			
			// Lock queries from the event manager are answered directly by the lock component.
			eventManager.MoveLock+=new HeroEventManager.HeroLockHandler(lockComponent.isMoveLock);
			eventManager.TurnLock+=new HeroEventManager.HeroLockHandler(lockComponent.isTurnLock);
			eventManager.ActionLock+=new HeroEventManager.HeroLockHandler(lockComponent.isActionLock);
			eventManager.SkillLock+=new HeroEventManager.HeroLockHandler(lockComponent.isSkillLock);
			eventManager.AllLock+=new HeroEventManager.HeroLockHandler(lockComponent.isAllLock);
			
			character=GetComponent<CharacterController>();
			if(character==null){
				Debug.LogError("CharacterController not found!");
			}
			break;
		case ControlType.REMOTE:
			break;
		}
	}
	
	/// <summary>
	/// Each item pickup shows a pickup effect lasting d_effecttime. Here a temporary property
	/// component is attached with the item value in a different init slot than ItemAddDefense uses.
	/// While attached, it is summed into calculateForce and the other calculate methods.
	/// </summary>
	public void ItemAddAttack(DropItemData item){
		Skill skill=new Skill();
		skill.type=Constrant.PickUpItem;
		skill.s_period=item.d_effecttime;
		
		skillComponent.showHeroSkilled(skill);
		
		HeroTempPropertyComponent temp=gameObject.AddComponent<HeroTempPropertyComponent>();
		temp.init(item.d_effecttime,0,item.d_itemvalue,0,0,0,string.Empty);
		
	}
	public void ItemAddDefense(DropItemData item){
		Skill skill=new Skill();
		skill.type=Constrant.PickUpItem;
		skill.s_period=item.d_effecttime;
		
		skillComponent.showHeroSkilled(skill);
		
		HeroTempPropertyComponent temp=gameObject.AddComponent<HeroTempPropertyComponent>();
		temp.init(item.d_effecttime,item.d_itemvalue,0,0,0,0,string.Empty);
	}
	/// <summary>
	/// Heals a percentage of the base HeroData blood, not of currentHero.maxBlood. Example: h_blood
	/// 500 and item value 20 give ceil(100) = 100, capped at maxBlood. The healed amount is shown
	/// as floating text.
	/// </summary>
	public void ItemAddBlood(DropItemData item){
		Skill skill=new Skill();
		skill.type=Constrant.PickUpItem;
		skill.s_period=item.d_effecttime;
		
		skillComponent.showHeroSkilled(skill);
		
		int addValue=Mathf.CeilToInt(info.h_blood*item.d_itemvalue/100f);
		blood=blood+addValue>currentHero.maxBlood?currentHero.maxBlood:blood+addValue;
		
		MenuManager.getMenuManager().showAddBloodText(myTransform.position, addValue);
		
	}
	
	/// <summary>
	/// Unlike ItemAddBlood, the magic item adds a flat amount and then clamps to maxMagic.
	/// </summary>
	public void ItemAddMagic(DropItemData item){
		Skill skill=new Skill();
		skill.type=Constrant.PickUpItem;
		skill.s_period=item.d_effecttime;
		
		skillComponent.showHeroSkilled(skill);
		
		magic+=item.d_itemvalue;
		magic=magic>currentHero.maxMagic?currentHero.maxMagic:magic;
	}
	
	/// <summary>
	/// Skill cooldowns belong to PlayingViewComponent, so the item value is handed to it by
	/// message.
	/// </summary>
	public void ItemReduceSkillTime(DropItemData item){
		Skill skill=new Skill();
		skill.type=Constrant.PickUpItem;
		skill.s_period=item.d_effecttime;
		
		skillComponent.showHeroSkilled(skill);
		
		Utility.sendMessageToObject(typeof(PlayingViewComponent),"fullAllSkill",item.d_itemvalue);

	}
	
	/// <param name="EffectName">立刻释放一个武器特效</param>
	public void setWeaponEffect(string EffectName){
		Transform tempTran=playerTransform.FindChild("Bip01/Bip01 Prop2/weapon1");
		GameObject tempObj=Resources.Load("Effects/"+EffectName) as GameObject;
		if(tempObj!=null){
			GameObject go=Instantiate(tempObj) as GameObject;
			if(go==null){
				Debug.LogError("heroComponent::init() init weaponEffect farther gameObject is erro!");
				return;
			}
			go.transform.parent=tempTran;
			go.transform.localPosition=Vector3.zero;
	        go.transform.localRotation=Quaternion.identity;
	        go.name="weaponEffect";
		} else{
			Debug.LogError("heroComponent::init() load weaponEffect preferb is erro!");
		}
		
	}
	
	/// <summary>
	/// The accessors below are registered as HeroEventManager callbacks in init and are removed in
	/// destoryHero.
	/// </summary>
	private bool playerControlAble() {
		return isControlAble;
	}
	
	private bool playerAttackAble() {
		return isCanAttack();
	}
	
	private int playerBlood() {
		return blood;
	}
	
	private int playerMaxBlood() {
		return currentHero.maxBlood;
	}
	
	private int playerMagic() {
		return magic;
	}
	
	private int playerMaxMagic() {
		return currentHero.maxMagic;
	}
	
	/// <summary>
	/// Both control types record a stop in the same way. The idle animation is skipped under an
	/// action lock so that a running attack animation is not cut off.
	/// </summary>
	private void playerStay(Vector3 point) {
		if(state==HeroState.Dieing||state==HeroState.Dead){
			return ;
		}
		
		switch(controlType) {
		case ControlType.LOCAL:
			currentData.hasSet=false;
			currentData.point=point;
			currentData.speed=Vector3.zero;
			
			break;
		case ControlType.REMOTE:
			currentData.hasSet=false;
			currentData.point=point;
			currentData.speed=Vector3.zero;
			break;
		}
		
		state=HeroState.STAY;
		
		if(!lockComponent.IsActionLock){
			animationComponent.playStayAnimation();
		}
		
		
	}
	/// <summary>
	/// Setting NONE makes Update call playerStay again on later frames, but only while the game
	/// state is still PLAYING.
	/// </summary>
	public void GameOverSetHeroState() {
		state=HeroState.NONE;
		animationComponent.playStayAnimation();
	}
	
	/// <summary>
	/// The velocity is hero speed times the given direction. A turn lock stops the hero and a
	/// moving lock limits it to a crawl of 0.02 units per second. In both locked cases state stays
	/// unchanged; only an unlocked run sets RUN.
	/// </summary>
	private void playerRun(Vector3 point,Vector3 direction){
		switch(controlType) {
		case ControlType.LOCAL:
			currentData.hasSet=false;
			currentData.point=point;
			currentData.speed=currentHero.speed*direction;
			
			if(lockComponent.IsTurnLock) {
				currentData.speed=Vector3.zero;
			} else if(lockComponent.IsMovingLock) {
				currentData.speed=currentData.speed.normalized*0.02f;
			} else {
				state=HeroState.RUN;
				if(!lockComponent.IsActionLock){
					animationComponent.playRunAnimation();
				}
			}
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Unlike playerRun, this applies the given velocity without checking any lock.
	/// </summary>
	private void playerRush(Vector3 point,Vector3 speed) {
		switch(controlType) {
		case ControlType.LOCAL:
			currentData.hasSet=false;
			currentData.point=point;
			currentData.speed=speed;
			state=HeroState.RUN;
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// The skill runs as a coroutine. The god-mode skill also knocks back every enemy in range at
	/// once.
	/// </summary>
	private void callSkill(Skill theSkill) {
		StartCoroutine(showSkill(theSkill));
		
		if(theSkill.key.Equals(Constrant.SkillGodMode)) {
			BlewOffEnemy(theSkill);
			
		}
		
	}
	
	/// <summary>
	/// Builds a zero-force AttackInfo with backRate 100, so each target takes only a knockback of
	/// s_back units. hit is very large to beat any dodge formula based on hit. Targets carrying
	/// FireHellClientComponent, and targets that are not attackable, are skipped.
	/// </summary>
	public void BlewOffEnemy(Skill theskill)
	{
		AttackInfo objectinfo=new AttackInfo();
		objectinfo.force=0;
		objectinfo.level=0;
		objectinfo.maxBlood=0;
		objectinfo.backRate=100;
		objectinfo.backRange=theskill.s_back;
		objectinfo.critRate=0;
		objectinfo.waitRate=0;
		objectinfo.hit=1000000;
		objectinfo.emenyType=string.Empty;
		objectinfo.decoration=null;
		objectinfo.weapon=null;
		objectinfo.Armor=null;
		objectinfo.objectTranform=myTransform;
		List<GameObject> objects=Utility.foundAttackEnemies(myTransform.position,theskill.s_back,Constrant.EnemyCamp);
		
		foreach(GameObject enemy in objects) {
			if(enemy!=null&&enemy.GetComponent<FireHellClientComponent>()==null) {
				MilitaryObject military=enemy.GetComponent<MilitaryObject>();
				if(military.isAttackAble) {
					military.physicalAttacked(objectinfo);
				}
			}
		}
		
	}
	
	/// <summary>
	/// Spends the magic cost, clamped at 0, and restarts magic regeneration. It blocks knockback
	/// until the skill's reported duration has passed, then hands control back through NONE.
	/// </summary>
	private IEnumerator showSkill(Skill theSkill) {
		magicRecoverPeriod=0;
		
		useMagic(theSkill.s_magiccost);
		
		isHeroWait=false;
		float delay= skillComponent.showSkill(theSkill);
		yield return new WaitForSeconds(delay);
		
		isHeroWait=true;
		state=HeroState.NONE;
	}
	
	/// <summary>
	/// Velocities of 0.01 or less leave the facing unchanged, which avoids jitter when the hero is
	/// almost still.
	/// </summary>
	private void faceMovementDirection() {
		Vector3 velocity=character.velocity;
		velocity.y=0;
		if (velocity.magnitude > 0.01f) {
			myTransform.forward = velocity.normalized;
		}
	}
	
	/// <summary>
	/// Healing is ignored once blood has reached 0, so dying heroes are not revived. The result is
	/// capped at maxBlood.
	/// </summary>
	public void addBlood(int theblood) {
		if(blood>0) {
			blood+=theblood;
			blood=blood>currentHero.maxBlood?currentHero.maxBlood:blood;
		}
	}
	public HeroSkillComponent getHeroSkillComponent() {
		return skillComponent;
	}
	
	/// <summary>
	/// Area damage with three element parts, wind, fire and electric, each scaled by the table
	/// entry for that element against the armor type. A part defaults to 1 when no entry exists.
	/// </summary>
	public void attackedWFEAOE(AttackInfo objectInfo) {
		if(SceneManager.getSceneManager().getGameState() != SceneManager.GameState.PLAYING) {
			return ;
		}
		if(blood<=0) {
			return ;
		}
		string wingPrevention="1";
		string firePrevention="1";
		string electricPrevention="1";
		
		if(Constrant.baseInfo.typeData.ContainsKey(Constrant.Type_Wind) 
			&& Constrant.baseInfo.typeData[Constrant.Type_Wind].ContainsKey(currentHero.Armor.type)) {
			wingPrevention=Constrant.baseInfo.typeData[Constrant.Type_Wind][currentHero.Armor.type];
			Debug.Log("typeDataRestraint  : "+wingPrevention);
		}
		
		if(Constrant.baseInfo.typeData.ContainsKey(Constrant.Type_Fire) 
			&& Constrant.baseInfo.typeData[Constrant.Type_Fire].ContainsKey(currentHero.Armor.type)) {
			firePrevention=Constrant.baseInfo.typeData[Constrant.Type_Fire][currentHero.Armor.type];
			Debug.Log("typeDataRestraint  : "+firePrevention);
		}
		
		if(Constrant.baseInfo.typeData.ContainsKey(Constrant.Type_Electric) 
			&& Constrant.baseInfo.typeData[Constrant.Type_Electric].ContainsKey(currentHero.Armor.type)) {
			electricPrevention=Constrant.baseInfo.typeData[Constrant.Type_Electric][currentHero.Armor.type];
			Debug.Log("typeDataRestraint  : "+electricPrevention);
		}
		
		float wingPreventionValue=float.Parse(wingPrevention, CultureInfo.InvariantCulture);
		float firePreventionValue=float.Parse(firePrevention, CultureInfo.InvariantCulture);
		float electricPreventionValue=float.Parse(electricPrevention, CultureInfo.InvariantCulture);
		
		// Defense reduces damage by p = d/(d + demagePreventArgument). Example: with defense 100
		// and an argument of 100, p = 0.5. Force 40 with all multipliers at 1 then gives 20 per
		// element, 60 in total, or ceil(90) = 90 on a crit.
		int demagePrevent=calculateDefense();
		float precent=demagePrevent*1f/(demagePrevent+Constrant.demagePreventArgument);
		int wingDemage=Mathf.CeilToInt(objectInfo.force*(1-precent)*wingPreventionValue);
		int fireDemage=Mathf.CeilToInt(objectInfo.force*(1-precent)*firePreventionValue);
		int electricDemage=Mathf.CeilToInt(objectInfo.force*(1-precent)*electricPreventionValue);
		int realDemage=electricDemage+fireDemage+wingDemage;
		// The roll runs from 1 to 100 and must be strictly below critRate. Example: critRate 10
		// crits on 9 out of 100 rolls.
		int odds=UnityEngine.Random.Range(1, 101);
		bool isCirt=false;
		if(odds<objectInfo.critRate) {
			isCirt=true;
			realDemage=Mathf.CeilToInt(realDemage*1.5f);
		}
		blood-=realDemage;
		if(isCirt) {
			MenuManager.getMenuManager().showCirtText(myTransform.position,realDemage);
		} else {
			MenuManager.getMenuManager().showAttackText(myTransform.position,realDemage);
		}
		bloodRecoverPeriod=0;
		if(blood<=0) {
			StartCoroutine(heroDie());
		} else {
			StartCoroutine(heroAttacked(objectInfo));
		}
	}
	
	/// <summary>
	/// Handles a magic hit. It ignores the hit outside play or at zero health, and in the guide
	/// force is 1. A single element multiplier is keyed by attacker type and armor type. Blood
	/// drops even in god mode, but result.demage stays 0 then.
	/// </summary>
	public override AttackResult magicAttacked(AttackInfo objectInfo) {
		AttackResult result=new AttackResult();
		if(SceneManager.getSceneManager().getGameState() != SceneManager.GameState.PLAYING) {
			result.ismiss=true;
Debug.LogError("AttackResult  : ");
			return result;
		}
		
		if(blood<=0) {
			result.ismiss=true;
			return result;
		}
		if(SceneManager.getSceneManager().isGuide){
			objectInfo.force=1;
		}
		/************处理英雄的伤害计算**********/
		string elementDemagePrevention="1";
		
		if(Constrant.baseInfo.typeData.ContainsKey(objectInfo.emenyType) 
			&& Constrant.baseInfo.typeData[objectInfo.emenyType].ContainsKey(currentHero.Armor.type)) {
			elementDemagePrevention=Constrant.baseInfo.typeData[objectInfo.emenyType][currentHero.Armor.type];
			
			Debug.Log("typeDataRestraint  : "+elementDemagePrevention);
			
		}
		float elementPreventionValue=float.Parse(elementDemagePrevention, CultureInfo.InvariantCulture);
		int demagePrevent=calculateDefense();
		float precent=demagePrevent*1f/(demagePrevent+Constrant.demagePreventArgument);
		int realDemagePrevent=Mathf.CeilToInt(objectInfo.force*(1-precent)*elementPreventionValue);
		
		int odds=UnityEngine.Random.Range(1, 101);
		bool isCirt=false;
		if(odds<objectInfo.critRate) {
			isCirt=true;
			realDemagePrevent=Mathf.CeilToInt(realDemagePrevent*1.5f);
		}
		
		blood-=realDemagePrevent;
		SceneManager.getSceneManager().addLostBlood(realDemagePrevent);
		if(!SceneManager.getSceneManager().isGod) {
			result.demage=realDemagePrevent;
		}
		
		result.iscrit=isCirt;
		if(isCirt) {
			MenuManager.getMenuManager().showCirtText(myTransform.position,realDemagePrevent);
		} else {
			MenuManager.getMenuManager().showAttackText(myTransform.position,realDemagePrevent);
		}
		Skill skill=new Skill();
		skill.type=objectInfo.emenyType;
		skill.s_period=1f;
		// Shows a one-second hit effect of the attacker's element. Every non-fatal magic hit tries
		// a knockback.
		skillComponent.showHeroSkilled(skill);
		bloodRecoverPeriod=0;
		if(blood<=0) {
			StartCoroutine(heroDie());
		}else {
			StartCoroutine(heroAttacked(objectInfo));
		}
		return result;
	}
	
	/// <summary>
	/// Handles a physical hit. The sequence is: guide adjustment, dodge roll, element multiplier,
	/// defense reduction, crit, blood loss (skipped in god mode), rebound, floating text, then
	/// knockback or death.
	/// </summary>
	public override AttackResult physicalAttacked(AttackInfo objectInfo) {
		AttackResult result=new AttackResult();
		if(SceneManager.getSceneManager().getGameState() != SceneManager.GameState.PLAYING) {
			result.ismiss=true;
			
			return result;
		}
		if(state==HeroState.Dieing||state==HeroState.Dead) {
			result.ismiss=true;
			return result;
		}
		// In the guide, each hit does 1 damage, and 0 once blood is at 1 or below.
		if(SceneManager.getSceneManager().isGuide){
			objectInfo.force=1;
			if(blood<=1) {
				objectInfo.force=0;
			}
		}
		/************处理英雄的伤害计算**********/
		int dodgePrecent=UnityEngine.Random.Range(1, 101);
		// Example: h_dodge 50 against hit 150 gives ceil(5000/200) = 25, so rolls 1 to 25 out of
		// 100 dodge.
		int realDodgeRate=calculateHeroDodgerate(objectInfo.hit);
		
		if(dodgePrecent<=realDodgeRate) {
			MenuManager.getMenuManager().showBossDodgeText(myTransform.position);
			result.ismiss=true;
			return result;
		}
		
		string elementDemagePrevention="1";
		
		if(Constrant.baseInfo.typeData.ContainsKey(objectInfo.emenyType) 
			&& Constrant.baseInfo.typeData[objectInfo.emenyType].ContainsKey(currentHero.Armor.type)) {
			elementDemagePrevention=Constrant.baseInfo.typeData[objectInfo.emenyType][currentHero.Armor.type];
		}
		float elementPreventionValue=float.Parse(elementDemagePrevention, CultureInfo.InvariantCulture);
		
		int demagePrevent=calculateDefense();
		float precent=demagePrevent*1f/(demagePrevent+Constrant.demagePreventArgument);
		int realDemagePrevent=Mathf.CeilToInt(objectInfo.force*(1-precent)*elementPreventionValue);
		
		int odds=UnityEngine.Random.Range(1, 101);
		bool isCirt=false;
		if(odds<objectInfo.critRate) {
			isCirt=true;
			realDemagePrevent=Mathf.CeilToInt(realDemagePrevent*1.5f);
		}
		AudioManager.getAudioManager().playAttackedSoundEffect(string.Empty);
		if(!SceneManager.getSceneManager().isGod) {
			blood-=realDemagePrevent;
		}
		SceneManager.getSceneManager().addLostBlood(realDemagePrevent);
		int addValue=0;
		ReboundSkillComponent rebound=GetComponent<ReboundSkillComponent>();
		if(rebound!=null){
			MilitaryObject enemy=objectInfo.objectTranform.GetComponent<MilitaryObject>();
			if(enemy!=null) {
				// Rebound returns a percentage of the damage to the attacker and lowers the
				// reported damage by the same amount. Example: 80 damage with s_effectvalue 25
				// reflects 20 and reports 60.
				addValue=Mathf.CeilToInt(realDemagePrevent*rebound.skill.s_effectvalue/100f);
				enemy.reduceObjectBlood(addValue);
				Debug.LogError("Rebound:"+addValue);
			}
		}
		result.demage=realDemagePrevent-addValue;
		if(isCirt) {
			MenuManager.getMenuManager().showCirtText(myTransform.position,realDemagePrevent);
		} else {
			MenuManager.getMenuManager().showAttackText(myTransform.position,realDemagePrevent);
		}
		Skill skill=new Skill();
		skill.type=Constrant.GameTypeRestraint_Physic;
		skill.s_period=1f;
		skillComponent.showHeroSkilled(skill);
		bloodRecoverPeriod=0;
		// A new knockback starts only if the hero is not already in the ATTACKED state.
		if(blood<=0) {
			StartCoroutine(heroDie());
		}else if(state!=HeroState.ATTACKED) {
			StartCoroutine(heroAttacked(objectInfo));
		}
		return result;
	}
	
	/// <summary>
	/// Two rolls from 1 to 100: one against backRate, which sets a knockback distance, and one
	/// against waitRate, which only staggers. Either roll makes the hero react, unless a skill has
	/// cleared isHeroWait. The body contains no yield, so it all runs inside StartCoroutine, and
	/// the all-lock over the animation period is what keeps input out.
	/// </summary>
	public IEnumerator heroAttacked(AttackInfo objectInfo){
		int sourceType=UnityEngine.Random.Range(1,101);
		float back=0f;
		bool isWait=false;
		if(sourceType<=objectInfo.backRate) {
			isWait=true;
			back=objectInfo.backRange;
		}
		
		sourceType=UnityEngine.Random.Range(1,101);
		if(sourceType<=objectInfo.waitRate) {
			isWait=true;
		}
		
		if(isWait&&isHeroWait) {
			isControlAble=false;
			
			state=HeroState.ATTACKED;
			float period=animationComponent.playAttackedAnimation();
			// The push goes away from the attacker on the ground plane, so
			// objectInfo.objectTranform must be set.
			Vector3 attrackDirection=myTransform.position-objectInfo.objectTranform.position;
			attrackDirection.y=0;
			if(back>0f) {
				attrackDirection.Normalize();
				Ray ray=new Ray(myTransform.position,attrackDirection);
				RaycastHit hit;
				// If a land-layer obstacle lies within 100 units and is closer than the knockback
				// distance, the hero stops 2 units short of the hit point rather than passing
				// through it.
				bool hitLand=Physics.Raycast (ray,out hit,100,1<<Constrant.LandLayer);
				Vector3 hitPos=hit.point-myTransform.position;
				if(!hitLand || back<hitPos.magnitude) {
					Vector3 tempVecPos=myTransform.position+ray.direction*back;
			        tempVecPos.y = 0f;
					iTween.MoveTo(gameObject,iTween.Hash("position",tempVecPos,"time",period));
				}else {
					Debug.DrawLine(myTransform.position, hit.point,Color.red,1.0f);
					Vector3 tempVecPos=hit.point-(ray.direction*2);
			        tempVecPos.y = 0f;
					iTween.MoveTo(gameObject,iTween.Hash("position",tempVecPos,"time",period));
				}
			}
			isControlAble=true;
			
			state=HeroState.NONE;
			lockComponent.addAllLock(period);
			yield break;
			
		}
		
	}
	
	/// <summary>
	/// Hides every mesh under the first descendant named "Sword". ShowHeroKnifeLight below does the
	/// reverse by re-enabling them.
	/// </summary>
	public void DisableHeroKnifeLight()///<summary>隐藏英雄武器上的刀光特效</summary>
	{
		Transform swardTransform = FindChildByName("Sword");
		foreach(Transform trans in swardTransform.GetComponentsInChildren<Transform>()) {
			if(trans==null){
				Debug.Log("DisableHeroKnifeLight find tranform is null");
				return;
			}
			else {
				MeshRenderer[] render = trans.gameObject.GetComponentsInChildren<MeshRenderer>();
				foreach (MeshRenderer meshRender in render) {
					Debug.Log ("the transform name :" + trans.name + "  render state : "+ meshRender.renderer.enabled);
					meshRender.renderer.enabled = false;
				}
			}
		}
	}
	
	public void ShowHeroKnifeLight()///<summary>显示英雄武器上的刀光特效</summary>
	{
		Transform swardTransform = FindChildByName("Sword");
		
		foreach (Transform trans in swardTransform.GetComponentsInChildren<Transform>()) {
			if(trans==null){
				Debug.Log("DisableHeroKnifeLight find tranform is null");
				return;
			}
			else {
				MeshRenderer[] render = trans.gameObject.GetComponentsInChildren<MeshRenderer>();
				foreach (MeshRenderer meshRender in render) {
					Debug.Log ("the transform name :" + trans.name + "  render state : "+ meshRender.renderer.enabled);
					meshRender.renderer.enabled = true;
				}
			}
		}
	}
	/// <summary>
	/// For each skill key, the first level entry supplies the effect name. A child object named
	/// exactly "Hero/Prefabs/&lt;effect&gt;" is destroyed if one exists.
	/// </summary>
	private void ReleaseActiveEffect()
	{
		// 遍历所有的技能，删除技能的特效
		foreach(string pair in Constrant.baseInfo.skills.Keys) 
		{
			if(!string.IsNullOrEmpty(pair))
			{
			Skill skill = (Constrant.baseInfo.skills[pair])[0];
			Transform skillEffect = FindChildByName("Hero/Prefabs/"+skill.effect);
			if(null!=skillEffect)
			{
				Destroy(skillEffect.gameObject);
			}
			}
		}
	}
	/// <summary>
	/// A linear search over this object and all its descendants. It returns the first exact name
	/// match, or null.
	/// </summary>
	private Transform FindChildByName(string childName)
	{
		Transform[] allTransform = gameObject.GetComponentsInChildren<Transform>();
		foreach(Transform trans in allTransform)
		{
			if(trans.gameObject.name == childName)
			{
				return trans;
			}
		}
		return null;
	}
	/// <summary>
	/// Dieing blocks Update, attacks and further damage, and isAttackAble stops reduceObjectBlood
	/// from starting this twice. After the death animation plus 2 seconds, the scene is told where
	/// the hero died and for which camp, and the hero is destroyed.
	/// </summary>
	private IEnumerator heroDie() {
		state=HeroState.Dieing;
		
		SceneManager.getSceneManager().heriDieing();
		
		isControlAble=false;
		
		isAttackAble=false;
		ReleaseActiveEffect();		
		
		AudioManager.getAudioManager().playSoundEffect(AudioManager.HeroDieingAudio);
		AudioManager.getAudioManager().heroaudioSource.Stop();
		float delay=animationComponent.playDieAnimation();
		yield return new WaitForSeconds(delay+2f);
		
		state=HeroState.Dead;
		SceneManager.getSceneManager().heroDied(myTransform.position,roleFootPrintComponent.camp);
		
		destoryHero();
	}
	
	/// <summary>
	/// Returns the length of the attack animation, or 0 when the attack is refused (not playing,
	/// dying, staggered, blocked by a skill component, or action-locked). Callers can use it as the
	/// time until the next input.
	/// </summary>
	private float attack() {
		if(SceneManager.getSceneManager().getGameState() != SceneManager.GameState.PLAYING) {
			return 0;
		}
		if(state==HeroState.Dieing||state==HeroState.Dead||state==HeroState.ATTACKED) {
			return 0;
		}
		if(!isCanAttack()) {
			return 0;
		}
		if(lockComponent.IsActionLock) {
			return 0;
		}
		state=HeroState.ATTACK;
		
		float attackSpeed=calculateAttackspeed();
		// Combo step examples: -1 becomes 0, 2 becomes 3, and 3 wraps to 0. Each step plays its
		// own animation and sound.
		actionIndex=actionIndex+1<=3?actionIndex+1:0;
		attackSpeed=animationComponent.playAttackAnimation(actionIndex);
			
		// Allows 1 second after the animation for the next press to continue the combo. Action,
		// movement and turning stay locked while the animation plays.
		actionRecover=attackSpeed+1f;
		lockComponent.addActionLock(attackSpeed);
		lockComponent.addMovingLock(attackSpeed);
		lockComponent.addTurnLock(attackSpeed);
		
		//处理收到伤害者的属性
		AttackInfo objectinfo=new AttackInfo();
		objectinfo.force=calculateForce(false);
		objectinfo.level=info.h_level;
		objectinfo.maxBlood=calulateLife();
		// Only the fourth swing (index 3) always knocks targets back.
		if(actionIndex==3) {
			objectinfo.backRate=100;
		} else {
			objectinfo.backRate=0;
		}
		objectinfo.backRange=info.h_backrange;
		objectinfo.critRate=calculateHeroCritRate();
		objectinfo.waitRate=calulateHeroWaitRate();
		objectinfo.hit=currentHero.hit;
		objectinfo.emenyType=currentHero.weapon.type;
		
		objectinfo.decoration=currentHero.decoration;
		objectinfo.weapon=currentHero.weapon;
		objectinfo.Armor=currentHero.Armor;
		objectinfo.objectTranform=myTransform;
		
		switch(actionIndex) {
		case 0:
			AudioManager.getAudioManager().playSoundEffect(AudioManager.HeroAttackAudio1);
			break;
		case 1:
			AudioManager.getAudioManager().playSoundEffect(AudioManager.HeroAttackAudio2);
			break;
		case 2:
			AudioManager.getAudioManager().playSoundEffect(AudioManager.HeroAttackAudio3);
			break;
		case 3:
			AudioManager.getAudioManager().playSoundEffect(AudioManager.HeroAttackAudio4);
			break;
		}
		// Damage is applied halfway through the animation.
		StartCoroutine(heroAttack(objectinfo,attackSpeed/2));
		bloodRecoverPeriod=0;
		return attackSpeed;
	}
	
	/// <summary>
	/// Stops if the game has left play or the hero has left ATTACK, RUN or STAY, for example
	/// because of a stagger or death.
	/// </summary>
	private IEnumerator heroAttack(AttackInfo objectinfo,float delay) {
				
		yield return new WaitForSeconds(delay);
		if(SceneManager.getSceneManager().state!=SceneManager.GameState.PLAYING) {
			yield break;
		}
		if(state!=HeroState.ATTACK && state!=HeroState.RUN && state!=HeroState.STAY) {
			yield break;
		}
		// The reach grows by 10% per combo step. Example: attack radius 2 reaches 2.6 on step 3.
		List<GameObject> objects=Utility.foundAttackEnemies(myTransform.position,info.h_attackradius*(1f+actionIndex*10/100f),roleFootPrintComponent.EnemyCamp);
		bool hasEnemey=false;
		float maxAngle=-2f;
		GameObject maxAngleObj=null;
		foreach(GameObject enemy in objects) {
			if(enemy!=null) {
				Vector3 forward=myTransform.forward;
				float dotValue=Vector3.Dot(forward.normalized, (enemy.transform.position-myTransform.position).normalized);
				MilitaryObject military=null;
				AttackResult result=null;
				// A dot product of at least 0.5 means the enemy lies within 60 degrees of facing,
				// and only those enemies are hit in the first pass. Every enemy is checked to find
				// the one closest to straight ahead.
				if(dotValue<0.5){
					if(dotValue>maxAngle) {
						maxAngle=dotValue;
						maxAngleObj=enemy;
					}
				} else {
					if(dotValue>maxAngle) {
						maxAngle=dotValue;
						maxAngleObj=enemy;
					}
					military=enemy.GetComponent<MilitaryObject>();
					result=military.physicalAttacked(objectinfo);
					if(!result.ismiss){
						hasEnemey=true;
					}
				}
			}
		}
		
		// If nothing was hit, the hero turns to the best-facing enemy and tries again. The second
		// pass hits enemies inside the new cone and also any enemy within 1 unit.
		if(!hasEnemey&&maxAngleObj!=null) {
			Vector3 v=new Vector3(maxAngleObj.transform.position.x,0,maxAngleObj.transform.position.z);
			myTransform.LookAt(v);
			foreach(GameObject enemy in objects) {
				if(enemy!=null) {
					Vector3 forward=myTransform.forward;
					float dotValue=Vector3.Dot(forward.normalized, (enemy.transform.position-myTransform.position).normalized);
					MilitaryObject military=null;
					AttackResult result=null;
					if(dotValue<0.5){
						if((myTransform.position-enemy.transform.position).magnitude<=1){
							military=enemy.GetComponent<MilitaryObject>();
							result=military.physicalAttacked(objectinfo);
							if(!result.ismiss){
								hasEnemey=true;
							}
							continue;
						} else {
							continue;
						}
					}
					military=enemy.GetComponent<MilitaryObject>();
					result=military.physicalAttacked(objectinfo);
					if(!result.ismiss){
							hasEnemey=true;
					}
				}
			}
		}
		
		if(actionIndex == 3) {
			cameraComponent.shake(1.6f, 0.0f);
		}
		// A swing that hits nothing ends the combo. A swing that hits while bloodthirst is active
		// heals a percentage of the attack force.
		if(!hasEnemey) {
			actionIndex=-1;
			actionRecover=0f;
		} else {
			BloodthirstySkillComponent bloodComponent=GetComponent<BloodthirstySkillComponent>();
			if(bloodComponent!=null) {
				int addValue=Mathf.CeilToInt(objectinfo.force*bloodComponent.skill.s_effectvalue/100f);
				addBlood(addValue);
			}
		}
		// Waits the second half of the animation, so state stays ATTACK until the animation ends.
		yield return new WaitForSeconds(delay+0.01f);
		state=HeroState.NONE;
	}
	//销毁英雄
	private void destoryHero() {
		switch(controlType) {
		case ControlType.LOCAL:
			//玩家操作触发的事件
			eventManager.PlayerCallSkill-=new HeroEventManager.CallSkillEventHandler(callSkill);
			eventManager.PlayerAttack-=new HeroEventManager.AttackEventHandler(attack);
			eventManager.PlayerStay-=new HeroEventManager.StayEventHandler(playerStay);
			eventManager.PlayerRun-=new HeroEventManager.RunEventHandler(playerRun);
			//玩家状态触发的事件
			eventManager.heroControlAble-=new HeroEventManager.HeroControlAbleHandler(playerControlAble);
			eventManager.heroAttackAble-=new HeroEventManager.HeroAttackAbleHandler(playerAttackAble);
			eventManager.HeroMagic-=new HeroEventManager.HeroMagicEventHandler(playerMagic);
			eventManager.HeroMaxMagic-=new HeroEventManager.HeroMaxMagicEventHandler(playerMaxMagic);
			eventManager.HeroBlood-=new HeroEventManager.HeroBloodEventHandler(playerBlood);
			eventManager.HeroMaxBlood-=new HeroEventManager.HeroMaxBloodEventHandler(playerMaxBlood);
			
			eventManager.MoveLock-=new HeroEventManager.HeroLockHandler(lockComponent.isMoveLock);
			eventManager.TurnLock-=new HeroEventManager.HeroLockHandler(lockComponent.isTurnLock);
			eventManager.ActionLock-=new HeroEventManager.HeroLockHandler(lockComponent.isActionLock);
			eventManager.SkillLock-=new HeroEventManager.HeroLockHandler(lockComponent.isSkillLock);
			eventManager.AllLock-=new HeroEventManager.HeroLockHandler(lockComponent.isAllLock);
			
			break;
		case ControlType.REMOTE:
			break;
		}
		
		if(GetComponent<NavigationAgentComponent>()!=null) {
			GetComponent<NavigationAgentComponent>().CancelActiveRequest();
		}
		
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Resets health to the base HeroData value, not to currentHero.maxBlood.
	/// </summary>
	public void fullBlood() {
		blood=info.h_blood;
	}
	
	public override void victory() {
		faceCamera();
		animationComponent.playVictoryAnimation();
		
	}
	
	/// <summary>
	/// The defeat pose reuses the death animation while facing the camera.
	/// </summary>
	public override void faild() {
		faceCamera();
		animationComponent.playDieAnimation();
	}
	
	public override void normal() {
		playerStay(myTransform.position);
	}
	
	private void faceCamera() {
		Vector3 direction=Camera.mainCamera.transform.position-myTransform.position;
		direction.y=0;
		myTransform.forward=direction.normalized;
	}
	
	/// <summary>
	/// Buffs and armorRate are percentages added on top of base defense. Example: defense 200,
	/// buffs of 10 and 20, and armorRate 10 give ceil(200 * 1.4) = 280.
	/// </summary>
	public int calculateDefense() {
		HeroTempPropertyComponent[] segs=GetComponents<HeroTempPropertyComponent>();
		int addValue=0;
		foreach(HeroTempPropertyComponent temp in segs) {
			addValue+=temp.defense;
		}
		
		int reValue=Mathf.CeilToInt(currentHero.defense*(1+addValue/100f+currentHero.armorRate/100f));
		
		return reValue;
	}

    /// <summary>
    /// Scales the commanded velocity by the summed speed buff. Example: +50 moves 1.5 times as
    /// fast. The vertical part is dropped.
    /// </summary>
    public Vector3 calculateMoveSpeedVector() {
		HeroTempPropertyComponent[] segs=GetComponents<HeroTempPropertyComponent>();
		int addValue=0;
		foreach(HeroTempPropertyComponent temp in segs) {
			addValue+=temp.speed;
		}
        Vector3 totalspeed = currentData.speed * (1.0f + addValue / 100.0f);
        totalspeed.y = 0.0f;
		return totalspeed;
	}
	
	public int calulateLife() {
		int reValue=Mathf.CeilToInt(currentHero.maxBlood*(1f+currentHero.bloodRate/100f));
		return reValue;
	}
	
	/// <summary>
	/// Example: force 100 with buffs totaling 20 and attackRate 10 gives 130. Buffs totaling -150
	/// or less would go negative and are clamped to 0. The isCirt argument is not read.
	/// </summary>
	public int calculateForce(bool isCirt) {
		int reValue=0;
		HeroTempPropertyComponent[] segs=GetComponents<HeroTempPropertyComponent>();
		int addValue=0;
		foreach(HeroTempPropertyComponent temp in segs) {
			addValue+=temp.force;
		}
		reValue=Mathf.CeilToInt(currentHero.force*(1+addValue/100f+currentHero.attackRate/100f));
	
		reValue=reValue>0?reValue:0;
		
		return reValue;
	}
	
	/// <summary>
	/// The result lies between 0 and 100 and shrinks as the attacker's hit grows. physicalAttacked
	/// uses it as a percentage.
	/// </summary>
	public int calculateHeroDodgerate(int hit) {
		int realDodgeRate=0;
		realDodgeRate=Mathf.CeilToInt(info.h_dodge*100f/(info.h_dodge+hit));
		return realDodgeRate;
	}
	
	/// <summary>
	/// Crit buffs add percentage points rather than a percentage of the base.
	/// </summary>
	public int calculateHeroCritRate() {
		HeroTempPropertyComponent[] segs=GetComponents<HeroTempPropertyComponent>();
		int addValue=0;
		foreach(HeroTempPropertyComponent temp in segs) {
			addValue+=temp.cirt;
		}
		return Mathf.CeilToInt(currentHero.critRate+addValue);
	}

	public int calulateHeroBackRate(){
		return Mathf.CeilToInt(currentHero.backRate);
	}
	
	public float calulateHeroWaitRate() {
		return 100;
	}
	
	/// <summary>
	/// The default multiplier comes from a fixed table entry that is read without a key check. A
	/// weapon-type-against-enemy-type entry replaces it if one exists. Example: level ratio 10/5 =
	/// 2, plus force 100 * (0.3 / 0.5) = 60 from e_level 3 and demagePrevent 50, gives 62 * 0.2 =
	/// 12.4, rounded up to 13.
	/// </summary>
	public override int getBaseAttrack(AttackInfo isAttrack) {
		int demage=0;
		string elementPrevention=Constrant.baseInfo.typeData[Constrant.GameTypeRestraint_Wing][Constrant.GameTypeRestraint_Dark];
		
		if(Constrant.baseInfo.typeData.ContainsKey(currentHero.weapon.type) 
			&& Constrant.baseInfo.typeData[currentHero.weapon.type].ContainsKey(isAttrack.emenyType)) {
			elementPrevention=Constrant.baseInfo.typeData[currentHero.weapon.type][isAttrack.emenyType];
		}
		
		float rateSubElement=float.Parse(elementPrevention, CultureInfo.InvariantCulture);
		demage=Mathf.CeilToInt((info.h_level*1f/isAttrack.level+info.h_force*(currentHero.weapon.e_level*0.1f/(isAttrack.demagePrevent/100f)))*0.2f*rateSubElement);
		return demage;
	}
	
///<summary>获取玩家的减免伤害</summary>
	public override int getDemagePrevent() {
		int reValue=0;
		int temp=calculateDefense();
		reValue=Mathf.CeilToInt(temp*1f/(temp+Constrant.demagePreventArgument));
		return reValue;
	}
	
	public int getHeroBloodInfo() {
		return currentHero.maxBlood;
	}
	
	/// <summary>
	/// Only positive amounts apply. Death starts only below zero and only while the hero is still
	/// attackable, because heroDie clears isAttackAble.
	/// </summary>
	public override void reduceObjectBlood(int reduceblood) {
		if(reduceblood>0) {
			blood-=reduceblood;
			MenuManager.getMenuManager().showSkillDemageText(myTransform.position,reduceblood);
			if(blood<0&&isAttackAble) {
				StartCoroutine(heroDie());
			}
		}
	}
	
	///<summary> 
	///计算攻击速度
	/// </summary>
	public float calculateAttackspeed() {
		float reValue=0.0f;
		HeroTempPropertyComponent[] segs=GetComponents<HeroTempPropertyComponent>();
		int addValue=0;
		foreach(HeroTempPropertyComponent temp in segs) {
			addValue+=temp.speed;
		}
		reValue=1f-((float)addValue/100)+0.1f*UnityEngine.Random.Range(-1,2);
		reValue=reValue>0f?reValue:0.3f;
		return reValue;
	}

	///<summary>英雄魔力检测<summary>
	public bool hasEnoughMagic(int target) {
		if(magic>=target) {
			return true;
		}
		return false;
	}
	
	///<summary>英雄释放技能</summary>
	private void useMagic(int usedCount) {
		magic=magic-usedCount>0?magic-usedCount:0;
	}
	
	///<summary>获取英雄血量的比例</summary>
	private float getBloodPercent() {
		return blood*1.0f/currentHero.maxBlood;
	}

	///<summary>获取英雄魔法的比例</summary>
	private float getMagicPercent() {
		return magic*1.0f/currentHero.maxMagic;
	}
	
	/// <summary>
	/// An active whirlwind or arrow-electricity skill component blocks running, and isCanStay and
	/// isCanAttack below use the same test.
	/// </summary>
	public bool isCanRun() {
		if(GetComponent<WhirlwindSkillComponent>()!=null||GetComponent<ArrowElectricitySkillComponent>()!=null) {
			return false;
		}
		return true;
	}
	
	public bool isCanStay() {
		if(GetComponent<WhirlwindSkillComponent>()!=null||GetComponent<ArrowElectricitySkillComponent>()!=null) {
			return false;
		}
		return true;
	}
	
	public bool isCanAttack() {
		if(GetComponent<WhirlwindSkillComponent>()!=null||GetComponent<ArrowElectricitySkillComponent>()!=null) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Undoes loadGodModeHero: it destroys the god-mode body, shows the stored normal body again,
	/// and rebinds animations to it. It relies on loadGodModeHero having set normalHero.
	/// </summary>
	public IEnumerator returnToNormalHero() {
		Destroy(playerTransform.gameObject);
		playerTransform = normalHero;
		playerTransform.gameObject.SetActive(true);
		animationComponent.init(playerTransform);
		yield return 1;
	}

	/// <summary>
	/// Swaps in the god-mode body. The current body is hidden and stored in normalHero rather than
	/// destroyed, and animations are rebound to the new model.
	/// </summary>
	public IEnumerator loadGodModeHero() {
		string assetName = "a100.Asset";
		GameObject heroObj = null;
		AssetBundle assetBundle = AssetsManager.getAssetsManager().getAsset(assetName);
		if (assetBundle != null && assetBundle.mainAsset!=null) {
			heroObj = Instantiate(assetBundle.mainAsset) as GameObject;
		}
		heroObj.transform.parent = transform;
		heroObj.transform.localPosition = Vector3.zero;
		heroObj.transform.localRotation = Quaternion.identity;
		heroObj.name="Hero";

		normalHero = playerTransform;
		normalHero.gameObject.SetActive(false);

		playerTransform = heroObj.transform;
		animationComponent.init(playerTransform);
		yield return 1;
	}
}
