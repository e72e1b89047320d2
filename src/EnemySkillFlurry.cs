/*
 * Attaches a TimeDemageFlurry fed with a copy of the caster's stats, with force raised by
 * s_effectvalue percent. Cleanup is overridden so the flurry is removed along with the skill.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemySkillFlurry : AddBufSkillLogic
{
    /// <summary>
    /// Kept so that finishSkillEffect can destroy the component this skill added.
    /// </summary>
    TimeDemageFlurry timedemageflurrycomponent;
    public override void showSkillEffect()
    {
        timedemageflurrycomponent = gameObject.AddComponent<TimeDemageFlurry>();
        EnemyData tmpinfo = new EnemyData();

        tmpinfo.e_defense = info.e_defense;
        tmpinfo.e_level = info.e_level;
        tmpinfo.e_backrate = info.e_backrate;
        tmpinfo.e_backrange = info.e_backrange;
        tmpinfo.e_critrate = info.e_critrate;
        tmpinfo.e_waitrate = info.e_waitrate;
        tmpinfo.e_hit = info.e_hit;
        tmpinfo.type = info.type;
        tmpinfo.e_force = Mathf.CeilToInt(info.e_force * (1 + skill.s_effectvalue / 100.0f));

        timedemageflurrycomponent.init(skill, tmpinfo, Constrant.EnemyFireDebuffer, camp);
    }

    /// <summary>
    /// Overrides the base cleanup to also destroy the TimeDemageFlurry after the same s_period
    /// delay, so its damage ends with the skill.
    /// </summary>
    public override IEnumerator finishSkillEffect(float delate)
    {
        yield return new WaitForSeconds(delate);
        Destroy(tempPropertyComponent);
        Destroy(timedemageflurrycomponent);
        Destroy(this);
    }
}
