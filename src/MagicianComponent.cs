/*
 * Runs the magician's attack. The coroutine turns toward the target, plays the attack animation,
 * and fires three fireballs from a cached launch bone. The shots go half an attack time apart,
 * each toward the target's starting position. Each shot also reports the attack finished using
 * e_attackperiod.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MagicianComponent : NewSoldierComponent
{
	private GameObject fireballResource;

	private Transform weaponBornTransfrom;

	public MagicianComponent()
	{
	}

	public IEnumerator soldierAttack(GameObject target)
	{
		if (target == null)
		{
			yield break;
		}
		AudioManager.getAudioManager().playSoundEffect(this.info.attackaudio);
		this.myTransform.LookAt(target.transform.position);
		// Captured once, so all three fireballs fly to this point even if the target moves.
		Vector3 targetPosition = target.transform.position;
		this.animationCompontent.playAttackAnimation(this.info.e_attackspeed);
		if (target == null)
		{
			yield break;
		}
		if (!this.stateComponent.isAttackState())
		{
			yield break;
		}
		if (this.fireballResource == null)
		{
			this.fireballResource = (Resources.Load("Weapons/Prefabs/Fireball") as GameObject);
		}
		if (this.weaponBornTransfrom == null)
		{
			this.weaponBornTransfrom = this.myTransform.Find("body/Bip01/Bip01 Prop1");
		}
		for (int i = 0; i < 3; i++)
		{
			GameObject arrowObj = UnityEngine.Object.Instantiate(this.fireballResource) as GameObject;
			arrowObj.transform.position = this.weaponBornTransfrom.position;
			arrowObj.name = "Fireball";
			FireballComponent listener = arrowObj.AddComponent<FireballComponent>();
			listener.init(targetPosition, 10f, this.info, this.roleFootPrintComponent.EnemyCamp);
			this.stateComponent.soldierFinishAttack(this.info.e_attackperiod);
			// With e_attackspeed 1, shots leave at 0, 0.5 and 1 second, and the coroutine ends at
			// 1.5.
			yield return new WaitForSeconds(this.info.e_attackspeed / 2f);
		}
		yield break;
	}
}
