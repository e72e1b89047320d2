/*
 * Buff skill that adds an EnemyTempPropertyComponent carrying s_effectvalue as its second init
 * argument, named Constrant.EnemySkillAddForce.
 */
using UnityEngine;

public class EnemySkillAddForce : AddBufSkillLogic
{
	public override void showSkillEffect()
	{
		tempPropertyComponent = gameObject.AddComponent<EnemyTempPropertyComponent>();
		tempPropertyComponent.init ( 0 , skill.s_effectvalue , 0, 0, 0,Constrant.EnemySkillAddForce);
	}
}
