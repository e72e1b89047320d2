/*
 * Base class for the soldier states: it holds the timing and flag fields that the states reset in
 * Enter and Exit and advance in Execute, plus a per-state list of event values. FSMSystem calls
 * Enter on entry, Execute on each update and Exit on leaving, and the empty virtual methods here
 * let a subclass override only the ones it needs.
 */
using UnityEngine;
using System.Collections.Generic;

public class FSMState {

    #region 成员变量

    public string mStateName;             //名称
    public bool mIsFinish;                //状态是否完成
    public bool mBeginAction;             //是否开始执行状态
    public float mActionTime;             //状态执行时间      (切换动画)
    public float mCurrentTime;            //读秒
    public bool mIsFirst;                 //状态执行进来只执行一次,模拟开始
    public bool mIsNoBreak;            //状态不打断
    /// <summary>
    /// Most subclasses fill this lazily from the entity in Enter or Execute and keep it for later
    /// calls.
    /// </summary>
    public SoldierCompontent solider;

    /// <summary>
    /// Each state instance gets its own list, so event values added to one state never appear in
    /// another.
    /// </summary>
    List<FSMEVENTDATA.FSMEventData> nextStateEventList = new List<FSMEVENTDATA.FSMEventData>();

    #endregion

    #region 属性
    public float ActionTime
    {
        get
        {
            return mActionTime;
        }
        set
        {
            mActionTime = value;
        }
    }
    public float CurrentTime
    {
        get
        {
            return mCurrentTime;
        }
        set
        {
            mCurrentTime = value;
        }
    }
    public bool IsNoBreak
    {
       get
        {
            return mIsNoBreak;
        }
        set
        {
            mIsNoBreak = value;
        }
    }
    #endregion

    #region 状态接口
    /// <summary>
    /// 进入  进入状态时
    /// </summary>
    /// <param name="entity"></param>
    public virtual void Enter(GameObject entity)
    { 
    }

    /// <summary>
    /// 执行   执行状态时
    /// </summary>
    /// <param name="entity"></param>
    public virtual void Execute(GameObject entity)
    { 
    }

    /// <summary>
    /// 退出   退出状态时
    /// </summary>
    /// <param name="entity"></param>
    public virtual void Exit(GameObject entity)
    { 
    }

    #endregion

    #region 状态转换
    /// <summary>
    /// 获得下个状态事件列表
    /// </summary>
    /// <returns></returns>
    public List<FSMEVENTDATA.FSMEventData> getNextEventList()
    {
        return nextStateEventList;
    }

    /// <summary>
    /// 添加下个状态事件
    /// </summary>
    /// <param name="eventdata"></param>
    public void addNextEventList(FSMEVENTDATA.FSMEventData eventdata)
    {
        // Values are kept unique: adding one already present returns without change, so the list
        // acts as a small set kept in insertion order.
        if (nextStateEventList.Count == 0)
        {
            nextStateEventList.Add(eventdata);
        }
        else
        {
            foreach (FSMEVENTDATA.FSMEventData eventtt in nextStateEventList)
            {
                if (eventtt.Equals(eventdata))
                {
                    return;
                }
            }
            nextStateEventList.Add(eventdata);
        }
    }

    /// <summary>
    /// 删除下个状态事件
    /// </summary>
    /// <param name="eventdata"></param>
    public bool deleteNextEventList(FSMEVENTDATA.FSMEventData eventdata)
    {
        bool isdelete = true;
        // Removing inside the foreach works only because the method returns right after, before
        // the enumerator moves again; only the first match is removed, and false means the value
        // was absent.
        foreach (FSMEVENTDATA.FSMEventData eventtt in nextStateEventList)
        {
            if (eventtt.Equals(eventdata))
            {
                isdelete = nextStateEventList.Remove(eventtt);
                return isdelete;
            }
        }
        isdelete = false;
        return isdelete;
    }

    #endregion

}
