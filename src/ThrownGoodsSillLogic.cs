/*
 * Plays a thrown-object skill for an enemy soldier. init turns the soldier toward the scene's
 * HeroComponent, finds the hero's body/SparkPoint target and the soldier's body bind point named
 * by skill.point, and loads the thrown prefab. Run then plays the skill animation, releases the
 * effect at the bind point, and schedules this component's removal after s_period.
 */
using UnityEngine;
using System.Collections;

public class ThrownGoodsSillLogic : skillLogic
{
    protected HeroComponent herocomponent;

    protected GameObject arrowResource = null;

    //绑定点
    protected Transform weaponBornTransfrom = null;
    // 目标点
    protected Transform targetTramform = null;

    protected Transform bindTransform = null;

    public static string ResourcePath = "Skills/Prefabs/";

    public static string weapnBindPointPath = "body/";
    public static string targetPointPath = "body/SparkPoint";

    public override void init(Skill theSkill, Object theeffectObject, EnemyData theinfo, float animationPeriod, SimpleRTS.Camp theCamp)
    {
        myTransform = transform;
        skill = theSkill;

        // If this first search fails, ShowEffect looks bindTransform up again.
        bindTransform = myTransform.FindChild(weapnBindPointPath + skill.point);

        effectObject = theeffectObject;
        info = theinfo;
        camp = theCamp;

        // With no hero, the method returns before initThownGoods, so targetTramform stays null and
        // Run ends at once.
        herocomponent = FindObjectOfType(typeof(HeroComponent)) as HeroComponent;
        if (herocomponent == null)
        {
            return;
        }
        GameObject target = herocomponent.gameObject;

        if (soliderAnimation == null)
        {
            soliderAnimation = GetComponent<SoldierAnimationComponent>();
        }

        initThownGoods(target);
    }

    public override IEnumerator Run()
    {
        if (targetTramform == null || weaponBornTransfrom == null)
        {
            yield break;
        }

        float period = 0;
        // period is the animation length returned by playAnimationByName; with no action it stays
        // 0 and the "Stay" clip plays instead.
        if (soliderAnimation != null && !string.IsNullOrEmpty(skill.action))
        {
            period = soliderAnimation.playAnimationByName(skill.action, WrapMode.Once);
        }
        else if (soliderAnimation != null)
        {
            soliderAnimation.playAnimationByName("Stay", WrapMode.Once);// Stay
        }
        ShowEffect();
        showSkillEffect();
        // With s_isprompt 1, the caller waits the full s_period, until this component is
        // destroyed. Otherwise the caller resumes after half the animation while the removal timer
        // keeps running.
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
        if (bindTransform == null)
        {
            bindTransform = myTransform.FindChild(weapnBindPointPath + skill.point);
        }
        if ((effectObject != null) && bindTransform != null)          //法术效果存在
        {
            ReleaseEffect(skill.thrown, skill.s_period, bindTransform);
        }
    }

    public virtual void showSkillEffect()
    {

    }

    /// <summary>
    /// Destroy(this) removes only this component, not the GameObject.
    /// </summary>
    public virtual IEnumerator finishSkillEffect(float delete)
    {
        yield return new WaitForSeconds(delete);
        Destroy(this);
    }

    public virtual void initThownGoods(GameObject target)
    {
        if (target == null)
        {
            return;
        }
        // LookAt turns the whole soldier toward the hero's position before the cast.
        myTransform.LookAt(target.transform.position);
        targetTramform = target.transform.FindChild(targetPointPath);

        if (arrowResource == null)
        {
            // Loaded once per component; a missing prefab leaves arrowResource null, so the next
            // call tries again.
            arrowResource = Resources.Load(ResourcePath + skill.thrown) as GameObject;
        }
        if (weaponBornTransfrom == null)
        {
            NewSoldierComponent thessoldier = GetComponent<NewSoldierComponent>();
            if (thessoldier != null)
            {
                weaponBornTransfrom = thessoldier.transform.FindChild(weapnBindPointPath + skill.point);
            }
        }
    }
}
