/*
 * Spawns three FireballComponent projectiles from the weapon spawn point. Each one gets a copy of
 * the caster's stats with force raised by the skill's percentage.
 */
using UnityEngine;

public class EnemySkillMagicElectricity : ThrownGoodsSillLogic
{
    public override void showSkillEffect()
    {
        // Shot 0 aims at the target point. Shots 1 and 2 aim at points rotated 30° either way
        // about the vertical axis, at the same distance from the caster as the target.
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
                // A yaw of 330° equals −30°, which mirrors shot 1 onto the other side of the
                // target line.
                Quaternion rotation = Quaternion.Euler(0, 330, 0);
                currDir = rotation * temp.normalized;
                currPoi = myTransform.position + currDir * temp.magnitude;
            }
            GameObject arrow = Instantiate(arrowResource) as GameObject;
            arrow.transform.position = weaponBornTransfrom.position;
            arrow.transform.forward = currDir;
            arrow.name = "Arrow" + i;

            FireballComponent fibercomponent = arrow.AddComponent<FireballComponent>();
            // Each projectile gets its own EnemyData, so no two shots share one stats object.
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
            // Force is scaled by s_effectvalue as a percentage and rounded up: e_force 7 with
            // s_effectvalue 50 gives CeilToInt(10.5) = 11.
            data.e_force = Mathf.CeilToInt(info.e_force * (1.0f + skill.s_effectvalue / 100.0f));

       
            fibercomponent.init(currPoi, 16.0f, data, camp);
        }
    }

}
