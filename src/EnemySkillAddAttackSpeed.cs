/*
 * Buff skill that adds an EnemyTempPropertyComponent carrying s_effectvalue as its fourth init
 * argument, named Constrant.EnemyAddAttackSpeedbuffer.
 */
using UnityEngine;
public class EnemySkillAddAttackSpeed : AddBufSkillLogic
{
	public override void showSkillEffect()
	{
		tempPropertyComponent = gameObject.AddComponent<EnemyTempPropertyComponent>();
		tempPropertyComponent.init (0, 0, 0, skill.s_effectvalue, 0, Constrant.EnemyAddAttackSpeedbuffer);
	}
}
