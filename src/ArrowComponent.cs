/*
 * Flies an enemy arrow straight toward a point fixed at launch and hits the first local-camp unit
 * it reaches. init must run first, because Update builds an AttackInfo from the stored EnemyData
 * every frame and tests units within 1 unit through Utility.foundAttackEnemies.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArrowComponent : MonoBehaviour {
	private Transform myTransform;
	private float speed;
	private int force;
	private Vector3 targetPosition;
	private Vector3 direction;
	private Transform heroTransform;
	private EnemyData enemyInfo;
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
		AttackInfo attackInfo = new AttackInfo();
		attackInfo.force = enemyInfo.e_force;
		attackInfo.level = enemyInfo.e_level;
		attackInfo.backRate = enemyInfo.e_backrate;
		attackInfo.backRange = enemyInfo.e_backrange;
		attackInfo.critRate = enemyInfo.e_critrate;
		attackInfo.waitRate = enemyInfo.e_waitrate;
		attackInfo.hit = enemyInfo.e_hit;
		attackInfo.emenyType = enemyInfo.type;
		attackInfo.objectTranform = myTransform;
		//检查碰撞
		List<GameObject> enemies = Utility.foundAttackEnemies(pos,1f,Constrant.LocalCamp);
		foreach(GameObject enemy in enemies){
			MilitaryObject mo = enemy.GetComponent<MilitaryObject>();
			if(mo != null){
				mo.physicalAttacked(attackInfo);
				Destroy(gameObject);
				return;
			}
		}
		
		// Measured from the target point, so an arrow is removed once it has flown 30 units past
		// it.
		if(Vector3.Distance(targetPosition,myTransform.position) > 30f){
			Destroy(gameObject);
		}
		//箭头落到地面删除
		if(myTransform.position.y < -1)
		{
			Destroy(gameObject);
		}
	}
	
	public void init(Vector3 targetPos,float thespeed,EnemyData Enemyinfo,SimpleRTS.Camp theCamp){
		speed = thespeed;
		enemyInfo = Enemyinfo;
		targetPosition = targetPos;
		// Uses transform because init may run before Start caches myTransform; the heading stays
		// fixed afterwards, so a moving target is not tracked.
		direction = (targetPos - transform.position).normalized;
	}
}
