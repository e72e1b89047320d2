/*
 * Launches a single projectile from weaponBornTransfrom at the target's current position. It
 * carries a copy of the caster's stats to a FireballComponent with speed argument 16.
 */
using UnityEngine;

public class EnemySkillArrowFire : ThrownGoodsSillLogic
{

    public override void showSkillEffect()
    {
        Vector3 des = new Vector3(0, 0, 0);
        Vector3 dir = new Vector3(0, 0, 0);

        des = targetTramform.position;

        Vector3 tem_dir = targetTramform.position - myTransform.position;
        // The arrow's facing uses the direction from the caster's own position, not from the spawn
        // point.
        dir = tem_dir.normalized;

        GameObject bullet = (GameObject)Object.Instantiate(arrowResource);
        bullet.transform.position = weaponBornTransfrom.position;
        bullet.transform.forward = dir;
        bullet.name = "Arrow";

        FireballComponent bulletlomponent = bullet.AddComponent<FireballComponent>();
        EnemyData tmpinfo = new EnemyData();

        tmpinfo.e_force = info.e_force;
        tmpinfo.e_defense = info.e_defense;
        tmpinfo.e_level = info.e_level;
        tmpinfo.e_backrate = info.e_backrate;
        tmpinfo.e_backrange = info.e_backrange;
        tmpinfo.e_critrate = info.e_critrate;
        tmpinfo.e_waitrate = info.e_waitrate;
        tmpinfo.e_hit = info.e_hit;
        tmpinfo.type = info.type;
        // Replaces the copied force with a percentage boost: force 40 with s_effectvalue 50
        // becomes ceil(40 × 1.5) = 60.
        tmpinfo.e_force = Mathf.CeilToInt(info.e_force * (1 + skill.s_effectvalue / 100.0f));

        bulletlomponent.init(des, 16f, tmpinfo, camp);

    }
}
