/*
 * Attaches an EnemyDebufferLogicComponent to the caster and initialises it with the skill, the
 * Constrant.EnemySkillTornado type, the caster's camp, and a stats copy whose force is boosted by
 * the skill's percentage.
 */
using UnityEngine;

public class EnemySkillTornado : AddBufSkillLogic
{
    private EnemyDebufferLogicComponent tempDebufferComponent;
    public override void showSkillEffect()
    {
        // A new component is added on every call, so repeated casts stack separate debuffer
        // components.
        tempDebufferComponent = gameObject.AddComponent<EnemyDebufferLogicComponent>();

        EnemyData data = new EnemyData();
        data.e_defense = info.e_defense;
        data.e_level = info.e_level;
        data.e_backrate = info.e_backrate;
        data.e_backrange = info.e_backrange;
        data.e_critrate = info.e_critrate;
        data.e_waitrate = info.e_waitrate;
        data.e_hit = info.e_hit;
        data.type = info.type;
        // Force is the only field not copied directly: e_force 7 with s_effectvalue 50 gives
        // CeilToInt(10.5) = 11.
        data.e_force = Mathf.CeilToInt(info.e_force * (1.0f + skill.s_effectvalue / 100.0f));



        tempDebufferComponent.init(skill, data, Constrant.EnemySkillTornado, camp);
    }
}
