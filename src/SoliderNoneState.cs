/*
 * Idles without acting: Enter caches the soldier and reads the length of the animation named by
 * FSM_Extern_None, and Execute only advances the timer until it reaches that length, leaving
 * CurrentTime and ActionTime for outside code to compare.
 */
using UnityEngine;

public class SoliderNoneState : FSMState {

    #region 成员变量
    #endregion

    #region 构造方法

    public SoliderNoneState(string name)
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
        mActionTime = solider.caluateAnimationTime(Constrant.FSM_Extern_None);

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
		// The timer test sits in the outer condition, so once the length is reached Execute does
		// nothing; a length of 0 leaves the count at 0 and mIsFirst true.
		if (mBeginAction && entity != null&&mCurrentTime < mActionTime)
		{
			if (mIsFirst)
			{
				mIsFirst = false;
			}
            mCurrentTime +=Time.deltaTime;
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
