/*
 * Attaches a TimeControlBlow for this skill. showSkillEffect runs before ShowEffect, so the
 * pointTranform turned here is whatever an earlier cast left.
 */
using UnityEngine;

public class EnemySkillBlow : AddBufSkillLogic
{
	public override void showSkillEffect()

	{
        TimeControlBlow tmpTimeControlBlow = gameObject.AddComponent<TimeControlBlow>();
        tmpTimeControlBlow.init(skill, info, Constrant.EnemyFireDebuffer, camp);
		if (pointTranform != null)
		{
            pointTranform.forward = myTransform.forward;
        }
	}
}
