/*
 * Deals one instant area hit at init. Every MilitaryObject of the local camp within s_radius takes
 * three magic attacks, fire, electric and wind, each with a third of the enemy's force. Update is
 * empty, so nothing happens after init.
 */
using System.Collections.Generic;
using UnityEngine;

public class TimeDemageWFEAOEComponent : MonoBehaviour {

    private Transform myTransform;

    private Skill mskill;

    private EnemyData enemyInfo;

    void Start()
    {
        myTransform = transform;
    }

    void Update()
    {
    }

    public void init(Skill skill, EnemyData info, string bufferName, SimpleRTS.Camp theCamp)
    {
        mskill = skill;
        enemyInfo = info;
        myTransform = this.transform;
        SkillFirstDemage();

    }


    public void SkillFirstDemage()
    {
        AttackInfo attinfo = new AttackInfo();
        // Splitting the force by 3 makes the three hits together add up to about e_force.
        attinfo.force = Mathf.CeilToInt(enemyInfo.e_force / 3);
        attinfo.level = enemyInfo.e_level;
        attinfo.backRate = enemyInfo.e_backrate;
        attinfo.backRange = enemyInfo.e_backrange;
        attinfo.critRate = enemyInfo.e_critrate;
        attinfo.waitRate = enemyInfo.e_waitrate;
        attinfo.hit = enemyInfo.e_hit;
        attinfo.objectTranform = myTransform;

        List<GameObject> attackList = Utility.foundAttackEnemies(myTransform.position, mskill.s_radius, Constrant.LocalCamp);

        foreach (GameObject obj in attackList)
        {
            MilitaryObject milobj = obj.GetComponent<MilitaryObject>();
            if (milobj != null)
            {
                // One AttackInfo is reused, and only its damage type changes between the three
                // calls.
                attinfo.emenyType = Constrant.Type_Fire;
                milobj.magicAttacked(attinfo);
                attinfo.emenyType = Constrant.Type_Electric;
                milobj.magicAttacked(attinfo);
                attinfo.emenyType = Constrant.Type_Wind;
                milobj.magicAttacked(attinfo);
            }
        }
    }
}
