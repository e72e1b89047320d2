/*
 * Carries an enemy fireball along a fixed straight path and applies the caster's attack stats to
 * the first local-camp unit found within 1 unit of its ground position. Update depends on init
 * having stored the EnemyData, because it copies those stats into a new AttackInfo every frame
 * before the hit test.
 */
using UnityEngine;
using System.Collections.Generic;

public class FireballComponent : MonoBehaviour {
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
		// The search centre is dropped to height 0, so the hit test uses the fireball's ground
		// position whatever its flight height.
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
		
		// Removal is keyed to distance from the target point; for example, a fireball launched 10
		// units away vanishes about 40 units after launch.
		if(Vector3.Distance(targetPosition,myTransform.position) > 30f){
			Destroy(gameObject);
		}
		//落到地面删除
		if(myTransform.position.y < -1)
		{
			Destroy(gameObject);
		}
	}
	
	public void init(Vector3 targetPos,float thespeed,EnemyData Enemyinfo,SimpleRTS.Camp theCamp){
		speed = thespeed;
		enemyInfo = Enemyinfo;
		targetPosition = targetPos;
		direction = (targetPos - transform.position).normalized;
	}
}
