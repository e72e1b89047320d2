/*
 * Buff skill that adds a zeroed EnemyTempPropertyComponent named Constrant.EnemySkillAddVampire,
 * then sets its vampire field to s_effectvalue.
 */
using UnityEngine;

public class EnemySkillAddVampire : AddBufSkillLogic
{
	public override void showSkillEffect()
	{
		tempPropertyComponent = gameObject.AddComponent<EnemyTempPropertyComponent>();
		tempPropertyComponent.init (0, 0, 0, 0, 0, Constrant.EnemySkillAddVampire);

		tempPropertyComponent.vampire = skill.s_effectvalue;
	}
}
