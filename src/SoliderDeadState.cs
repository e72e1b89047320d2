/*
 * Final state for a soldier: Enter caches the soldier, reads the length of the animation named by
 * FSM_Extern_Dead and sets the no-break flag, and each Execute call while the state is active asks
 * the soldier to destroy itself.
 */
using UnityEngine;

public class SoliderDeadState : FSMState {

    #region 成员变量
    #endregion

    #region 构造方法

    public SoliderDeadState(string name)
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
        mActionTime = solider.caluateAnimationTime(Constrant.FSM_Extern_Dead);

        mCurrentTime = 0.0f;
        mIsFirst = true;
        // Unlike the other states' Enter, this one sets the flag to true, so IsNoBreak reads true
        // for the whole stay.
        mIsNoBreak = true;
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
            if (solider != null)
            {
                	// Called on each Execute while the state is active; the timer set in Enter is
                	// not consulted here.
                	solider.destorySoldier();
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
