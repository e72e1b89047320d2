/*
 * Dashes the hero forward. init casts a ray along the hero's facing against the land layer and
 * moves the hero with iTween at s_effectvalue / s_period units per second. It locks all actions
 * for s_period and returns how long the move lasts.
 */
using System;
using UnityEngine;

public class RapidFlashSKillComponent : MonoBehaviour
{
	[NonSerialized]
	public Skill skill;

	private Transform myTransform;

	public RapidFlashSKillComponent()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public float init(Skill theskill)
	{
		this.skill = theskill;
		this.myTransform = base.transform;
		float actionPeriod = 0f;
		Ray mRay = new Ray(this.myTransform.position, this.myTransform.forward);
		RaycastHit hit;
		// On a miss, the distance is set past the full dash range so the whole dash is used.
		bool landAhead = Physics.Raycast(mRay, out hit, 100f, 1 << Constrant.LandLayer);
		Vector3 dis = landAhead ? hit.point - this.myTransform.position : mRay.direction * (this.skill.s_effectvalue + 2f);
		// Example: s_effectvalue 10 over s_period 0.5 gives 20 units per second.
		float perSpeed = this.skill.s_effectvalue / this.skill.s_period;
		if (dis.magnitude < 1f)
		{
			// When land is closer than 1 unit, no move is made and 0 is returned.
			actionPeriod = 0f;
		}
		else if (theskill.s_effectvalue < dis.magnitude - 1f)
		{
			Vector3 movePoint = this.myTransform.position + theskill.s_effectvalue * mRay.direction;
			iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
			{
				"position",
				movePoint,
				"speed",
				perSpeed,
				"easetype",
				iTween.EaseType.linear
			}));
			actionPeriod = theskill.s_period;
		}
		else
		{
			// Stops 1 unit short of the land hit. Land 6 units ahead gives a 5-unit move lasting 5
			// / 20 = 0.25 s.
			Vector3 movePoint2 = this.myTransform.position + (dis.magnitude - 1f) * mRay.direction;
			iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
			{
				"position",
				movePoint2,
				"speed",
				perSpeed,
				"easetype",
				iTween.EaseType.linear
			}));
			actionPeriod = (dis.magnitude - 1f) / perSpeed;
		}
		HeroLockComponent heroLockComponent = this.myTransform.GetComponent<HeroLockComponent>();
		heroLockComponent.addAllLock(this.skill.s_period);
		UnityEngine.Object.Destroy(this, this.skill.s_period);
		return actionPeriod;
	}
}
