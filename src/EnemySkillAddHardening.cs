/*
 * Buff skill that adds an EnemyTempPropertyComponent with every numeric init argument zero, named
 * Constrant.EnemyAddHardeningbuffer.
 */
using UnityEngine;

public class EnemySkillAddHardening : AddBufSkillLogic
{
	public override void showSkillEffect()
	{
		tempPropertyComponent = gameObject.AddComponent<EnemyTempPropertyComponent>();
		tempPropertyComponent.init (0, 0, 0, 0, 0, Constrant.EnemyAddHardeningbuffer);
	}
}
