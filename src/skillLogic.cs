/*
 * Base for skill behaviours. init, showSkillEffect, Run and finishSkillEffect are empty virtual
 * hooks, and the protected ReleaseEffect helpers instantiate the stored effectObject prefab. The
 * variants that take a lifetime clear effectObject after spawning and destroy the instance later,
 * so the prefab spawns at most once until it is reassigned. The others leave it set and can spawn
 * it repeatedly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class skillLogic : MonoBehaviour {

    protected Skill skill;

    protected SoldierAnimationComponent soliderAnimation;

    /// <summary>
    /// The prefab to spawn. The lifetime variants of ReleaseEffect set it to null, which also makes
    /// any pending ReleaseEffectWithDelay spawn nothing.
    /// </summary>
    protected UnityEngine.Object effectObject;

    protected Transform myTransform;

    protected SimpleRTS.Camp camp;

    protected EnemyData info;

    public void Start()
    {
        soliderAnimation = GetComponent<SoldierAnimationComponent>();
    }
    
    public virtual void init(Skill theSkill, UnityEngine.Object theeffectObject,EnemyData theinfo,float animationPeriod,SimpleRTS.Camp theCamp)
    {
        
    }

    public virtual void showSkillEffect()
    {
        
    }

    public virtual IEnumerator Run()
    {
        yield break;
    }

    public virtual void finishSkillEffect()
    {
    }

    protected void ReleaseEffect(string name)
    {
        if (effectObject != null)
        {
            GameObject xffectObj = Instantiate(effectObject) as GameObject;
            // Parenting to myTransform keeps the effect on this object. This class never assigns
            // myTransform, and while it is null the effect ends up unparented at the world origin.
            xffectObj.transform.parent = myTransform;
            xffectObj.transform.localPosition = Vector3.zero;
            xffectObj.name = name;
        }
    }

    /// <summary>
    /// As a coroutine this runs only when passed to StartCoroutine. effectObject is checked after
    /// the delay, not when the call is made.
    /// </summary>
    protected IEnumerator ReleaseEffectWithDelay(string name,float delays)
    {
        yield return new WaitForSeconds(delays);

        if (effectObject != null)
        {
            GameObject xffectObj = Instantiate(effectObject) as GameObject;
            xffectObj.transform.parent = myTransform;
            xffectObj.transform.localPosition = Vector3.zero;
            xffectObj.name = name;
        }
    }

    protected IEnumerator ReleaseEffectWithDelay(string name, float delays, Vector3 targetPoint)
    {
        yield return new WaitForSeconds(delays);

        if (effectObject != null)
        {
            GameObject xffectObj = Instantiate(effectObject) as GameObject;
            // The effect is placed in world space with no parent, so it stays at targetPoint.
            xffectObj.transform.position = targetPoint;
            xffectObj.name = name;
        }
    }

    protected void ReleaseEffect(string name, float lifeTime)
    {

        if (effectObject != null)
        {
            GameObject xffectObj = Instantiate(effectObject) as GameObject;
            xffectObj.transform.parent = myTransform;
            xffectObj.transform.localPosition = Vector3.zero;
            xffectObj.transform.localRotation = Quaternion.identity;
            xffectObj.name = name;
            effectObject= null;
            Destroy(xffectObj, lifeTime);
        }
    }


    protected void ReleaseEffect(string name, float lifeTime,Vector3 targetPoint)
    {
        if (effectObject != null)
        {
            GameObject xffectObj = Instantiate(effectObject) as GameObject;
            xffectObj.transform.position = targetPoint;
            xffectObj.name = name;
            effectObject = null;
            Destroy(xffectObj, lifeTime);
        }
    }

    protected void ReleaseEffect(string name, float lifeTime,Transform flowTarget)
    {
        // Both the prefab and the follow target must be non-null. The effect is parented to
        // flowTarget, so it moves with it and is destroyed along with it.
        if (effectObject != null && flowTarget != null)
        {
            GameObject xffectObj = Instantiate(effectObject) as GameObject;
            xffectObj.transform.parent = flowTarget;
            xffectObj.transform.forward = flowTarget.forward;
            xffectObj.transform.localPosition = Vector3.zero;
            xffectObj.name = name;
            effectObject = null;
            Destroy(xffectObj, lifeTime);
        }
    }
}
