/*
 * Buff skill that adds an EnemyTempPropertyComponent carrying s_effectvalue as its first init
 * argument, named Constrant.EnemyAddDefensebuffer.
 */
using UnityEngine;

public class EnemySkillAddDefense : AddBufSkillLogic
{
	public override void showSkillEffect()
	{
		tempPropertyComponent = gameObject.AddComponent<EnemyTempPropertyComponent>();
		tempPropertyComponent.init (skill.s_effectvalue, 0, 0, 0, 0, Constrant.EnemyAddDefensebuffer);

	}
}
