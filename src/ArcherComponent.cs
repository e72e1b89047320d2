/*
 * Runs a ranged soldier attack. attack starts a coroutine that turns toward the target and plays
 * the attack animation. At the halfway point it spawns an arrow aimed at the target's
 * body/SparkPoint child, and after the second half it reports the attack finished to the state
 * component. The arrow prefab and launch point are looked up once and then cached in fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArcherComponent : NewSoldierComponent
{
	private GameObject arrowResource;

	private ArrowTarget target;

	private Transform weaponBornTransfrom;

	private string arrowPath = "Skills/Prefabs/ArrowPhysical";

	private string bindPointPath = "body/SparkPoint";

	public ArcherComponent()
	{
	}

	public override void attack(GameObject target)
	{
		base.StartCoroutine(this.soldierAttack(target));
	}

	private IEnumerator soldierAttack(GameObject target)
	{
		if (target == null)
		{
			yield break;
		}
		this.myTransform.LookAt(target.transform.position);
		Transform tmptranform = target.transform.FindChild("body/SparkPoint");
		if (tmptranform == null)
		{
			yield break;
		}
		// Captured before the wait, so the arrow flies to where the target's point was when the
		// swing began.
		Vector3 targetPos = target.transform.FindChild("body/SparkPoint").position;
		this.animationCompontent.playAttackAnimation(this.info.e_attackspeed);
		// With e_attackspeed 1.2 the arrow leaves at 0.6 s and the attack finishes at 1.2 s.
		yield return new WaitForSeconds(this.info.e_attackspeed / 2f);
		// Unity's null comparison also catches a target destroyed during the wait. Rechecking the
		// state means an interrupted attack spawns nothing.
		if (target == null)
		{
			yield break;
		}
		if (!this.stateComponent.isAttackState())
		{
			yield break;
		}
		AudioManager.getAudioManager().playSoundEffect(this.info.attackaudio);
		if (this.arrowResource == null)
		{
			this.arrowResource = (Resources.Load(this.arrowPath) as GameObject);
		}
		if (this.weaponBornTransfrom == null)
		{
			this.weaponBornTransfrom = this.myTransform.Find(this.bindPointPath);
		}
		GameObject arrowObj = UnityEngine.Object.Instantiate(this.arrowResource) as GameObject;
		arrowObj.transform.position = this.weaponBornTransfrom.position;
		arrowObj.name = "Arrow";
		ArrowComponent listener = arrowObj.AddComponent<ArrowComponent>();
		listener.init(targetPos, 16f, this.info, this.roleFootPrintComponent.EnemyCamp);
		yield return new WaitForSeconds(this.info.e_attackspeed / 2f);
		float tmpperiod = this.calculateAttackSpeedPeriod();
		this.stateComponent.soldierFinishAttack(tmpperiod);
		yield break;
	}
}
