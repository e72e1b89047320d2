/*
 * Area skill that, for s_period seconds, keeps scanning the local camp around itself and puts a
 * per-second blood drain on each hero it finds. init stores the skill, the enemy data and the
 * buffer name. Update then checks every target within s_radius each frame and attaches a
 * TimeDemageCalculate to any hero that lacks both the named buffer and an existing drain. When the
 * period ends, the component destroys itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 1秒一跳
///     范围持续伤害
/// </summary>
public class TimeDemageComponent : MonoBehaviour {

    private Transform myTransform;

    /// <summary>
    /// 身上的持续buffer名字
    /// </summary>
    private string mDebufferName;

    private Skill mskill;

    /// <summary>
    /// 计算伤害公式中的所有系数
    /// </summary>
    private EnemyData enemyInfo;

    private float mcurrentTime;

    void Start()
    {
        myTransform = transform;
    }

    void Update()
    {
        // Until init supplies a skill, Update does nothing and elapsed time does not advance.
        if (mskill == null)
        {
            return;
        }

        if (mcurrentTime < mskill.s_period)
        {
            List<GameObject> attackList = Utility.foundAttackEnemies(myTransform.position, mskill.s_radius, Constrant.LocalCamp);
            foreach (GameObject obj in attackList)
            {
                MilitaryObject milobj = obj.GetComponent<MilitaryObject>();
                if (milobj != null)
                {
                    HeroTempPropertyComponent[] comparr = obj.GetComponents<HeroTempPropertyComponent>();
                    bool isHaveSame = false;

                    // A target with a HeroTempPropertyComponent whose property name equals
                    // mDebufferName is skipped for this frame.
                    foreach(HeroTempPropertyComponent protempcompent in comparr)
                    {
                        if(protempcompent.getPropertyName().Equals(mDebufferName))
                        {
                            isHaveSame = true;
                        }
                    }

                    if(isHaveSame)
                    {
                        continue;
                    }

                    SkillFirstDemage();

                    // Checking for an existing TimeDemageCalculate keeps a hero from getting a
                    // second drain while the first is active. Each drain runs for s_period on its
                    // own timer.
                    if (obj.GetComponent<TimeDemageCalculate>() == null && milobj is HeroComponent)
                    {
                        TimeDemageCalculate buff = obj.gameObject.AddComponent<TimeDemageCalculate>();
                        if (buff == null)
                        {
                            return;
                        }
                        // The drain is a percentage of the hero's blood value, rounded up. For
                        // example, 250 blood with s_demagepersecond 3 gives 7.5, which CeilToInt
                        // turns into 8 per tick.
                        int minudblood = Mathf.CeilToInt((milobj as HeroComponent).getHeroBloodInfo() * mskill.s_demagepersecond / 100.0f);
                        Debug.LogError("deamgePerSec  " + minudblood);
                        buff.init(mskill.s_period, minudblood);
                    }
                }
            }
        }
        else
        {
            Destroy(this);
            return;
        }

        // Time advances only after the scan, so the scan runs on every frame that starts within
        // s_period.
        mcurrentTime += Time.deltaTime;
    }

    public void init(Skill skill, EnemyData info, string bufferName, SimpleRTS.Camp theCamp)
    {
        mskill = skill;
        enemyInfo = info;

        mcurrentTime = 0;
        mDebufferName = bufferName;
        myTransform = this.transform;
        SkillFirstDemage();

    }


    public void SkillFirstDemage()
    {
        AttackInfo attinfo = new AttackInfo();
        attinfo.force = enemyInfo.e_force;
        attinfo.level = enemyInfo.e_level;
        attinfo.backRate = enemyInfo.e_backrate;
        attinfo.backRange = enemyInfo.e_backrange;
        attinfo.critRate = enemyInfo.e_critrate;
        attinfo.waitRate = enemyInfo.e_waitrate;
        attinfo.hit = enemyInfo.e_hit;
        attinfo.emenyType = enemyInfo.type;
        attinfo.objectTranform = myTransform;

        List<GameObject> attackList = Utility.foundAttackEnemies(myTransform.position, mskill.s_radius, Constrant.LocalCamp);

        foreach (GameObject obj in attackList)
        {
            MilitaryObject milobj = obj.GetComponent<MilitaryObject>();
            if (milobj != null)
            {
            }
        }
    }
}
