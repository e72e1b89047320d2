/*
 * Runs an arrow tower with the same search-and-attack cycle as the flowing base camp. In Normal
 * state with blood above zero it targets the first enemy found in range. It schedules showArrow,
 * wait and normal from the attack clip's length plus info.b_period, and stays out of Normal
 * meanwhile. Physical hits subtract their force from blood, flash a spark effect and show the
 * number. A hit that takes blood to zero or below switches the tower to Dieing, which makes every
 * pending callback return early, and destroys it after the die clip.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlowingTowerComponent : BuildComponent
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
        // The spark effect is loaded from Resources, parented to the tower and kept from
        // autoplaying, so that it plays only when the tower is hit.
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
                // Only the first enemy returned is attacked, and an empty list leaves the tower
                // idle.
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

        
        // The clip length drives all three timings. If the clip is already playing it is 0, and
        // the arrow and wait fire at once.
        float time = playAttackAnimation();

        // For example, with a 1.5 s clip and a b_period of 1, the arrow appears at 0.75 s, the
        // tower waits at 1.5 s and it is Normal again at 2.5 s.
        Invoke("showArrow",time/2);
        Invoke("wait", time);
        Invoke("normal", time + info.b_period);

        myTransform.LookAt(target.enemy);

        // Update searches only in Normal, so one attack cycle at a time is scheduled.
        state = TowerState.Attacking;
    }
    #endregion

    #region demage
    public override AttackResult physicalAttacked(AttackInfo objectInfo)
    {
        AttackResult result = new AttackResult();

        needUpdateBlood = true;

        blood -= objectInfo.force;
        result.demage = objectInfo.force;

        // The spark is started only if it is not already playing, so rapid hits do not restart it.
        if (!sparkObj.animation.isPlaying)
        {
            sparkObj.animation.Play();
        }

        MenuManager.getMenuManager().showAttackText(myTransform.position, objectInfo.force);

        // When the tower dies it stops bar updates, refuses further attacks and enters Dieing,
        // which makes showArrow, wait and normal return early. Destroy waits for the die clip's
        // length, which is 0 if Die was already playing. A hit that leaves the tower alive plays a
        // sound instead.
        if ( blood <= 0)
        {
            needUpdateBlood = false;
            isAttackAble = false;
            state = TowerState.Dieing;
            Destroy(gameObject, playDieAnimation());
        }
        else
        {
            AudioManager.getAudioManager().playAttackedSoundEffect(objectInfo.emenyType);
        }

        return result;
    }

    #endregion

    void wait()
    {
        if (state == TowerState.Dieing || state == TowerState.Dead)
            return;

        state = TowerState.Waiting;
        playStayAnimation();
    }

    /// <summary>
    /// The public override is the hook that Invoke calls by name, and it returns the tower to
    /// target searching unless the tower is dying.
    /// </summary>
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
        // The arrow appears 6 units above the tower's pivot, unparented.
        obj.transform.position = myTransform.position + new Vector3(0, 6, 0);
        obj.name = "Arrow";
    }

    #region animation control

    /// <summary>
    /// The play helpers return the clip length only when they start the clip, otherwise 0, and
    /// callers use the result as a delay.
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
