/*
 * Makes a frontal slam. init starts a coroutine that builds one magic AttackInfo from the hero's
 * current stats and locks action, skill, movement and turning for the given delay. After a third
 * of that delay it hits attackable enemies within s_radius that lie in front of the hero, then
 * removes itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LandchopSkillComponent : MonoBehaviour
{
	private Skill skill;

	private RoleFootPrintComponent footprintComponent;

	private HeroComponent currentHeroComponent;

	private Transform myTransform;

	private float delatetime;

	public LandchopSkillComponent()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void init(Skill theskill, float thedelateTime)
	{
		this.skill = theskill;
		this.footprintComponent = base.GetComponent<RoleFootPrintComponent>();
		this.currentHeroComponent = base.GetComponent<HeroComponent>();
		this.delatetime = thedelateTime;
		base.StartCoroutine(this.showSkillEffect());
		// Set after StartCoroutine yet still in time, because the coroutine first reads it only
		// after its first yield.
		this.myTransform = base.transform;
	}

	public IEnumerator showSkillEffect()
	{
		AttackInfo objectinfo = new AttackInfo();
		objectinfo.force = this.currentHeroComponent.calculateForce(false);
		// Example: force 240 with s_effectvalue 125 gives 300.
		objectinfo.force = UnityEngine.Mathf.CeilToInt(objectinfo.force * this.skill.s_effectvalue / 100f);
		objectinfo.maxBlood = this.currentHeroComponent.calulateLife();
		if (this.skill.s_back > 0f)
		{
			// Set only when s_back is positive; otherwise backRate keeps AttackInfo's default.
			objectinfo.backRate = 100f;
		}
		objectinfo.backRange = this.skill.s_back;
		objectinfo.critRate = 0f;
		objectinfo.waitRate = 100f;
		objectinfo.emenyType = this.skill.type;
		objectinfo.decoration = this.currentHeroComponent.currentHero.decoration;
		objectinfo.weapon = this.currentHeroComponent.currentHero.weapon;
		objectinfo.Armor = this.currentHeroComponent.currentHero.Armor;
		objectinfo.hit = this.currentHeroComponent.currentHero.hit;
		objectinfo.objectTranform = base.transform;
		HeroLockComponent lockComponent = base.GetComponent<HeroLockComponent>();
		lockComponent.addActionLock(this.delatetime);
		lockComponent.addSkillLock(this.delatetime);
		lockComponent.addMovingLock(this.delatetime);
		lockComponent.addTurnLock(this.delatetime);
		// With a delay of 1.5 s the hit lands at 0.5 s, while the locks last the full 1.5 s.
		yield return new WaitForSeconds(this.delatetime / 3f);
		System.Collections.Generic.List<UnityEngine.GameObject> enemies = this.footprintComponent.getEnemyInRange(this.skill.s_radius);
		foreach (UnityEngine.GameObject enemy in enemies)
		{
			if (enemy != null)
			{
				Vector3 forward = this.myTransform.TransformDirection(Vector3.forward);
				float angle = Vector3.Dot(forward.normalized, (enemy.transform.position - this.myTransform.position).normalized);
				// The dot product of unit vectors is the cosine of the angle, so only enemies
				// within 60 degrees either side of facing are hit. An enemy at 45 degrees gives
				// about 0.71 and is hit; one at 90 degrees gives 0 and is skipped.
				if (angle < 0.5f)
				{
					continue;
				}
				MilitaryObject obj = enemy.GetComponent<MilitaryObject>();
				if (obj.isAttackAble)
				{
					obj.magicAttacked(objectinfo);
				}
			}
		}
		UnityEngine.Object.Destroy(this);
		yield break;
	}
}
