/*
 * Applies one burst of magic damage around its position and locks any hero it hits. init stores
 * the skill and enemy data, runs the damage pass at once and schedules the component's removal 0.2
 * seconds later. Update does nothing, so the pass never repeats.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TimeControlGroundLighting : MonoBehaviour {


    private Transform myTransform;

    private Skill mskill;

    /// <summary>
    /// 伤害计算公式内所有的系数
    /// </summary>
    private EnemyData enemyInfo;

    private float mcurrentTime;

    private HeroComponent herocomponent;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void init(Skill skill, EnemyData info, string bufferName, SimpleRTS.Camp theCamp)
    {
        mskill = skill;
        enemyInfo = info;
        mcurrentTime = 0;
        myTransform = this.transform;
        herocomponent = FindObjectOfType(typeof(HeroComponent)) as HeroComponent;
        SkillFirstDemage();
        // Destroy(this, 0.2f) removes only this component, not the GameObject it sits on.
        Destroy(this, 0.2f);
    }

    public void SkillFirstDemage()
    {
        // Targets are local-camp objects within s_radius of this transform. The AttackInfo copies
        // the enemy's combat values and takes its damage type from the skill.
        List<GameObject> attackList = Utility.foundAttackEnemies(myTransform.position, mskill.s_radius, Constrant.LocalCamp);
        AttackInfo attinfo = new AttackInfo();
        attinfo.force = enemyInfo.e_force;
        attinfo.level = enemyInfo.e_level;
        attinfo.backRate = enemyInfo.e_backrate;
        attinfo.backRange = enemyInfo.e_backrange;
        attinfo.critRate = enemyInfo.e_critrate;
        attinfo.waitRate = enemyInfo.e_waitrate;
        attinfo.hit = enemyInfo.e_hit;
        attinfo.emenyType = mskill.type;
        attinfo.objectTranform = myTransform;
        Debug.LogError("" + attackList.Count);
        foreach (GameObject obj in attackList)
        {
            MilitaryObject milobj = obj.GetComponent<MilitaryObject>();
            if (milobj != null)
            {
                AttackResult result = milobj.magicAttacked(attinfo);
                if(result.ismiss)
                {
                    // A miss skips only this target; later targets in the list still take their hit
                    // and lock.
                    continue;
                }

                // When a hero is hit, isNoSkillAttack is set and a skill lock lasting s_period is
                // added, unless the lock component reports that everything is already locked.
                if (milobj.GetComponent<HeroComponent>() != null)
                {
                    (milobj as HeroComponent).isNoSkillAttack = true;
                    HeroLockComponent herolockcomponent = milobj.GetComponent<HeroComponent>().GetComponent<HeroLockComponent>();
                    if (herolockcomponent != null && !herolockcomponent.isAllLock())
                    {
                        herolockcomponent.addSkillLock(mskill.s_period);
                    }
                }
            }
        }
    }
}
