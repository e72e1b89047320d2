/*
 * Drives one game object through a set of named states. The first state registered becomes current
 * without its Enter being run; each FSMUpdata call runs the current state's Execute, and
 * changeObjectState runs Exit on the old state, records it as previous, then runs Enter on the new
 * one. setPreState switches back using that record, so two calls in a row flip between the same
 * two states.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
/// <summary>
/// 状态机系统
/// </summary>
public class FSMSystem
{ 
    #region 成员变量
    List<FSMState> mFsmStateList;
    FSMState mPreState;
    FSMState mCurrentState;
    GameObject mObjectEntiy;
    #endregion

    #region 构造方法
    /// <summary>
    /// The entity given here is passed to every Enter, Execute and Exit call, so one system serves
    /// one object.
    /// </summary>
    public FSMSystem(GameObject entiy)
    {
        mFsmStateList = new List<FSMState>();
        mObjectEntiy = entiy;
      
        mPreState = null;
        mCurrentState = null;
    }
    #endregion

    #region 添加或删除状态列表
    /// <summary>
    /// 添加状态
    /// </summary>
    /// <param name="state"></param>
    public void addState(FSMState state)
    {
        if (state != null)
        {
            // Enter is not run here, so the first state's setup happens only when setCurrentState
            // or a state change enters it.
            if (mFsmStateList.Count == 0)
            {
                mFsmStateList.Add(state);
                mCurrentState = state;
            }
            else
            {
                foreach (FSMState statetmp in mFsmStateList)
                {
                    // Names must be unique: a second state with a name already in use is logged
                    // and dropped, even if it is a different object.
                    if (state.mStateName == statetmp.mStateName)
                    {
                        Debug.LogError("FSMSystem add fsm State is fail!the state in state list have the same state : " + state.mStateName);
                        return;
                    }
                }
                mFsmStateList.Add(state);
            }
        }
        else
        {
            Debug.LogError("FSMSystem add fsm State is fail! the state is null ");
        }
    }
    /// <summary>
    /// 删除状态
    /// </summary>
    /// <param name="state"></param>
    public void deleteState(FSMState state)
    {
        if (state != null)
        {
            foreach (FSMState statetmp in mFsmStateList)
            {
                if (state.mStateName == statetmp.mStateName)
                {
                    mFsmStateList.Remove(state);
                    return;
                }
            }
            Debug.LogError(" the state is not live in fsm list ");
        }
        else
        {
            Debug.LogError("FSMSystem add fsm State is fail! the state is null ");
        }
    }
    #endregion

    #region 状态获取或设置
    /// <summary>
    /// 寻找某个状态
    /// </summary>
    public FSMState findState(string stateName)
    {
        foreach (FSMState fsmState in mFsmStateList)
        {
            // Linear search by name; stateName must not be null, since Equals is called on it, and
            // null comes back when no state matches.
            if (stateName.Equals(fsmState.mStateName))
            {
                return fsmState;
            }
        }
        return null;
    }


    /// <summary>
    /// 设置当前状态
    /// </summary>
    /// <param name="state"></param>
    public void setCurrentState(FSMState state)
    {
        // Unlike changeObjectState, this skips Exit on the old state and leaves the previous-state
        // record as it was.
        mCurrentState = state;
        //调用开始执行方法
        mCurrentState.Enter(mObjectEntiy);
    }

    #endregion

    #region 改变状态,切换状态
    /// <summary>
    /// 更新 状态 
    /// </summary>
    public void FSMUpdata()
    {
        if (mCurrentState != null)
        {
            mCurrentState.Execute(mObjectEntiy);
        }
    }

    /// <summary>
    /// 改变状态
    /// </summary>
    /// <param name="state"></param>
    public void changeObjectState(FSMState state)
    {
        if (state == null)
        {
            Debug.LogError("this state is null!!");
            return;
        }
        //退出老状态
        mCurrentState.Exit(mObjectEntiy);

        //更新状态
        mPreState = mCurrentState;
        // Passing the current state is allowed: it is exited and entered again, and the
        // previous-state record then points at itself.
        mCurrentState = state;

        //进入新状态
        mCurrentState.Enter(mObjectEntiy);

    }

    /// <summary>
    /// 设置为之前状态
    /// </summary>
    public void setPreState()
    {  
            // Before any state change the record is null, so this call only logs an error and
            // leaves the current state as it is.
            changeObjectState(mPreState);
    }

    /// <summary>
    /// 获取目前状态
    /// </summary>
    /// <returns></returns>
    public FSMState getCurrentState()
    {
        return mCurrentState;
    }

    /// <summary>
    /// 获取之前状态
    /// </summary>
    /// <returns></returns>
    public FSMState getPreState()
    {
        return mPreState;
    }
    #endregion
}
