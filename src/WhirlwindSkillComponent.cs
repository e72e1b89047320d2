/*
 * Makes a spinning attack. init starts a coroutine that copies the hero's stats into one magic
 * AttackInfo and locks action and skills for the animation period. It hits attackable enemy-camp
 * objects within s_radius every half second until that period is used up, then removes itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WhirlwindSkillComponent : MonoBehaviour
{
	private SoldierCompontent soldierComponent;

	private Skill skill;

	private float period;

	private HeroTempPropertyComponent tempHeroPropertyComponent;

	private HeroComponent currentHeroComponent;

	private Transform myTranform;

	public WhirlwindSkillComponent()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void init(Skill theskill, float animationPeriod)
	{
		this.skill = theskill;
		this.period = animationPeriod;
		this.myTranform = base.transform;
		base.StartCoroutine(this.showSkillEffect());
	}

	private IEnumerator showSkillEffect()
	{
		this.currentHeroComponent = base.GetComponent<HeroComponent>();
		AttackInfo objectinfo = new AttackInfo();
		objectinfo.force = this.currentHeroComponent.calculateForce(false);
		// Example: force 200 with s_effectvalue 150 gives 300.
		objectinfo.force = UnityEngine.Mathf.CeilToInt((float)(objectinfo.force * this.skill.s_effectvalue / 100));
		objectinfo.maxBlood = this.currentHeroComponent.calulateLife();
		// backRate, backRange and critRate are zeroed for this skill, while waitRate comes from
		// the hero.
		objectinfo.backRate = 0f;
		objectinfo.backRange = 0f;
		objectinfo.critRate = 0f;
		objectinfo.hit = this.currentHeroComponent.currentHero.hit;
		objectinfo.waitRate = this.currentHeroComponent.calulateHeroWaitRate();
		objectinfo.emenyType = this.skill.type;
		objectinfo.decoration = this.currentHeroComponent.currentHero.decoration;
		objectinfo.weapon = this.currentHeroComponent.currentHero.weapon;
		objectinfo.Armor = this.currentHeroComponent.currentHero.Armor;
		objectinfo.objectTranform = this.myTranform;
		HeroLockComponent lockComponent = base.GetComponent<HeroLockComponent>();
		lockComponent.addActionLock(this.period);
		lockComponent.addSkillLock(this.period);
		// A 2-second period hits at 0, 0.5, 1 and 1.5 s, four times. A 1.2-second period hits
		// three times, since the last tick starts with 0.2 s left.
		while (this.period > 0f)
		{
			this.attackEnemies(objectinfo);
			yield return new WaitForSeconds(0.5f);
			this.period -= 0.5f;
		}
		UnityEngine.Object.Destroy(this);
		yield break;
	}

	/// <summary>
	/// Searches around the stored transform with Utility.foundAttackEnemies. Each tick reuses the
	/// AttackInfo built at the start, so stat changes during the spin are not picked up.
	/// </summary>
	public void attackEnemies(AttackInfo objectinfo)
	{
		System.Collections.Generic.List<UnityEngine.GameObject> enemies = Utility.foundAttackEnemies(this.myTranform.position, this.skill.s_radius, Constrant.EnemyCamp);
		foreach (UnityEngine.GameObject enemy in enemies)
		{
			if (enemy != null)
			{
				MilitaryObject obj = enemy.GetComponent<MilitaryObject>();
				if (obj.isAttackAble)
				{
					obj.magicAttacked(objectinfo);
				}
			}
		}
	}
}
