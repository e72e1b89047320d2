/*
 * Attaches a TimeControlBlowAOE, passing the skill, caster data, Constrant.EnemyFireDebuffer and
 * camp.
 */
using UnityEngine;

public class EnemySkillBlowAOE : AddBufSkillLogic
{
	public override void showSkillEffect()
	{
		TimeControlBlowAOE tmpTimeControlBlowAOE = gameObject.AddComponent<TimeControlBlowAOE>();
		tmpTimeControlBlowAOE.init(skill, info, Constrant.EnemyFireDebuffer, camp);
	}
}
