/*
 * Adds a TimeDemageWFEAOEComponent to the caster with a force-boosted stats copy, using the
 * Constrant.EnemyFireDebuffer type. After the given delay, finishSkillEffect removes that
 * component, the inherited tempPropertyComponent, and finally this skill component.
 */
using UnityEngine;
using System.Collections;

public class EnemySkillWFEAOE : AddBufSkillLogic
{
    TimeDemageWFEAOEComponent timedemagewefaoecomponent;
    public override void showSkillEffect()
    {
        timedemagewefaoecomponent = gameObject.AddComponent<TimeDemageWFEAOEComponent>();

        EnemyData data = new EnemyData();
        data.e_defense = info.e_defense;
        data.e_level = info.e_level;
        data.e_backrate = info.e_backrate;
        data.e_backrange = info.e_backrange;
        data.e_critrate = info.e_critrate;
        data.e_waitrate = info.e_waitrate;
        data.e_hit = info.e_hit;
        data.type = info.type;
        // The boost is a percentage applied once and rounded up.
        data.e_force = Mathf.CeilToInt(info.e_force * (1.0f + skill.s_effectvalue / 100.0f));
        timedemagewefaoecomponent.init(skill, data, Constrant.EnemyFireDebuffer, camp); 
    }

    public override IEnumerator finishSkillEffect(float delate)
    {
        // Nothing is removed until delate seconds have passed.
        yield return new WaitForSeconds(delate);
        Destroy(timedemagewefaoecomponent);
        Destroy(tempPropertyComponent);

        // This component is destroyed last, after both helpers, so the coroutine's own cleanup has
        // already been issued.
        Destroy(this);
    }
}
