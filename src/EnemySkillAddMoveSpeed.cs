/*
 * Buff skill that adds an EnemyTempPropertyComponent carrying s_effectvalue as its third init
 * argument, named Constrant.EnemySkillAddMoveSpeed.
 */
using UnityEngine;

public class EnemySkillAddMoveSpeed : AddBufSkillLogic
{
	public override void showSkillEffect()
	{
		tempPropertyComponent = gameObject.AddComponent<EnemyTempPropertyComponent>();
		tempPropertyComponent.init ( 0 , 0 , skill.s_effectvalue, 0, 0,Constrant.EnemySkillAddMoveSpeed);

	}
}
