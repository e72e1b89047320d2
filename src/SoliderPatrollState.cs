/*
 * Walks a soldier around a ring of random points: the first Enter builds PatrollPoint points near
 * the soldier, and each Execute that finds the soldier's mSuccess flag set sends it to the next
 * point and clears the flag. Enter sets mSuccess so the first Execute issues a move; after that a
 * new move is issued only once something sets mSuccess true again.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoliderPatrollState : FSMState {

    #region 成员变量
    public static  int PatrollPoint = 5;     //规格巡逻的点集合
    public List<Vector3> mPatrollPointList = new List<Vector3>();
    public Vector3 mCureentPoint;
    public Vector3 mEndPoint;
    public Vector3 mBreakPatrollPoint;
    /// <summary>
    /// Static, so the index is shared by every patrol state, and each new patrol state resets it to
    /// 1 in its constructor.
    /// </summary>
    public static int pointIndex;

    public bool isBackContinue;      //是否回来继续
    #endregion

    #region 构造方法

    public SoliderPatrollState(string name)
    {
        mStateName = name;
        mIsFinish = false;
        mBeginAction = true;
        mCurrentTime = 0.0f;
        mIsFirst = true;
        mIsNoBreak = false;
        mCureentPoint = new Vector3(0, 0, 0);
        pointIndex = 1;
        isBackContinue = false;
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
        solider.mSuccess = true;   //成功设置
		
        mActionTime = solider.caluateAnimationTime(Constrant.FSM_Extern_Attack);   //动画播放时间
        mIsNoBreak = false;

        isBackContinue = false;
        // mIsFirst is true only before the first entry, since Exit sets it to false, so the points
        // are built once and later entries reuse them.
        if (mIsFirst)
        {
            for (int i = 0; i < PatrollPoint; i++)
            {
                Vector3 direction;
                direction.x = Random.Range(-1.0f, 1.0f);
                direction.y = 0;
                direction.z = Random.Range(-1.0f, 1.0f);
                int disf = Random.Range(0, 10);
                // Worked example: at position (0,0,0), direction (0.3,0,0.4) normalises to
                // (0.6,0,0.8); with disf 5 the point is (3,0,4), and the z shift below makes it
                // (3,0,-6). The integer Random.Range gives 0 to 9, so a point can sit on the
                // soldier before that shift.
                Vector3 vett = entity.transform.position + direction.normalized * (float)disf;

                vett.z -= 10;              //控制向前寻路

                mPatrollPointList.Add(vett);
            }
            mIsFirst = false;
            // Replaced by the first Execute, which reads point 0 because pointIndex is reset to 0
            // just below.
            mEndPoint = mPatrollPointList[1];
            pointIndex = 0;
        }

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

            if (!isBackContinue)
            {

                if (solider != null && solider.mSuccess)      //成功设置
                {
                    mEndPoint = mPatrollPointList[pointIndex];

                    pointIndex++;

                    // Wraps after the last point, so with 5 points the targets run 0, 1, 2, 3, 4,
                    // 0 and so on.
                    if (pointIndex >= PatrollPoint)
                    {
                        pointIndex = 0;              //轮回设置
                    }

                    
                    Debug.Log("SoliderPatrollState :: mEndPoint:" + mEndPoint +"     timePeriod :"+Time.deltaTime) ;
                    solider.mSuccess = false;
                    solider.moveToPoint(mEndPoint);
                
                }
            }
           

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

        mIsFirst = false;
        mCurrentTime = 0;
        mActionTime = 0;

        // Enter clears this again, so it stays true only between Exit and the next Enter.
        isBackContinue = true;
        mCureentPoint = entity.transform.position;
    }

    #endregion
}
