/*
 * Holds a soldier in its stay animation in one of two modes, picked each frame by the soldier's
 * misBreakAtrrack flag. When the flag is set, the animation is replayed once per frame until the
 * timer reaches its length, then mIsFinish turns true and the timer resets, so cycles repeat; when
 * it is clear, the animation starts looping on the first frame and the state is marked finished at
 * once.
 */
using UnityEngine;

public class SoliderStayState : FSMState {

    #region 成员变量
    #endregion

    #region 构造方法

    public SoliderStayState(string name)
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
        mActionTime = solider.caluateAnimationTime(Constrant.FSM_Base_StayAnimationName);   //动画播放时间
        Debug.LogError("SoliderStayState :: enter state  mActionTime : " + mActionTime);
        mCurrentTime = 0.0f;
        mIsFirst = true;
        mIsNoBreak = false;
    }

    public override void Execute(GameObject entity)
    {
        if (mBeginAction && entity != null)
        {
            if (solider == null)
            {
                solider = entity.GetComponent<SoldierCompontent>();
            }
            if (solider != null && solider.misBreakAtrrack)
            {
          
                
                
				Debug.LogError("SoliderStayState :: enter misBreakAtrrack pan duan    mCurrentTime :" +mCurrentTime + "  mActionTime" + mActionTime);
				
                // Worked example with a 1.0 s animation and 0.25 s frames: four frames play and
                // count to 1.0, the fifth sets mIsFinish and resets, and the sixth starts the next
                // cycle with mIsFinish false again.
                if (mCurrentTime < mActionTime)
                {
                    mIsFirst = false;
                    
                    solider.PlayAnimationByName(Constrant.FSM_Base_StayAnimationName, WrapMode.Once);
                    mIsFirst = false;
                    mIsFinish = false;
                    mCurrentTime += Time.deltaTime;
                }
                else
                {
                    mIsFinish = true;
                    mCurrentTime = 0;
                }
            }
            else
            {
                // If the flag was set on earlier frames of this entry, mIsFirst is already false,
                // so the looped play is not started.
                if (mIsFirst)
                {
                    Debug.LogError("SoliderAttrackState :: enter state" + entity);
                    solider.PlayAnimationByName(Constrant.FSM_Base_StayAnimationName, WrapMode.Loop);
                    mIsFirst = false;
                    mIsFinish = true;
                }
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
