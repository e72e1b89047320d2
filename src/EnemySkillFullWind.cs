/*
 * Attaches a TimeControlBlow like the blow skill, but does not turn pointTranform.
 */
using UnityEngine;

public class EnemySkillFullWind : AddBufSkillLogic
{
	public override void showSkillEffect()
	{
        TimeControlBlow tmpTimeControlBlow = gameObject.AddComponent<TimeControlBlow>();
        tmpTimeControlBlow.init(skill, info, Constrant.EnemyFireDebuffer, camp);
   }
}
