/*
 * Drives the legacy Animation component on a child named "body": each public method first finds
 * that child lazily, then starts, stops or queries named clips on it. The play methods mostly
 * return the clip length in seconds so callers can time what follows. They return 0 when the child
 * is missing or the clip was already running. Clip names live in private fields, with attack and
 * hit clips held in arrays so one can be picked at random. The only state kept is the cached
 * transform, so the methods may be called in any order.
 */
using UnityEngine;

public class SoldierAnimationComponent : MonoBehaviour {
	
	/// <summary>
	/// Set by initPlayerTransform; it stays null while no "body" child exists, so every call
	/// retries the lookup.
	/// </summary>
	private Transform playerTransform;
	
	private string StayAnimationName = "Stay";
	private string RunAnimationName = "Run";
	
	/// <summary>
	/// These are the candidates for playAttackAnimation, and the other attack methods check every
	/// entry, so a new attack clip only needs adding here.
	/// </summary>
	private string[] AttackAnimationName = {"Attack1", "Attack2"};
	
	private string DieAnimationName = "Die";
	/// <summary>
	/// Victory reuses the "Stay" clip, but playVictoryAnimation loops it while playStayAnimation
	/// plays it once.
	/// </summary>
	private string VictoryAnimationName = "Stay";
	
	private string[] AttackedAnimationName = {"Attacked1"};
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Transform.Find with a plain name searches only direct children, so a deeper "body" is not
	/// found.
	/// </summary>
	void initPlayerTransform(){
		playerTransform = transform.Find("body");
	}
	
	/// <summary>
	/// 播放闲置动画
	///  返回动画时间
	/// </summary>
	public float playStayAnimation(){		
		// Every public method repeats this lookup-then-check pair, so it works even when called
		// before any other method has cached the child.
		if(playerTransform == null){ initPlayerTransform(); }
		
		if(playerTransform == null) {
			return 0;
		}
		
		if(!playerTransform.animation.IsPlaying(StayAnimationName)){
			playerTransform.animation[StayAnimationName].wrapMode = WrapMode.Once;
			playerTransform.animation.Play(StayAnimationName);
			
			// The full length is returned only when playback starts here; a clip already playing
			// yields 0, the same value as a missing body.
			return playerTransform.animation[StayAnimationName].length;
		}
		
		return 0;
	}
	
	/// <summary>
	/// 停止某个动画
	/// </summary>
	public bool stopAnimation(string animationName){
		bool stopedAnimation = false;
		
		if(playerTransform == null){ initPlayerTransform(); }
		
		if(playerTransform == null) {
			return false;
		}
		
		// Checking the state first avoids indexing an unknown name further; the method returns
		// true only if something was actually stopped.
		if(playerTransform.animation[animationName] != null && playerTransform.animation.IsPlaying(animationName)) {
			playerTransform.animation.Stop(animationName);
			
			stopedAnimation = true;
		}
		
		return stopedAnimation;
	}
	
	/// <summary>
	/// 检测某个动画播放时间
	/// </summary>
	public float checkAnimationTimeLength(string animationName){
		float length = 0f;
		
		if(playerTransform == null){ initPlayerTransform(); }
		
		if(playerTransform == null) {
			return length;
		}
		
		if(playerTransform.animation[animationName] != null) {
			length = playerTransform.animation[animationName].length;
		}
		
		return length;
	}
	
	/// <summary>
	/// 播放奔跑动画
	/// </summary>
	public float playRunAnimation() {
		if(playerTransform == null){ initPlayerTransform(); }
		
		if(playerTransform == null) {
			return 0;
		}
		
		if(!playerTransform.animation.IsPlaying(RunAnimationName)) {
			playerTransform.animation[RunAnimationName].wrapMode = WrapMode.Loop;
			playerTransform.animation.Play(RunAnimationName);
			
			return playerTransform.animation[RunAnimationName].length;
		}
		
		return 0;
	}
	
	/// <summary>
	/// 攻击动画是否正在播放
	/// </summary>
	public bool isAttackAnimationPlaying(){
		if(playerTransform == null){ initPlayerTransform(); }
		
		if(playerTransform == null) {
			return false;
		}
		
		foreach(string name in AttackAnimationName){
			if(playerTransform.animation.IsPlaying(name)) {
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// 停止攻击动画
	/// </summary>
	public void stopAttrackAnimation(){
		if(playerTransform == null){ initPlayerTransform(); }
		
		if(playerTransform == null) {
			return;
		}
		
		foreach(string name in AttackAnimationName){
			if(playerTransform.animation.IsPlaying(name)) {
				playerTransform.animation.Stop(name);
			}
		}
	}
	
	/// <summary>
	/// 停止除了死亡动画外所有的动画
	/// </summary>
	public bool StopAllAnimatinBesidesDie(){
		// Stops each attack, hit, run and stay clip that is playing, leaving the die clip and any
		// other clip alone; returns true if at least one was stopped.
		bool stopped = false;
		
		if(playerTransform == null){ initPlayerTransform(); }
		
		if(playerTransform == null) {
			return stopped;
		}
		
		foreach(string name in AttackAnimationName){
			if(playerTransform.animation.IsPlaying(name)) {
				playerTransform.animation.Stop(name);
				stopped = true;
			}
		}
		
		foreach(string name in AttackedAnimationName){
			if(playerTransform.animation.IsPlaying(name)) {
				playerTransform.animation.Stop(name);
				stopped = true;
			}
		}
		
		if(playerTransform.animation.IsPlaying(RunAnimationName)) {
			playerTransform.animation.Stop(RunAnimationName);
			stopped = true;
		}
		
		if(playerTransform.animation.IsPlaying(StayAnimationName)) {
			playerTransform.animation.Stop(StayAnimationName);
			stopped = true;
		}
		
		return stopped;
	}
	
	/// <summary>
	/// 播放指定的动画
	/// </summary>
	public float playAnimationByName(string actionName, WrapMode mode) {
		float length = 0;
		
		if(playerTransform == null){ initPlayerTransform(); }
		
		if(playerTransform == null) {
			return length;
		}
		
		if(playerTransform.animation[actionName] != null) {
			// Unlike the fixed play methods, this returns the length even when the clip was
			// already playing, and 0 only when the clip or the body is missing.
			length = playerTransform.animation[actionName].length;
			
			if(!playerTransform.animation.IsPlaying(actionName)) {
				
				string animationName = actionName;
				
				playerTransform.animation[animationName].wrapMode = mode;
				// Normal speed, so the clip lasts the length that is returned.
				playerTransform.animation[animationName].speed = 1f;
				playerTransform.animation.Play(animationName);
			}
		}
		
		return length;
	}
	
	/// <summary>
	/// 播放攻击动画 Attack1 || Attack2
	/// period 时间间隔单位 秒
	/// </summary>
	public void playAttackAnimation(float period){
		if(playerTransform == null){ initPlayerTransform(); }
		
		if(playerTransform == null) {
			return;
		}
		
		// An attack already under way is left to finish, so repeated calls during one attack don't
		// restart it.
		foreach(string name in AttackAnimationName){
			if(playerTransform.animation.IsPlaying(name)) {
				return;
			}
		}
		
		// The integer Random.Range excludes its upper bound, so with two names the index is 0 or
		// 1.
		string animationName = AttackAnimationName[Random.Range(0, AttackAnimationName.Length)];
		playerTransform.animation[animationName].wrapMode = WrapMode.Once;
		if(period > 0.01f){
			// Scales the speed so one pass takes period seconds: a 2 s clip with period 0.5 gets
			// speed 4 and finishes in 0.5 s.
			playerTransform.animation[animationName].speed = playerTransform.animation[animationName].length / period;
		}
		else{
			// For a period of 0.01 or below, speed equals the length, so the clip plays in about 1
			// second whatever its length.
			playerTransform.animation[animationName].speed = playerTransform.animation[animationName].length; 
		}
		
		playerTransform.animation.Play(animationName);
	}
	
	/// <summary>
	/// 播放受到攻击动画 Attacked1 || Attacked2
	/// </summary>
	public float playAttackedAnimation(){
		if(playerTransform == null){ initPlayerTransform(); }
		
		if(playerTransform == null) {
			return 0;
		}
		
		// If any hit clip is already playing, the method returns 0 without restarting it.
		foreach(string name in AttackedAnimationName){
			if(playerTransform.animation.IsPlaying(name)) {
				return 0;			
			}
		}
		
		// The array has one entry, so the pick is always "Attacked1".
		string animationName = AttackedAnimationName[Random.Range(0, AttackedAnimationName.Length)];
		playerTransform.animation[animationName].wrapMode = WrapMode.Once;
		playerTransform.animation.Play(animationName);
		
		return playerTransform.animation[animationName].length;
	}
	
	/// <summary>
	/// 播放胜利动画
	/// </summary>
	public float playVictoryAnimation(){
		if(playerTransform == null){ initPlayerTransform(); }
		
		if(playerTransform == null) {
			return 0;
		}
		
		if(!playerTransform.animation.IsPlaying(VictoryAnimationName)) {
			playerTransform.animation[VictoryAnimationName].wrapMode = WrapMode.Loop;
			playerTransform.animation.Play(VictoryAnimationName);
			
			return playerTransform.animation[VictoryAnimationName].length;
		}
		
		return 0;
	}
	
	/// <summary>
	/// 播放死亡动画
	/// </summary>
	public float playDieAnimation(){
		if(playerTransform == null){ initPlayerTransform(); }
		
		if(playerTransform == null) {
			return 0;
		}
		
		// Once mode makes the die clip stop after one pass, and StopAllAnimatinBesidesDie never
		// stops it.
		if(!playerTransform.animation.IsPlaying(DieAnimationName)) {
			playerTransform.animation[DieAnimationName].wrapMode = WrapMode.Once;
			playerTransform.animation.Play(DieAnimationName);
			
			return playerTransform.animation[DieAnimationName].length;
		}
		
		return 0;
	}
}
