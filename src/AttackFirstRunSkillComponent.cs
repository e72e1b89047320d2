/*
 * Makes an enemy open its first fight with one fixed skill aimed at the hero, then use the
 * inherited target search. The first call clears the skill queue, queues the named skill and
 * starts its attack coroutine. Every later call goes straight to the base class.
 */
using UnityEngine;


class AttackFirstRunSkillComponent : NewEnmeySkillComponent
{
    public string firstSkillName = "EnemySkillAddForce";

    public override GameObject findEnemyInSkillAttackArea()
    {
        if (firstFight)
        {
            if (herocomponent == null)
            {
                herocomponent = FindObjectOfType(typeof(HeroComponent)) as HeroComponent;
                // Returning before firstFight is cleared means the opening skill is tried again on
                // the next call.
                if (herocomponent == null)
                {
                    return null;
                }
            }


            firstFight = false;
            currentSkills.Clear();
            SkillStateResult result = new SkillStateResult();
            result.groove = new skillGroove();
            // firstFight is already cleared at this point, so a missing skill entry is not retried
            // and later calls use the base search.
            if (Constrant.baseInfo.enemyskills.ContainsKey(firstSkillName))
            {
                result.skill = Constrant.baseInfo.enemyskills[firstSkillName][1];
                currentSkills.Add(result);
                StartCoroutine(attackSkill());
            }
            else
            {
                Debug.Log("AttackFirstRunSkillComponent::findEnemyInSkillAttackArea() no find skill resource");
                return null;
            }


            return herocomponent.gameObject;
        }
        else
        {
            return base.findEnemyInSkillAttackArea();
        }
    }

    /// <summary>
    /// Only has an effect if called before the first target search.
    /// </summary>
    public void setFirstSkillName(string theskillname)
    {
        firstSkillName = theskillname;
    }
}
