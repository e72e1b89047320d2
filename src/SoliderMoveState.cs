/*
 * Keeps a soldier moving or engaging each frame: Enter caches the soldier and reads the run
 * animation length, and every Execute call hands control to findEnemyToAttackOrMove. The state has
 * no cycle or end of its own; it runs until the state machine switches away.
 */
using UnityEngine;

public class SoliderMoveState : FSMState {

    #region 成员变量
    #endregion

    #region 构造方法

    public SoliderMoveState(string name)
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
        mActionTime = solider.caluateAnimationTime(Constrant.FSM_Base_RunAnimationName);   //动画播放时间
        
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
			
				// Cleared on each Execute and set again only by Enter or Exit, so mIsFirst tells
				// only whether Execute has run since the state was entered.
				mIsFirst = false;
            if (solider != null)
            {
                solider.findEnemyToAttackOrMove();    //寻路方法
				
            }
            Debug.Log("a* xun lu suan fa cha xun shi jian  TIME :" +mCurrentTime);
           
            // The count is cleared and then set to this frame's delta, so the time logged above is
            // the previous frame's delta, not a running total.
            mCurrentTime = 0.0f;
            mCurrentTime += Time.deltaTime;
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
