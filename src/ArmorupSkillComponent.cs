/*
 * Raises defense: init adds a HeroTempPropertyComponent with defense s_effectvalue, tagged
 * "heroBuffer", for s_period seconds, and schedules this component's own removal after the same
 * time.
 */
using System;
using UnityEngine;

public class ArmorupSkillComponent : MonoBehaviour
{
	private Skill skill;

	private HeroTempPropertyComponent tempPropertyComponent;

	public ArmorupSkillComponent()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void init(Skill theSkill, float animationPeriod)
	{
		this.skill = theSkill;
		this.showSkillEffect();
		base.Invoke("finishSkillEffect", theSkill.s_period);
	}

	private void showSkillEffect()
	{
		this.tempPropertyComponent = base.gameObject.AddComponent<HeroTempPropertyComponent>();
		this.tempPropertyComponent.init(this.skill.s_period, this.skill.s_effectvalue, 0, 0, 0, 0, "heroBuffer");
	}

	public void finishSkillEffect()
	{
		// Removes only this component; the added temp property times itself out.
		UnityEngine.Object.Destroy(this);
	}
}
