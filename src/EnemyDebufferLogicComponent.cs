/*
 * Spreads an area debuff for the skill's duration. Nothing happens until init supplies the skill,
 * caster data and debuff name, because Update returns while mskill is null. After that, each frame
 * scans for enemies of Constrant.LocalCamp within s_radius of this object. Each one not already
 * carrying a HeroTempPropertyComponent with that name gets a new one plus one magic hit. When
 * mcurrentTime reaches s_period, the component destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyDebufferLogicComponent : MonoBehaviour
{

    private Transform myTransform;
    private string mDebufferName;
    private Skill mskill;
    private EnemyData enemyInfo;
    HeroTempPropertyComponent tmpProperty;

    /// <summary>
    /// Seconds since init, advanced by Time.deltaTime after each scan.
    /// </summary>
    private float mcurrentTime = 0;

    void Start()
    {
        myTransform = transform;
    }

    void Update()
    {
        if (mskill == null)
        {
            return;
        }

        if (mcurrentTime < mskill.s_period)
        {
            List<GameObject> enemyList = Utility.foundAttackEnemies(myTransform.position, mskill.s_radius, Constrant.LocalCamp);
            foreach (GameObject enemy in enemyList)
            {
                MilitaryObject enemyObject = enemy.GetComponent<MilitaryObject>();
                if (enemyObject != null)
                {
                    HeroTempPropertyComponent[] tmpPropertyBuffers = enemyObject.GetComponents<HeroTempPropertyComponent>();
                    // A target counts as debuffed if any of its temporary property components has
                    // mDebufferName. A target entering the area later in the period still gets the
                    // debuff, and the hit, exactly once.
                    bool isAdd = false;
                    foreach (HeroTempPropertyComponent tmpPropertyBuffer in tmpPropertyBuffers)
                    {
                        if (tmpPropertyBuffer.getPropertyName().Equals(mDebufferName))
                        {
                            isAdd = true;
                        }
                    }

                    if (!isAdd)
                    {
                        tmpProperty = enemyObject.gameObject.AddComponent<HeroTempPropertyComponent>();
                        // The fourth init argument is the negated effect value, so s_effectvalue
                        // 20 becomes -20, and the debuff lasts s_period.
                        int tmpInt = -1 * mskill.s_effectvalue;
                        
                        tmpProperty.init(mskill.s_period, 0, 0, tmpInt, 0, 0, mDebufferName);
                        // Only the newly debuffed target is hit, so each target takes this damage once.
                        SkillFirstDemage(enemyObject);
                    }
                }
            }
        }
        else
        {
            Destroy(this);
            return;
        }

        mcurrentTime += Time.deltaTime;
    }

    /// <summary>
    /// Resets the timer, so calling init again restarts the full period.
    /// </summary>
    public void init(Skill skill, EnemyData info, string bufferName, SimpleRTS.Camp theCamp)
    {
        mskill = skill;
        enemyInfo = info;
        mcurrentTime = 0;
        mDebufferName = bufferName;
        myTransform = transform;
        mcurrentTime = 0;
    }
    /// <summary>
    /// Hits the given target with the caster's raw e_force, with no bonus from s_effectvalue.
    /// </summary>
    public void SkillFirstDemage(MilitaryObject enemyObject)
    {
        // The caster's combat stats are copied into the attack; the skill contributes only its
        // type.
        AttackInfo attackinfo = new AttackInfo();
        attackinfo.force = enemyInfo.e_force;
        attackinfo.level = enemyInfo.e_level;
        attackinfo.backRate = enemyInfo.e_backrate;
        attackinfo.backRange = enemyInfo.e_backrange;
        attackinfo.critRate = enemyInfo.e_critrate;
        attackinfo.waitRate = enemyInfo.e_waitrate;
        attackinfo.hit = enemyInfo.e_hit;
        attackinfo.hit = enemyInfo.e_hit;
        attackinfo.emenyType = mskill.type;
        attackinfo.objectTranform = myTransform;

        enemyObject.magicAttacked(attackinfo);
    }

}
