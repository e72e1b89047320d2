/*
 * Flies a chain projectile and, when it reaches a hero, drags that hero toward the enemy that cast
 * it. init records the caster's position, the soldier Transform and the EnemySkillMagicChain whose
 * isNoArrow and isSkill flags report the outcome. A hero hit sets both flags; a miss sets only
 * isNoArrow. Units within 2 units that lack a HeroComponent are flown through.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MagicChainComponent : MonoBehaviour {
	private float margDistance = 2f;
	private Transform myTransform;
	private float speed;
	private int force;
	private Vector3 direction;
	private Transform heroTransform;
	private EnemyData enemyInfo;
	private Vector3 mEnemyPosition;
	private EnemySkillMagicChain mMagicChain;
	private Transform soliderTranform;
	
	// Use this for initialization
	void Start () {
		myTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		myTransform.forward = direction;
		myTransform.Translate(direction * speed * Time.deltaTime,Space.World);
		
		//增加与人的碰撞检查
		Vector3 pos = myTransform.position;
		pos.y = 0;

		//检查碰撞
		List<GameObject> enemies = Utility.foundAttackEnemies(pos,2f,Constrant.LocalCamp);
		foreach(GameObject enemy in enemies){
			MilitaryObject mo = enemy.GetComponent<MilitaryObject>();
			if(mo != null){
				if(mo.GetComponent<HeroComponent>() != null){
					Vector3 heroposition = new Vector3(0,0,0);
					// The hero is placed margDistance units from the caster along the
					// caster-to-hero line; for example, a caster at (0,0,0) and a hero at (10,0,0)
					// give (2,0,0).
					Vector3 tmpdirection3 = (mo.transform.position - mEnemyPosition).normalized;
					Vector3 tmpdirection5 = tmpdirection3 * margDistance;
					heroposition = tmpdirection5 + mEnemyPosition;
					// StartCoroutine runs attactTarget up to its first yield at once, so the
					// iTween move is issued before this object is destroyed.
					StartCoroutine(attactTarget(mo.gameObject,heroposition));					
					mMagicChain.isNoArrow = true;
					mMagicChain.isSkill = true ;
					Destroy(gameObject);
					return;
				}
			}
		}
		if(Vector3.Distance(mEnemyPosition,myTransform.position) > 30f){
			mMagicChain.isNoArrow = true;
			Destroy(gameObject);
		}
		//箭头落到地面删除
		if(myTransform.position.y < -1)
		{
			mMagicChain.isNoArrow = true;
			Destroy(gameObject);
		}
	}
	
	public IEnumerator callBackLanderlySkill ()
	{
		// Looks up the skill component on the soldier passed to init and waits for its
		// callBackSkill coroutine; without that component the coroutine ends immediately.
		LanderlyMagicSkillComponent skillcomponent = soliderTranform.GetComponent<LanderlyMagicSkillComponent>();
		if(skillcomponent != null)
		{
			yield return StartCoroutine(skillcomponent.callBackSkill("EnemySkillFlurry",0,false));
		}else
		{
			yield break;
		}
		
	}
	/// <summary>
	/// 将被击中的目标拉到指定位置
	/// </summary>
	/// <param name="targetObject">Target object.</param>
	/// <param name="targetpos">Targetpos.</param>
	public IEnumerator attactTarget(GameObject targetObject,Vector3 targetpos)
	{

		iTween.MoveTo(targetObject,iTween.Hash("position",targetpos,"time",0.5f));
		yield break;
	}
	
	public void init(Vector3 targetPos,Vector3 enemyPoint,Transform thesolidertranform,float thespeed,EnemySkillMagicChain magicchian,SimpleRTS.Camp theCamp){
		speed = thespeed;
		mMagicChain = magicchian;
		mEnemyPosition = enemyPoint;
		soliderTranform = thesolidertranform;
		direction = (targetPos - transform.position).normalized;
	}
}
