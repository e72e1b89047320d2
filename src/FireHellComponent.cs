/*
 * Sets enemies on fire around the hero. Each frame until s_period runs out or the hero is dying,
 * enemies within s_radius that do not yet carry a FireHellClientComponent get one. That component
 * holds the remaining time and a per-second damage. The damage comes from the hero's force scaled
 * by s_effectvalue, the enemy's damage prevention, and a type multiplier from
 * Constrant.baseInfo.typeData.
 */
using System.Globalization;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FireHellComponent : MonoBehaviour
{
	private Skill skill;

	private float fireLeftTime;

	private RoleFootPrintComponent footprintComponent;

	private HeroComponent currentHeroComponent;

	public FireHellComponent()
	{
	}

	private void Start()
	{
	}

	public void init(Skill theskill)
	{
		this.skill = theskill;
		this.fireLeftTime = this.skill.s_period;
		this.footprintComponent = base.GetComponent<RoleFootPrintComponent>();
		this.currentHeroComponent = base.GetComponent<HeroComponent>();
	}

	private void Update()
	{
		this.fireLeftTime -= Time.deltaTime;
		if (this.currentHeroComponent.state == HeroComponent.HeroState.Dieing)
		{
			UnityEngine.Object.Destroy(this);
			return;
		}
		if (this.fireLeftTime <= 0f)
		{
			UnityEngine.Object.Destroy(this);
		}
		else
		{
			System.Collections.Generic.List<UnityEngine.GameObject> enemies = this.footprintComponent.getEnemyInRange(this.skill.s_radius);
			foreach (UnityEngine.GameObject enemy in enemies)
			{
				if (enemy != null && enemy.GetComponent<FireHellClientComponent>() == null)
				{
					// Added even to enemies that are not attackable, so the check above skips them
					// on later frames.
					FireHellClientComponent fireClientComponent = enemy.AddComponent<FireHellClientComponent>();
					MilitaryObject objectComponent = enemy.GetComponent<MilitaryObject>();
					if (objectComponent.isAttackAble)
					{
						int preventDemage = objectComponent.getDemagePrevent();
						int intelect = this.currentHeroComponent.calculateForce(false);
						intelect = UnityEngine.Mathf.CeilToInt(intelect * this.skill.s_effectvalue / 100f);
						if (Constrant.baseInfo.typeData.ContainsKey(this.skill.type))
						{
							float a = float.Parse(Constrant.baseInfo.typeData[this.skill.type][objectComponent.getTypeName()], CultureInfo.InvariantCulture);
							// Example: force 200 with s_effectvalue 50 gives 100. With prevention
							// 20 and multiplier 1.5 this becomes ceil(100 × 0.8 × 1.5) = 120 per
							// second.
							intelect = UnityEngine.Mathf.CeilToInt(intelect * (1f - preventDemage / 100f) * a);
						}
						int perSecDemage = UnityEngine.Mathf.CeilToInt(intelect);
						// Passing the area's remaining time makes the burn run out about when the
						// fire area does.
						fireClientComponent.init(this.fireLeftTime, perSecDemage);
					}
				}
			}
		}
	}
}
