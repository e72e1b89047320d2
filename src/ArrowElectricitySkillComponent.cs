/*
 * Makes a one-shot area hit. init finds enemy-camp objects within s_radius and builds one
 * AttackInfo from the hero's force. It applies that AttackInfo as a physical attack to each
 * attackable enemy, then removes itself after s_period.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ArrowElectricitySkillComponent : MonoBehaviour
{
	[NonSerialized]
	public Skill skill;

	public ArrowElectricitySkillComponent()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void init(Skill theskill)
	{
		this.skill = theskill;
		System.Collections.Generic.List<UnityEngine.GameObject> enemies = Utility.foundAttackEnemies(base.transform.position, this.skill.s_radius, Constrant.EnemyCamp);
		HeroComponent heroComponent = base.GetComponent<HeroComponent>();
		AttackInfo info = new AttackInfo();
		// Force is scaled as a percentage: force 300 with s_effectvalue 150 gives ceil(450) = 450.
		info.force = UnityEngine.Mathf.CeilToInt(heroComponent.calculateForce(false) * this.skill.s_effectvalue / 100f);
		info.level = 0;
		info.maxBlood = 0;
		info.backRate = 100f;
		info.backRange = this.skill.s_back;
		info.critRate = 0f;
		info.waitRate = 0f;
		info.hit = 1000000;
		info.emenyType = this.skill.type;
		info.decoration = null;
		info.weapon = null;
		info.Armor = null;
		info.objectTranform = base.transform;
		foreach (UnityEngine.GameObject enemy in enemies)
		{
			// Enemies that already carry a FireHellClientComponent are left out of this hit.
			if (enemy != null && enemy.GetComponent<FireHellClientComponent>() == null)
			{
				MilitaryObject objectComponent = enemy.GetComponent<MilitaryObject>();
				if (objectComponent.isAttackAble)
				{
					objectComponent.physicalAttacked(info);
				}
			}
		}
		UnityEngine.Object.Destroy(this, this.skill.s_period);
	}
}
