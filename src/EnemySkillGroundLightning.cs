/*
 * Attaches a TimeControlGroundLighting named Constrant.EnemyGroundLightningDebuffer. It receives a
 * copy of the caster's stats with force raised by s_effectvalue percent.
 */
using UnityEngine;

public class EnemySkillGroundLightning : AddBufSkillLogic
{
	public override void showSkillEffect()
	{
        TimeControlGroundLighting tmpTimeControlGroundLighting = gameObject.AddComponent<TimeControlGroundLighting>();

        EnemyData tmpinfo = new EnemyData();

        tmpinfo.e_defense = info.e_defense;
        tmpinfo.e_level = info.e_level;
        tmpinfo.e_backrate = info.e_backrate;
        tmpinfo.e_backrange = info.e_backrange;
        tmpinfo.e_critrate = info.e_critrate;
        tmpinfo.e_waitrate = info.e_waitrate;
        tmpinfo.e_hit = info.e_hit;
        tmpinfo.type = info.type;
        // Force 20 with s_effectvalue 25 becomes ceil(20 × 1.25) = 25.
        tmpinfo.e_force = Mathf.CeilToInt(info.e_force * (1 + skill.s_effectvalue / 100.0f));

        tmpTimeControlGroundLighting.init(skill, tmpinfo, Constrant.EnemyGroundLightningDebuffer, camp);
    }
}
