/*
 * Fires one projectile from weaponBornTransfrom toward the target's current position. The arrow
 * faces along the caster-to-target direction and gets a FireballComponent with speed argument 16.
 */
using UnityEngine;

public class EnemySkillArrowElectricity : ThrownGoodsSillLogic
{
	
	public override void showSkillEffect()
	{
		Vector3 des = new Vector3(0,0,0);
		Vector3 dir = new Vector3(0,0,0);
		
		des = targetTramform.position;
		
		Vector3 tem_dir = targetTramform.position - myTransform.position;
		dir	= tem_dir.normalized;
		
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
		tmpinfo.e_backrange = info.e_backrange ;
		tmpinfo.e_critrate = info.e_critrate;
		tmpinfo.e_waitrate = info.e_waitrate;
		tmpinfo.e_hit = info.e_hit;
		tmpinfo.type = info.type;
		// Overwrites the plain force copy above with force raised by s_effectvalue percent, for
		// example force 80 with value 25 gives ceil(80 × 1.25) = 100. The 100.0f divisor keeps the
		// percentage from being cut off by integer division.
		tmpinfo.e_force = Mathf.CeilToInt(info.e_force * ( 1 + skill.s_effectvalue / 100.0f));
		
		bulletlomponent.init(des, 16f, tmpinfo, camp);

	}
}
