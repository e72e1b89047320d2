/*
 * Acts as a hub between callers and whatever components attach handlers. Each action (skill call,
 * stay, run, attack) has separate player, auto and remote event slots, and each query (state,
 * control, attack ability, locks, blood, magic) has one slot. The public methods invoke the
 * matching event only when a handler is attached. Otherwise they do nothing or return a fallback
 * of NONE, false or 0. Start and Update are empty, so nothing happens unless callers invoke these
 * methods.
 */
using UnityEngine;

public class HeroEventManager : MonoBehaviour {

	public delegate void CallSkillEventHandler(Skill theSkill);
	
	//PlayCallSkill/AutoCallSkill/RemoteCallSkill 三选一,对应不同的函数

	public event CallSkillEventHandler PlayerCallSkill = null;

	public event CallSkillEventHandler AutoCallSkill = null;

	public event CallSkillEventHandler RemoteCallSkill = null; //it's replay

	public delegate void StayEventHandler(Vector3 point);
	
	//PlayStay/AutoStay/RemoteStay 三选一,对应不同的函数
	
	public event StayEventHandler PlayerStay = null;
	
	public event StayEventHandler AutoStay = null;
	
	public event StayEventHandler RemoteStay = null; //it's replay

	public delegate void RunEventHandler(Vector3 point, Vector3 speed);
	
	//PlayRun/AutoRun/RemoteRun 三选一,对应不同的函数
	
	public event RunEventHandler PlayerRun = null;
	
	public event RunEventHandler AutoRun = null;
	
	public event RunEventHandler RemoteRun = null; //it's replay

	public delegate float AttackEventHandler();
	
	//PlayAttack/AutoAttack/RemoteAttack 三选一,对应不同的函数
	
	public event AttackEventHandler PlayerAttack = null;
	
	public event AttackEventHandler AutoAttack = null;
	
	public event AttackEventHandler RemoteAttack = null; //it's replay

	/// <summary>
	/// The state query falls back to HeroComponent.HeroState.NONE when nothing answers, so callers
	/// see NONE both for an unattached hero and for a real NONE state.
	/// </summary>
	public delegate HeroComponent.HeroState HeroStateHandler();

	
	public event HeroStateHandler heroState = null;


	public delegate bool HeroControlAbleHandler();

	public event HeroControlAbleHandler heroControlAble = null;

	public delegate bool HeroAttackAbleHandler();
	
	public event HeroAttackAbleHandler heroAttackAble = null;
	
	/// <summary>
	/// With several handlers on one of these bool or int events, C# multicast invocation runs all
	/// of them and returns only the last one's result.
	/// </summary>
	public delegate bool HeroLockHandler();
	
	public event HeroLockHandler MoveLock = null;
	
	public event HeroLockHandler TurnLock = null;
	
	public event HeroLockHandler ActionLock = null;
	
	public event HeroLockHandler SkillLock = null;
	
	public event HeroLockHandler AllLock = null;



	/// <summary>
	/// Blood and magic queries read 0 without a handler, which a caller cannot tell apart from a
	/// real value of 0.
	/// </summary>
	public delegate int	HeroBloodEventHandler();
	
	public event HeroBloodEventHandler HeroBlood = null;
	
	public delegate int HeroMaxBloodEventHandler();
	
	public event HeroMaxBloodEventHandler HeroMaxBlood = null;
	
	public delegate int HeroMagicEventHandler();
	
	public event HeroMagicEventHandler HeroMagic = null;
	
	public delegate int HeroMaxMagicEventHandler();
	
	public event HeroMaxMagicEventHandler HeroMaxMagic = null;





	void Start () {
	}

	void Update () {
	}
	
	public HeroComponent.HeroState HeroState(){
		if (heroState != null) {
			return heroState ();
		}
		return HeroComponent.HeroState.NONE;
	}

	/// <summary>
	/// The ability and lock checks below default to false with no handler, so an unattached hero
	/// counts as neither controllable nor locked.
	/// </summary>
	public bool isHeroControlAble(){
		if (heroControlAble != null) {
			return heroControlAble();
		}
		return false;
	}

	public bool isHeroAttackAble(){
		if (heroAttackAble != null) {
			return heroAttackAble();
		}
		return false;
	}
	
	public bool isHeroMoveLock(){
		if (MoveLock != null) {
			return MoveLock();
		}
		return false;
	}
	
	public bool isHeroTurnLock(){
		if (TurnLock != null) {
			return TurnLock();
		}
		return false;
	}	
	
	public bool isHeroActionLock(){
		if (ActionLock != null) {
			return ActionLock();
		}
		return false;
	}
	
	public bool isHeroSkillLock(){
		if (SkillLock != null) {
			return SkillLock();
		}
		return false;
	}
	
	public bool isHeroAllLock(){
		if (AllLock != null) {
			return AllLock();
		}
		return false;
	}





	public int getHeroBlood(){
		if (HeroBlood != null) {

			return HeroBlood();
		}
		return 0;
	}
	
	public int getHeroMaxBlood(){
		if (HeroMaxBlood != null) {
			return HeroMaxBlood();
		}
		return 0;
	}
	
	public int getHeroMagic(){
		if (HeroMagic != null) {
			return HeroMagic();
		}
		return 0;
	}
	
	public int getHeroMaxMagic(){
		if (HeroMaxMagic != null) {
			return HeroMaxMagic();
		}
		return 0;
	}
	
	
	
	

	/// <summary>
	/// Skill, stay and run dispatchers return nothing. With no subscriber the call is silently
	/// dropped, and with several subscribers each one runs in subscription order.
	/// </summary>
	public void dealPlayerCallSkill(Skill skill){
		if (PlayerCallSkill != null) {
			PlayerCallSkill(skill);
		}
	}
	
	public void dealAutoCallSkill(Skill skill){
		if (AutoCallSkill != null) {
			AutoCallSkill(skill);
		}
	}
	
	public void dealRemoteCallSkill(Skill skill){
		if (RemoteCallSkill != null) {
			RemoteCallSkill (skill);
		}
	}

	
	public void dealPlayerStayEvent(Vector3 point)
	{
		if (PlayerStay != null) 
		{
			PlayerStay(point);
		}
	}
	
	public void dealAutoStayEvent(Vector3 point)
	{
		if (AutoStay != null) 
		{
			AutoStay(point);
		}
	}
	
	public void dealRemoteStayEvent(Vector3 point)
	{
		if (RemoteStay != null) 
		{
			RemoteStay(point);
		}
	}
	




	/// <summary>
	/// Only the player run path reports a missing handler, through Debug.LogError; the auto and
	/// remote run paths stay silent like the rest.
	/// </summary>
	public void dealPlayerRunEvent(Vector3 point, Vector3 speed)
	{
		if (PlayerRun != null) 
		{
			PlayerRun(point, speed);
		}
		else{
			Debug.LogError("PlayerRun is null Cancel!");
		}
	}
	
	public void dealAutoRunEvent(Vector3 point, Vector3 speed)
	{
		if (AutoRun != null) 
		{
			AutoRun(point, speed);
		}
	}
	
	public void dealRemoteRunEvent(Vector3 point, Vector3 speed)
	{
		if (RemoteRun != null) 
		{
			RemoteRun(point, speed);
		}
	}


	/// <summary>
	/// Like the other queries these read 0 when no attack handler is attached. With several
	/// handlers attached, only the last one's
	/// return value comes back.
	/// </summary>
	public float dealPlayerAttack(){
		if (PlayerAttack != null) {
			return PlayerAttack();
		}
		return 0f;
	}
	
	public float dealAutoAttack(){
		if (AutoAttack != null) {
			return AutoAttack();
		}
		return 0f;
	}
	
	public float dealRemoteAttack(){
		if (RemoteAttack != null) {
			return RemoteAttack();
		}
		return 0f;
	}

}
