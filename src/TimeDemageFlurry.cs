/*
 * Cone-shaped barrage that physically hits the hero every half second for s_period seconds, then
 * removes itself. A hit lands only when the hero is within s_radius and inside the cone in front
 * of this transform.
 */
using UnityEngine;

/// <summary>
/// 乱射特效
///     0.5秒一跳，直接伤害
/// </summary>
public class TimeDemageFlurry : MonoBehaviour {

    private Transform myTransform;

    private Skill mskill;

    private EnemyData enemyInfo;


    private float mcurrentTime;


    private HeroComponent herocomponent;

    private float period;

    void Start()
    {
        myTransform = transform;
    }

    void Update()
    {
        // Time is added on waiting frames and again at the end of each firing frame, so
        // mcurrentTime tracks all elapsed time.
        if (mcurrentTime < mskill.s_period)
        {
            if (period < 0.5)
            {
                period += Time.deltaTime;
                mcurrentTime += Time.deltaTime;
                return;
            }
            period = 0;
            if (herocomponent == null)
            {
                // If init found no HeroComponent on this GameObject, the first firing frame
                // searches the scene for one.
                herocomponent = FindObjectOfType(typeof(HeroComponent)) as HeroComponent;
            }

            if (herocomponent == null)
            {
                return;
            }

            Vector3 herop = herocomponent.transform.position;
            Vector3 enemy_styate = (herop - myTransform.position).normalized;

            float tmpmagnitude = (herop - myTransform.position).magnitude;
            // A dot product of at least 0.5 puts the hero within 60 degrees of forward (cos 60° =
            // 0.5), a 120-degree cone. The dot of two unit vectors cannot exceed 1, so the 1.01
            // upper bound never rejects a hit.
            float dotmatix = Vector3.Dot(enemy_styate, myTransform.forward);
            if (tmpmagnitude <= mskill.s_radius && (dotmatix >= 0.5F && dotmatix <= 1.01f))
            {
                AttackInfo attinfo = new AttackInfo();
                attinfo.force = enemyInfo.e_force;
                attinfo.level = enemyInfo.e_level;
                attinfo.backRate = enemyInfo.e_backrate;
                attinfo.backRange = enemyInfo.e_backrange;
                attinfo.critRate = enemyInfo.e_critrate;
                attinfo.waitRate = enemyInfo.e_waitrate;
                attinfo.hit = enemyInfo.e_hit;
                attinfo.hit = enemyInfo.e_hit;
                attinfo.emenyType = mskill.type;
                attinfo.objectTranform = myTransform;
                herocomponent.physicalAttacked(attinfo);
            }
        }
        else
        {
            Destroy(this);
            return;
        }

        mcurrentTime += Time.deltaTime;
    }

    public void init(Skill skill, EnemyData info, string bufferName, SimpleRTS.Camp theCamp)
    {
        mskill = skill;
        enemyInfo = info;
        mcurrentTime = 0;
        herocomponent = GetComponent<HeroComponent>();
    }
}
