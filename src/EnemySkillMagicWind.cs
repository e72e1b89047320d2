/*
 * Builds a spread of three FireballComponent projectiles, aimed at the target and at 30° to its
 * left and right. The spread and stat handling match the electricity skill, including 16.0f as
 * init's second argument.
 */
using UnityEngine;

public class EnemySkillMagicWind : ThrownGoodsSillLogic
{
    public override void showSkillEffect()
    {
        // Shot 0 uses the target point directly. The other two rotate the caster-to-target
        // direction by ±30° and keep its length.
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
            // Every projectile is instantiated from arrowResource at the weapon spawn point.
            GameObject arrow = Instantiate(arrowResource) as GameObject;
            arrow.transform.position = weaponBornTransfrom.position;
            arrow.transform.forward = currDir;
            arrow.name = "Arrow" + i;

            FireballComponent fibercomponent = arrow.AddComponent<FireballComponent>();
            // The copied stats go to this projectile alone; only e_force differs from the caster's
            // info.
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
            // Force becomes ceil(e_force × (1 + s_effectvalue/100)): for example, 7 at 50 percent
            // gives 11.
            data.e_force = Mathf.CeilToInt(info.e_force * (1.0f + skill.s_effectvalue / 100.0f));

            fibercomponent.init(currPoi, 16.0f, data, camp);
        }
    }
}
