/*
 * Runs a base camp that shoots arrows. While its state is Normal and blood is above zero, each
 * frame it asks footPrintComponent for enemies within info.b_attackradius and attacks the first
 * one. attack uses the attack clip's length to schedule three callbacks: showArrow halfway
 * through, wait at the end, and normal after a further info.b_period. The state switches to
 * Attacking, so Update stops searching until normal runs. Every callback returns early in Dieing
 * or Dead. Physical hits subtract their force from blood one for one and show the number.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlowingBaseCampComponent : BaseCampComponent
{
    GameObject arrowResource;
    GameObject sparkObj;
    TowerState state = TowerState.Normal;
    ArrowTarget target = new ArrowTarget();

    string AttackAnimationName = "Attack";
    string StayAnimationName = "Stay";
    string DieAnimationName = "Die";

    #region init

    void Start()
    {
        myTransform = transform;
        // The spark effect is parented to the camp with autoplay turned off, so it plays only when
        // code starts it.
        sparkObj = Instantiate(Resources.Load("Effects/Prefabs/Spark")) as GameObject;
        sparkObj.transform.parent = myTransform;
        sparkObj.transform.localPosition = sparkObj.transform.position;
        sparkObj.transform.localRotation = Quaternion.identity;
        sparkObj.animation.playAutomatically = false;
        playStayAnimation();
    }
    #endregion

    #region game loop

    void Update()
    {
        if (state == TowerState.Normal && blood >0 )
        {
            checkTask();
        }
    }
    #endregion

    #region ai
    void checkTask()
    {
        if (footPrintComponent != null)
        {
            List<GameObject> gobjs = footPrintComponent.getEnemyInRange(info.b_attackradius);

            if (gobjs != null)
            {
                // foreach with an immediate break takes only the first enemy in the list. An empty
                // list attacks nothing.
                foreach (GameObject g in gobjs)
                {
                    attack(g);
                    break;
                }
            }
        }
    }
    #endregion

    #region atack

    void attack(GameObject enemy)
    {

        if (enemy == null)
            return;

        target.enemy = enemy.transform;
        target.pos = enemy.transform.position;

        
        // Returns 0 when the clip is already playing, in which case the arrow and wait fire at
        // once and normal fires after info.b_period.
        float time = playAttackAnimation();

        // For example, with a 1.2 s clip and a b_period of 2, the arrow appears at 0.6 s, the camp
        // waits at 1.2 s and it returns to Normal at 3.2 s.
        Invoke("showArrow",time/2);
        Invoke("wait", time);
        Invoke("normal", time + info.b_period);

        myTransform.LookAt(target.enemy);

        // Leaving Normal is what keeps Update from scheduling a second attack while this one is in
        // flight.
        state = TowerState.Attacking;
    }

    void wait()
    {
        if(state == TowerState.Dieing || state ==TowerState.Dead)
            return;

        state = TowerState.Waiting;
        playStayAnimation();
    }

    public override void normal()
    {
        if (state == TowerState.Dieing || state == TowerState.Dead)
            return;

        state = TowerState.Normal;
        playStayAnimation();
    }

    void showArrow()
    {
        if (state == TowerState.Dieing || state == TowerState.Dead)
            return;

        if (arrowResource == null)
        {
            arrowResource = Resources.Load("Weapons/Prefabs/Arrow") as GameObject;
        }

        GameObject obj = Instantiate(arrowResource) as GameObject;
        // The arrow is spawned 6 units above the camp's pivot, without a parent, and named
        // "Arrow".
        obj.transform.position = myTransform.position + new Vector3(0, 6, 0);
        obj.name = "Arrow";
    }
    #endregion

    #region animation control

    /// <summary>
    /// Each play helper starts its clip only if that clip is not already playing and returns the
    /// clip's length, or 0 otherwise. Callers use the result as a delay.
    /// </summary>
    float playStayAnimation()
    {
        if (!animation.IsPlaying(StayAnimationName))
        {
            animation[StayAnimationName].wrapMode = WrapMode.Loop;
            animation.Play(StayAnimationName);
            return animation[StayAnimationName].length;
        }
        return 0;
    }


    float playAttackAnimation()
    {
        if (!animation.IsPlaying(AttackAnimationName))
        {
            animation[AttackAnimationName].wrapMode = WrapMode.Once;
            animation.Play(AttackAnimationName);
            return animation[AttackAnimationName].length;
        }
        return 0;
    }


    float playDieAnimation()
    {
        if (!animation.IsPlaying(DieAnimationName))
        {
            animation[DieAnimationName].wrapMode = WrapMode.Once;
            animation.Play(DieAnimationName);
            return animation[DieAnimationName].length;
        }
        return 0;
    }

    #endregion

    #region demage
    /// <summary>
    /// Damage equals objectInfo.force, with no defence applied. needUpdateBlood marks the bar for
    /// refresh.
    /// </summary>
    public override AttackResult physicalAttacked(AttackInfo objectInfo)
    {
        AttackResult result = new AttackResult();

        needUpdateBlood = true;

        blood -= objectInfo.force;
        result.demage = objectInfo.force;

        MenuManager.getMenuManager().showAttackText(myTransform.position, objectInfo.force);

        return result;
    }

    #endregion

    #region Nested type: TowerState

    enum TowerState
    {
        Normal,
        Attacking,
        Waiting,
        Dieing,
        Dead
    }
    #endregion
}
