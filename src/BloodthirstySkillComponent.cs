/*
 * Holds the given skill for s_period seconds and then removes itself; the class does nothing else.
 */
using System;
using UnityEngine;

public class BloodthirstySkillComponent : MonoBehaviour
{
	[NonSerialized]
	public Skill skill;

	public BloodthirstySkillComponent()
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
		UnityEngine.Object.Destroy(this, this.skill.s_period);
	}
}
