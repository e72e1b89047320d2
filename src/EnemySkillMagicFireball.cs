/*
 * Launches a fan of three FireballComponent projectiles at the target and at points 30° to each
 * side of it. Each projectile carries a per-shot stats copy with boosted force, and its init
 * receives 10.0f as the second argument.
 */
using UnityEngine;

public class EnemySkillMagicFireball : ThrownGoodsSillLogic
{
    public override void showSkillEffect()
    {
        // For i = 1 and 2, the side targets keep the caster-to-target distance. Only their
        // direction is rotated.
        for (int i = 0; i < 3; i++)
        {
            Vector3 currPoi = new Vector3(0, 0, 0);
            Vector3 currDir = new Vector3(0, 0, 0);
            if (i == 0)
            {
                currPoi = targetTramform.position;
            }
            else if (i == 1)
            {
                Vector3 temp = targetTramform.position - myTransform.position;
                Quaternion rotation = Quaternion.Euler(0, 30, 0);
                currDir = rotation * temp.normalized;
                currPoi = myTransform.position + currDir * temp.magnitude;
            }
            else if (i == 2)
            {
                Vector3 temp = targetTramform.position - myTransform.position;
                Quaternion rotation = Quaternion.Euler(0, 330, 0);
                currDir = rotation * temp.normalized;
                currPoi = myTransform.position + currDir * temp.magnitude;
            }
            // Every shot starts at weaponBornTransfrom and gets a distinct name, Arrow0 to Arrow2.
            GameObject arrow = Instantiate(arrowResource) as GameObject;
            arrow.transform.position = weaponBornTransfrom.position;
            arrow.transform.forward = currDir;
            arrow.name = "Arrow" + i;

            FireballComponent fibercomponent = arrow.AddComponent<FireballComponent>();
            // Caster stats are copied field by field into a fresh EnemyData, so the projectile
            // holds no reference to info.
            EnemyData data = new EnemyData();
            data.e_force = info.e_force;
            data.e_defense = info.e_defense;
            data.e_level = info.e_level;
            data.e_backrate = info.e_backrate;
            data.e_backrange = info.e_backrange;
            data.e_critrate = info.e_critrate;
            data.e_waitrate = info.e_waitrate;
            data.e_hit = info.e_hit;
            data.type = info.type;
            // The boost is a percentage: s_effectvalue 50 multiplies force by 1.5, and
            // Mathf.CeilToInt rounds any fraction up.
            data.e_force = Mathf.CeilToInt(info.e_force * (1.0f + skill.s_effectvalue / 100.0f));

            fibercomponent.init(currPoi, 10.0f, data, camp);
        }
    }
}
