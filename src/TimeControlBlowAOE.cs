/*
 * Delivers a one-time area blow: init stores the skill and stats, runs the hit check once, and
 * removes the component 0.2 seconds later.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Area blow: each target found within s_radius gets a magic hit; the hero, when among them, also
/// gets a Swim stun lock unless already locked.
/// </summary>
public class TimeControlBlowAOE : MonoBehaviour
{
    private Transform myTransform;
    private Skill mskill;

    private EnemyData enemyInfo;

    private HeroComponent herocomponent;

    // Use this for initialization
    void Start()
    {
        // init sets myTransform as well, so checkAttackHero does not depend on Start having run.
        myTransform = transform;
    }

    // Update is called once per frame
    void Update()
    {
     
    }

    public void init(Skill skill, EnemyData info, string bufferName, SimpleRTS.Camp theCamp)
    {
        mskill = skill;
        enemyInfo = info;
        myTransform = transform;

        herocomponent = FindObjectOfType(typeof(HeroComponent)) as HeroComponent;

        checkAttackHero();

        // By the time this delayed removal fires, the check has already finished.
        Destroy(this, 0.2f);
    }

    public void checkAttackHero()
    {
        if (herocomponent == null)
        {
            herocomponent = FindObjectOfType(typeof(HeroComponent)) as HeroComponent;
        }
        if (herocomponent == null)
        {
            return;
        }

        // Targets come from Utility.foundAttackEnemies, searched around this object within
        // s_radius for Constrant.LocalCamp; only objects carrying a MilitaryObject are hit.
        List<GameObject> enemys = Utility.foundAttackEnemies(myTransform.position, mskill.s_radius, Constrant.LocalCamp);
        foreach (GameObject enemy in enemys)
        {
            MilitaryObject milObject = enemy.GetComponent<MilitaryObject>();
            if (milObject != null)
            {
                AttackInfo attackinfo = new AttackInfo();

                // Every target receives the same hit values, built from the caster's EnemyData
                // with force 0.
                attackinfo.force = 0;
                attackinfo.level = enemyInfo.e_level;
                attackinfo.backRate = enemyInfo.e_backrate;
                attackinfo.backRange = enemyInfo.e_backrange;
                attackinfo.critRate = enemyInfo.e_critrate;
                attackinfo.waitRate = enemyInfo.e_waitrate;
                attackinfo.hit = enemyInfo.e_hit;
                attackinfo.emenyType = mskill.type;

                attackinfo.objectTranform = myTransform;
                AttackResult ar = milObject.magicAttacked(attackinfo);
                // A miss skips only this target; only the hero goes on to the stun below.
                if (ar.ismiss || milObject != herocomponent)
                {
                    continue;
                }
                herocomponent.getHeroSkillComponent().showHeroSkilled(mskill);

                HeroLockComponent lockcomponent = herocomponent.GetComponent<HeroLockComponent>();
                // As with the single-target blow, the stun is added only if the hero is not
                // already fully locked, and it lasts s_period.
                if (lockcomponent != null && !lockcomponent.isAllLock())
                {
                    Skill swimskill = new Skill();
                    swimskill.type = Constrant.GameTypeRestraint_Swim;
                    swimskill.s_period = mskill.s_period;
                    herocomponent.getHeroSkillComponent().showHeroSkilled(swimskill);

                    lockcomponent.addAllLock(mskill.s_period);
                }
            }
        }
       
    }   
}
