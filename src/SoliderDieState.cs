/*
 * Starts a soldier's dying sequence once: Enter caches the soldier and measures the die animation,
 * and the first Execute calls setToDeingState, after which frames only advance the timer until it
 * reaches that length. The state never restarts the sequence and never marks itself finished.
 */
using UnityEngine;

public class SoliderDieState : FSMState {

    #region 成员变量
    #endregion

    #region 构造方法

    public SoliderDieState(string name)
    {
        mStateName = name;
        mIsFinish = false;
        mBeginAction = true;
        mCurrentTime = 0.0f;
        mActionTime = 0;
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
        mIsFinish = false;
        mBeginAction = true;
        if (solider == null)
        {
            solider = entity.GetComponent<SoldierCompontent>();
        }
        mActionTime = solider.caluateAnimationTime(Constrant.FSM_Base_DieAnimationName);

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
            // The test is strict, unlike the <= in the attack states, so a die animation length of
            // 0 means setToDeingState is never called; with 1.0 s the call happens on the first
            // frame and timing stops once the count reaches 1.0.
            if (solider != null && mCurrentTime < mActionTime)
            {
                if (mIsFirst)
                {
                    mIsFirst = false;
                    
                    solider.setToDeingState(); //播放死亡动画
                }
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
