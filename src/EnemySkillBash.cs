/*
 * Melee burst against the HeroComponent found in the scene. If the hero is within s_radius and
 * inside a cone in front of the caster, it takes a magic attack with force raised by s_effectvalue
 * percent. Unless that attack misses or the hero is already fully locked, the hero also gets a
 * Constrant.GameTypeRestraint_Swim skill display and an all-lock for s_period.
 */
using UnityEngine;

public class EnemySkillBash : AddBufSkillLogic
{
	/// <summary>
	/// Filled on the first cast by FindObjectOfType and reused on later casts.
	/// </summary>
	private HeroComponent herocomponent;
	public override void showSkillEffect()
	{
        calculateDemage();
	}

    public void calculateDemage()
    {
        // Hero holder
        if (herocomponent == null)
            herocomponent = FindObjectOfType(typeof(HeroComponent)) as HeroComponent;

        if (herocomponent == null)
            return;

        Vector3 heroTranform = herocomponent.transform.position;
        Vector3 direct = (heroTranform - myTransform.position).normalized;
        float distanc = (heroTranform - myTransform.position).magnitude;
        // The dot product of two unit vectors is the cosine of the angle between the caster's
        // facing and the hero. A value of 0.5 or more means within 60 degrees on either side, and
        // the 1.01 upper bound allows for float rounding just above 1.
        float fromationAngle = Vector3.Dot(direct, myTransform.forward);

        if (distanc <= skill.s_radius && fromationAngle >= 0.5f && fromationAngle <= 1.01f)
        {
            
            AttackInfo attackinfo = new AttackInfo();
            attackinfo.force = Mathf.CeilToInt(info.e_force * ( 1 + skill.s_effectvalue / 100.0f));
			attackinfo.level = info.e_level;
			attackinfo.backRate = info.e_backrate;
			attackinfo.backRange = info.e_backrange;
			attackinfo.critRate = info.e_critrate;
			attackinfo.waitRate = info.e_waitrate;
            attackinfo.hit = info.e_hit;
			attackinfo.emenyType = skill.type;
			attackinfo.objectTranform = myTransform;

            AttackResult attackResult = herocomponent.magicAttacked(attackinfo);
            // A miss ends the skill with no stun.
            if (attackResult.ismiss)
            {
                return;
            }
            HeroLockComponent heroLockCompoent = herocomponent.GetComponent<HeroLockComponent>();
            // The stun is skipped when the hero has no lock component or is already fully locked,
            // so locks do not stack.
            if ((heroLockCompoent != null) && (!heroLockCompoent.isAllLock()))
            {
                Skill tmpSkilled = new Skill();
                tmpSkilled.type = Constrant.GameTypeRestraint_Swim;
                tmpSkilled.s_period = skill.s_period;
                herocomponent.getHeroSkillComponent().showHeroSkilled(tmpSkilled);
                heroLockCompoent.addAllLock(skill.s_period);
            }
        }
    }
}
