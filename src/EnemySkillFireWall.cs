/*
 * Attaches a TimeDemageComponent with a copy of the caster's stats under the name
 * Constrant.EnemyFireDebuffer. Its force is raised by s_effectvalue percent.
 */
using UnityEngine;

public class EnemySkillFireWall : AddBufSkillLogic
{
	public override void showSkillEffect()
	{
        TimeDemageComponent tmpTimeDemageComponent = gameObject.AddComponent<TimeDemageComponent>();
        EnemyData tmpinfo = new EnemyData();

        tmpinfo.e_defense = info.e_defense;
        tmpinfo.e_level = info.e_level;
        tmpinfo.e_backrate = info.e_backrate;
        tmpinfo.e_backrange = info.e_backrange;
        tmpinfo.e_critrate = info.e_critrate;
        tmpinfo.e_waitrate = info.e_waitrate;
        tmpinfo.e_hit = info.e_hit;
        tmpinfo.type = info.type;
        // Force 100 with s_effectvalue 50 becomes ceil(100 × 1.5) = 150.
        tmpinfo.e_force = Mathf.CeilToInt(info.e_force * (1 + skill.s_effectvalue / 100.0f));

        tmpTimeDemageComponent.init(skill, tmpinfo, Constrant.EnemyFireDebuffer, camp);
    }
}
