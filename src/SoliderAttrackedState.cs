/*
 * Plays the soldier's hit reaction once per entry: Enter caches the soldier and measures the hit
 * animation's length, and the first Execute starts the animation with WrapMode.Once. Later frames
 * only advance the timer, and once it passes the length the state does nothing more; it sets no
 * finish flag and never restarts, so leaving it is up to whatever changes states.
 */
using UnityEngine;

public class SoliderAttrackedState : FSMState {

    #region 成员变量
    #endregion

    #region 构造方法

    public SoliderAttrackedState(string name)
    {
        mStateName = name;
        mIsFinish = false;
        mBeginAction = true;
        mCurrentTime = 0.0f;
        mIsFirst = true;
        mIsNoBreak = false;
    }

    #endregion

    #region 状态接口
    /// <summary>
    /// 重写   进入  进入状态时
    /// </summary>
    /// <param name="entity"></param>
    public override void Enter(GameObject entity)
    {
        Debug.LogError("SoliderAttrackState :: enter state"+entity);
        mIsFinish = false;
        mBeginAction = true;
        if (solider == null)
        {
            solider = entity.GetComponent<SoldierCompontent>();
        }
        mActionTime = solider.caluateAnimationTime(Constrant.FSM_Base_AttackedAnimationName);
        mCurrentTime = 0.0f;
        mIsFirst = true;
        mIsNoBreak = false;
    }

    /// <summary>
    /// 重写   执行   执行状态时
    /// </summary>
    /// <param name="entity"></param>
    public override void Execute(GameObject entity)
    {
        if (mBeginAction && entity != null)
        {

            if (solider == null)
            {
                solider = entity.GetComponent<SoldierCompontent>();
            }
            // With <=, a length of 0 still plays the animation on the first frame, since 0 <= 0.
            if (solider != null && mCurrentTime <= mActionTime)
            {
                if (mIsFirst)
                {
                    mIsFirst = false;
                    Debug.LogError("SoliderAttrackState :: enter state");
                    solider.PlayAnimationByName(Constrant.FSM_Base_AttackedAnimationName, WrapMode.Once);
                  
                
                }
                // CurrentTime can be compared with ActionTime from outside to tell when the
                // reaction has run its full length.
                mCurrentTime += Time.deltaTime;
            }
          
        }
    }

    /// <summary>
    /// 重写   退出   退出状态时
    /// </summary>
    /// <param name="entity"></param>
    public override void Exit(GameObject entity)
    {
        mIsFinish = true;
        mBeginAction = false;
        mIsFirst = true;
        mCurrentTime = 0;
        mActionTime = 0;
    }

    #endregion
}
