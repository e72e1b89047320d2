/*
 * Runs a buff-style enemy skill as a coroutine. init stores the skill, caster data, camp and
 * effect asset. Run then plays the skill's action clip, or Stay if no action is set, and calls the
 * subclass hook showSkillEffect before ShowEffect. It also schedules finishSkillEffect, which
 * after s_period seconds destroys the temporary property component a subclass may have added, and
 * then this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AddBufSkillLogic : skillLogic
{
	public EnemyTempPropertyComponent tempPropertyComponent;
	public Transform pointTranform;
	public string path = "body/";
	
	public override void init(Skill theSkill , Object theeffectObject, EnemyData theinfo ,float animationPeriod, SimpleRTS.Camp theCamp)
	{
		skill = theSkill;
		myTransform = transform;
		info = theinfo;
		camp = theCamp;
		effectObject = theeffectObject;
        // A cached animation component is kept. init must run before Run, because Run dereferences
        // soliderAnimation.
        if (soliderAnimation == null)
            soliderAnimation = this.GetComponent<SoldierAnimationComponent>();
	}
	
	public override IEnumerator Run()
	{
        float period = 0;
        if (!string.IsNullOrEmpty(skill.action))
        {
            soliderAnimation.stopAnimation("Stay");
            period = soliderAnimation.playAnimationByName(skill.action, WrapMode.Once);
        }
		else 
        {
            soliderAnimation.playAnimationByName("Stay",WrapMode.Once);
        }
		
		showSkillEffect();
		ShowEffect();
		
		// When s_isprompt is 1, the caller's yield waits the full s_period until cleanup.
		// Otherwise cleanup runs in the background and Run returns after half the action clip's
		// length, for example 0.5 s for a 1 s clip, or after one frame when no action is set.
		if (skill.s_isprompt == 1)
		{
			yield return StartCoroutine(finishSkillEffect(skill.s_period));
		}
		else 
		{
			StartCoroutine(finishSkillEffect(skill.s_period));
			yield return new WaitForSeconds(period / 2);
		}
	}
	
	public virtual void ShowEffect()
	{
		if(effectObject != null)
		{
			if(!skill.point.Equals(string.Empty))
			{
				NewSoldierComponent newSolider = GetComponent<NewSoldierComponent>();
				// If no NewSoldierComponent is found, pointTranform keeps the value from an
				// earlier cast.
				if(newSolider != null)
				{
					pointTranform = newSolider.transform.FindChild(path + skill.point);
				}
			}
			
			else
			{
				pointTranform = myTransform;
			}
			
			ReleaseEffect(skill.effect, skill.s_period, pointTranform);
		}
	}
	
	
	public virtual IEnumerator finishSkillEffect(float delate)
	{
		yield return new WaitForSeconds(delate);
		Destroy(tempPropertyComponent);
		Destroy(this);
	}

}
