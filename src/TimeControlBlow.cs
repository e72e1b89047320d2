/*
 * Delivers a single frontal stun blow to the hero. init records the skill and enemy stats, checks
 * the hero once, and removes this component 0.2 seconds later; Start and Update do nothing.
 */
using UnityEngine;

public class TimeControlBlow : MonoBehaviour
{
    private Transform myTransform;
    private Skill mskill;
    private EnemyData enemyInfo;
    private HeroComponent herocomponent;

    // Use this for initialization
    void Start()
    {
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

        checkAttackHero();

        // By the time this delayed removal fires, the hit check has already finished.
        Destroy(this,0.2f);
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

        Vector3 herodistance = herocomponent.transform.position;
        Vector3 diff = (herodistance - myTransform.position).normalized;
        float distance = (herodistance - myTransform.position).magnitude;
        // dot is the cosine between this object's forward and the direction to the hero. A value
        // of 0.5 or more means within 60 degrees of forward, a 120-degree cone, and the 1.01 bound
        // leaves room for rounding past 1.
        float dot = Vector3.Dot(diff, myTransform.forward);
        if (distance <= mskill.s_radius && dot >= 0.5f && dot <= 1.01f)
        {
            // Force is 0; the other hit values come straight from the caster's EnemyData, with the
            // skill type as the hit type.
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
            // A miss ends the blow with no skill display and no lock.
            if (ar.ismiss)
            {
                return;
            }
            herocomponent.getHeroSkillComponent().showHeroSkilled(mskill);

            HeroLockComponent lockcomponent = herocomponent.GetComponent<HeroLockComponent>();
            // The stun is skipped while the hero is already fully locked, so an active lock is not
            // extended; a new lock lasts s_period.
            if (lockcomponent && !lockcomponent.isAllLock())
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
