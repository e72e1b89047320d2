/*
 * Any physical hit destroys the object 0.1 seconds later and returns an empty AttackResult. Each
 * further hit in that window schedules another destroy call.
 */
using System;
using UnityEngine;

public class BucketComponent : MilitaryObject
{
	public BucketComponent()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public override AttackResult physicalAttacked(AttackInfo objectInfo)
	{
		AttackResult result = new AttackResult();
		base.Invoke("destroy", 0.1f);
		return result;
	}

	private void destroy()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
