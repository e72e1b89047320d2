/*
 * Keeps four independent countdown timers, one per lock kind (move, turn, skill, action), in a
 * dictionary filled by Start. Update subtracts the frame time from each positive timer, but only
 * while the scene manager reports PLAYING, so locks freeze in any other state. A lock holds while
 * its timer is above 0; the add methods extend a timer and the clear methods zero it.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroLockComponent : MonoBehaviour {
	
	private HeroEventManager eventManager=null;
	private Dictionary<HeroLock,float> locks=new Dictionary<HeroLock, float>();
	private enum HeroLock{
		MOVE,TURN,SKILL,ACTION
	}
	
	// Use this for initialization
	void Start () {
		locks.Add(HeroLock.MOVE, 0);
		locks.Add(HeroLock.ACTION, 0);
		locks.Add(HeroLock.SKILL, 0);
		locks.Add(HeroLock.TURN, 0);
	}
	
	// Update is called once per frame
	void Update () {
		
		if(SceneManager.getSceneManager().state != SceneManager.GameState.PLAYING){
			return;
		}
		// A timer can end slightly below 0, e.g. 0.01 left minus a 0.016 frame gives -0.006. It
		// then stops changing and still reads as unlocked.
		if(locks[HeroLock.MOVE] > 0){
			locks[HeroLock.MOVE] = locks[HeroLock.MOVE] - Time.deltaTime;
		}
		if(locks[HeroLock.ACTION] > 0 ){
			locks[HeroLock.ACTION] = locks[HeroLock.ACTION] - Time.deltaTime;
		}
		if(locks[HeroLock.SKILL] > 0 ){
			locks[HeroLock.SKILL] = locks[HeroLock.SKILL] - Time.deltaTime;
		}
		if(locks[HeroLock.TURN] > 0 ){
			locks[HeroLock.TURN] = locks[HeroLock.TURN] - Time.deltaTime;
		}		
	}
	
	/// <summary>
	/// Keeps the larger of the remaining and requested time, so a shorter lock never cuts a longer
	/// one short: with 1.2 left, addMovingLock(0.5) leaves 1.2. Calling before Start throws,
	/// because the read finds no key.
	/// </summary>
	public void addMovingLock(float period){
		locks[HeroLock.MOVE] = locks[HeroLock.MOVE] > period ? locks[HeroLock.MOVE]:period;
	}
	
	public void addTurnLock(float period){
		locks[HeroLock.TURN] = locks[HeroLock.TURN] > period ? locks[HeroLock.TURN]:period;
	}
	
	public void addSkillLock(float period){
		locks[HeroLock.SKILL] = locks[HeroLock.SKILL] > period ? locks[HeroLock.SKILL]:period;
	}
	
	public void addActionLock(float period){
		locks[HeroLock.ACTION] = locks[HeroLock.ACTION] > period ? locks[HeroLock.ACTION]:period;
	}
	
	public void addAllLock(float period){
		addMovingLock (period);
		addTurnLock (period);
		addSkillLock (period);
		addActionLock (period);
	}
	
	public bool IsMovingLock {
		get { return locks[HeroLock.MOVE] > 0; }
	}
	
	public bool IsTurnLock {
		get { return locks[HeroLock.TURN] > 0; }
	}
	
	public bool IsSkillLock {
		get { return locks[HeroLock.SKILL] > 0; }
	}
	
	public bool IsActionLock {
		get { return locks[HeroLock.ACTION] > 0; }
	}
	
	public bool isMoveLock(){
		return IsMovingLock;
	}
	public bool isActionLock(){
		return IsActionLock;
	}
	public bool isTurnLock(){
		return IsTurnLock;
	}
	public bool isSkillLock(){
		return IsSkillLock;
	}
	
	/// <summary>
	/// True only when all four locks are active at once, not when any one is.
	/// </summary>
	public bool isAllLock (){
		return IsSkillLock && IsMovingLock && IsActionLock && IsTurnLock;
	}
	/// <summary>
	/// These set the timer to 0, which releases the lock at once.
	/// </summary>
	public void ClearSkillLock(){
		locks[HeroLock.SKILL] = 0;	
	}
	public void ClearActionLock(){
		locks[HeroLock.ACTION] = 0;
	}
	public void ClearMoveLock(){
		locks[HeroLock.MOVE] = 0;
	}	
	public void ClearTurnLock(){
		locks[HeroLock.TURN] = 0;
	}
	public void ClearAllLock(){
		ClearActionLock ();ClearSkillLock ();ClearMoveLock ();ClearTurnLock ();
	}
	
}
