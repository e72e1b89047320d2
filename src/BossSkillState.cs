/*
 * Runs a boss skill as a repeating timed cycle: Enter caches the soldier component and measures
 * the flame skill's animation length, and each Execute call counts frame time against that length.
 * On the first frame of each cycle the skill is fired once through callSkill; when the count
 * passes the length it resets, and the next frame fires again, so the skill repeats until the
 * state machine leaves this state.
 */
using UnityEngine;

public class BossSkillState : FSMState {

    #region 成员变量
    #endregion

    #region 构造方法

    public BossSkillState(string name)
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
        // This length bounds each cycle; if it is 0, one frame fires and the next only resets, so
        // the skill is called every other frame.
        mActionTime = solider.caluateAnimationTime(Constrant.FSM_BossSkill_flame);
        Debug.LogError("SoliderAttrackState :: enter state  ::  mActionTime" + mActionTime);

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
            if (solider != null && mCurrentTime <= mActionTime)
            {
                if (mIsFirst)
                {
                    mIsFirst = false;
                    Debug.LogError("SoliderAttrackState :: Execute state");
                    solider.callSkill(Constrant.FSM_BossSkill_flame);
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
