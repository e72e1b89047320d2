/*
 * Runs a soldier's basic attack as repeating cycles timed by the attack animation length. Each
 * cycle calls the soldier's attack once, on its first frame, if the scene's HeroComponent reports
 * isAttackAble at that moment, then counts frame time; past the length the cycle resets.
 * mSkillTime keeps growing across cycles until Enter or Exit clears it.
 */
using UnityEngine;

public class SoliderAttrackState : FSMState {

    #region 成员变量

  
    private float skillTime;
    /// <summary>
    /// Found with FindObjectOfType when the state is built, and looked up again on each Execute
    /// while it is still null.
    /// </summary>
    private HeroComponent hero;
    #endregion

    #region 构造方法

    public SoliderAttrackState(string name)
    {
        mStateName = name;
        mIsFinish = false;
        mBeginAction = true;
        mCurrentTime = 0.0f;
        mIsFirst = true;
        mIsNoBreak = false;
        mSkillTime = 0.0f;
        hero = UnityEngine.Object.FindObjectOfType(typeof(HeroComponent)) as HeroComponent;
       
    }

    public float mSkillTime
    {
        get
        {
            return skillTime;
        }
        set
        {
            skillTime = value;
        }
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
        SoldierCompontent solider = entity.GetComponent<SoldierCompontent>();
        mActionTime = solider.caluateAnimationTime(Constrant.FSM_Extern_Attack);   //动画播放时间
        Debug.LogError("SoliderAttrackState :: enter state  ::  mActionTime" + mActionTime);
        mCurrentTime = 0.0f;
        mIsFirst = true;
        mIsNoBreak = false;
        mSkillTime = 0;

    }

    /// <summary>
    /// 重写   执行   执行状态时
    /// </summary>
    /// <param name="entity"></param>
    public override void Execute(GameObject entity)
    {
        if (mBeginAction && entity != null)
        {
            // Fetched from the entity on every frame rather than cached.
            SoldierCompontent solider = entity.GetComponent<SoldierCompontent>();

            if (hero == null)
            {
                hero = UnityEngine.Object.FindObjectOfType(typeof(HeroComponent)) as HeroComponent;
            }

            // Without a hero the else branch runs each frame and holds the cycle at its start, so
            // no attack happens until a hero is found.
            if (solider != null && mCurrentTime <= mActionTime && hero != null)
            {
                if (mIsFirst)
                {
                    mIsFirst = false;
                    // The check is made only on the cycle's first frame; if the hero cannot be
                    // attacked then, that whole cycle passes without an attack even if it becomes
                    // attackable later.
                    if(hero.isAttackAble)
                          solider.attack();    //攻击方法
                }
                mCurrentTime += Time.deltaTime;
                mSkillTime += Time.deltaTime;
                // With an attack animation of 1.0 s, the state locks from 0.5 s onward. mIsNoBreak
                // is reset when the cycle restarts, so each cycle locks again from its midpoint.
                if(mCurrentTime>=mActionTime/2){
              
               	 		mIsNoBreak=true;
                }
            }
            else
            {
                mCurrentTime = 0;
                mIsFirst = true;
                mIsNoBreak = false;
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
        mSkillTime = 0.0f;
    }

    #endregion
}
