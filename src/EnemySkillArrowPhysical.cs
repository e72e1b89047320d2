/*
 * Fires a volley of three projectiles from weaponBornTransfrom as a coroutine, spaced s_period / 3
 * seconds apart. Each projectile gets speed argument 10 and force raised by s_effectvalue percent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemySkillArrowPhysical : ThrownGoodsSillLogic
{
	
	public override void showSkillEffect()
	{
		StartCoroutine (InitArrow ());
	}
	
	public IEnumerator InitArrow()
	{
		Vector3 targetPosition = targetTramform.position;
		for (int i = 0; i < 3; i++)
		{
			GameObject bullet = (GameObject)Object.Instantiate(arrowResource);
			bullet.transform.position = weaponBornTransfrom.position;
			bullet.name = "Fireball";
			// Names the shots Fireball0, Fireball1 and Fireball2.
			bullet.name += i;
			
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
			tmpinfo.e_force = Mathf.CeilToInt(info.e_force * ( 1 + skill.s_effectvalue / 100.0f));
			
			// Each shot records the target's position, so later arrows still fly to the last known
			// spot if targetTramform becomes null during the volley.
			if (targetTramform != null)
			{
				bulletlomponent.init(targetTramform.position, 10f, tmpinfo, camp);
				targetPosition = targetTramform.position;
			}
			else 
			{
				bulletlomponent.init(targetPosition, 10f, tmpinfo, camp);
			}
			
			// s_period 1.5 spaces the arrows 0.5 s apart. The wait also runs after the last arrow.
			yield return new WaitForSeconds(skill.s_period / 3);
		}
		
	}
}
