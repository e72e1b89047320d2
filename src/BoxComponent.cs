/*
 * A box that opens when hit. The first physical hit plays the first child's animation and destroys
 * the object when the clip ends. Later hits return an empty result.
 */
using System;
using UnityEngine;

public class BoxComponent : MilitaryObject
{
	private bool canOpen = true;

	public BoxComponent()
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
		if (!this.canOpen)
		{
			return result;
		}
		// Cleared before the animation is tried, so if the child has no animation or Play fails,
		// the box never opens again and is not destroyed.
		this.canOpen = false;
		Transform rotetion = base.transform.GetChild(0);
		if (rotetion.animation != null && rotetion.animation.Play())
		{
			base.Invoke("destory", rotetion.animation.clip.length);
		}
		return result;
	}

	private void destory()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
