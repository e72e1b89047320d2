/*
 * Repeats an attack on a timed cycle: Enter caches the soldier and takes the length of the
 * animation named by FSM_STATENAME_ATTRACK, and Execute calls attack once on the first frame of
 * each cycle, counts frame time, and resets when the count passes that length.
 */
using UnityEngine;

public class SoliderAwayState : FSMState {

    #region 成员变量
    #endregion

    #region 构造方法

    public SoliderAwayState(string name)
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
        mIsFinish = false;
        mBeginAction = true;

        if (solider == null)
        {
            solider = entity.GetComponent<SoldierCompontent>();
        }
        mActionTime = solider.caluateAnimationTime(Constrant.FSM_STATENAME_ATTRACK);   //动画播放时间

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
            // Trace with a length of 0.5 s and 0.25 s frames: the first frame attacks and counts
            // to 0.25, the next two reach 0.5 and 0.75, the fourth fails this test and only
            // resets, and the fifth attacks again, so one attack every four frames.
            if (solider != null && mCurrentTime <= mActionTime)
            {
                if (mIsFirst)
                {
                    mIsFirst = false;
                    solider.attack();
                }
                mCurrentTime += Time.deltaTime;
            }
            else
            {
                mCurrentTime = 0;
                mIsFirst = true;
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
