using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Area blow: for each enemy found within s_radius, the hero gets a magic hit and, unless already
/// locked, a Swim stun lock.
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

        // The hit always lands on the hero, once per MilitaryObject found, so several targets in
        // range mean several hits on the hero.
        List<GameObject> enemys = Utility.foundAttackEnemies(myTransform.position, mskill.s_radius, Constrant.LocalCamp);
        foreach (GameObject enemy in enemys)
        {
            MilitaryObject milObject = enemy.GetComponent<MilitaryObject>();
            if (milObject != null)
            {
                AttackInfo attackinfo = new AttackInfo();

                attackinfo.force = 0;
                attackinfo.level = enemyInfo.e_level;
                attackinfo.backRate = enemyInfo.e_backrate;
                attackinfo.backRange = enemyInfo.e_backrange;
                attackinfo.critRate = enemyInfo.e_critrate;
                attackinfo.waitRate = enemyInfo.e_waitrate;
                attackinfo.hit = enemyInfo.e_hit;
                attackinfo.emenyType = mskill.type;

                attackinfo.objectTranform = myTransform;
                AttackResult ar = herocomponent.magicAttacked(attackinfo);
                if (ar.ismiss)
                {
                    // The first miss ends the whole loop, so the remaining targets in range are
                    // not processed.
                    return;
                }
                herocomponent.getHeroSkillComponent().showHeroSkilled(mskill);

                HeroLockComponent lockcomponent = herocomponent.GetComponent<HeroLockComponent>();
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
