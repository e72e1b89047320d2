/*
 * Runs the god-mode skill. excuteSkill locks skills while the hero loads its god-mode form, then
 * grants defense s_effectvalue and cirt 100 for s_period. 2.6 seconds before the end it plays the
 * finish skill and locks skills for that skill's length. It then returns the hero to normal and
 * removes itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GodModeSKillComponent : MonoBehaviour
{
	private Skill skill;

	public GodModeSKillComponent()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void init(Skill param)
	{
		this.skill = param;
		base.StartCoroutine(this.excuteSkill());
	}

	private IEnumerator excuteSkill()
	{
		HeroComponent heroComponent = base.GetComponent<HeroComponent>();
		HeroLockComponent lockcomponent = heroComponent.GetComponent<HeroLockComponent>();
		if (lockcomponent != null)
		{
			// A long lock, held only until loadGodModeHero completes, then cleared below.
			lockcomponent.addSkillLock(1000f);
		}
		if (heroComponent != null)
		{
			yield return base.StartCoroutine(heroComponent.loadGodModeHero());
		}
		if (lockcomponent != null)
		{
			lockcomponent.ClearSkillLock();
		}
		HeroTempPropertyComponent tmpComponent = base.gameObject.AddComponent<HeroTempPropertyComponent>();
		tmpComponent.init(this.skill.s_period, this.skill.s_effectvalue, 0, 0, 0, 100, string.Empty);
		// Example: s_period 10 waits 7.4 s here and 2.6 s below, so the form ends with the buff's
		// duration.
		yield return new WaitForSeconds(this.skill.s_period - 2.6f);
		HeroSkillComponent skillComponent = base.GetComponent<HeroSkillComponent>();
		float period = skillComponent.showGodFinishSkill();
		if (lockcomponent)
		{
			lockcomponent.addSkillLock(period);
		}
		yield return new WaitForSeconds(2.6f);
		if (heroComponent != null)
		{
			yield return base.StartCoroutine(heroComponent.returnToNormalHero());
		}
		UnityEngine.Object.Destroy(this);
		yield break;
	}
}
