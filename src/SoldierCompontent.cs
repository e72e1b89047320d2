/*
 * Runs an enemy soldier unit: init copies its stats from EnemyData, adds a camp footprint, creates
 * a hit-spark effect and builds a finite-state machine. Each frame while the scene is PLAYING,
 * Update evaluates the transition checks that the current FSM state lists, ticks the machine and
 * turns the body toward its velocity. Movement goes through the navigation agent toward attackable
 * points around the HeroComponent found in the scene, and attacks pass an AttackInfo built from
 * EnemyData to the hero's MilitaryObject. Incoming hits lower blood, show floating text, may push
 * the soldier back with iTween and then schedule either the dying path or a return to None. A
 * coarse SoldierState enum is kept alongside the FSM, and init must run before Update reaches the
 * FSM it creates.
 */
using System.Globalization;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Awake fetches both required components with GetComponent, and the rest of the class uses them
/// without null checks, so these attributes keep them present.
/// </summary>
[RequireComponent(typeof(NavigationAgentComponent))]
[RequireComponent(typeof(SoldierAnimationComponent))]

public class SoldierCompontent : MilitaryObject
{
    /// <summary>
    /// Coarse status kept alongside the FSM. Hit handlers, the victory, faild and normal calls, and
    /// the navigation callbacks read and write it. Hits are ignored while it is Dead or Deing.
    /// </summary>
    public enum SoldierState
    {
        None,
        Stay,
        Moving,
        Attack,
        Attacked,
        Deing,
        Away,
        Dead,
        Faild,
        Victory
    }

    protected Transform myTransform;
    protected Rigidbody rigidBody;
    protected NavigationAgentComponent naviComponent;
    protected PathGridComponent pathGridComponent;
    protected RoleFootPrintComponent roleFootPrintComponent;
    protected SoldierAnimationComponent animationCompontent;

    protected HeroComponent heroComponent;
    protected BloodBarListener bloodListener;
    /// <summary>
    /// Source of every stat. init stores it, and the FSM checks, the damage formulas and the health
    /// bar all read it afterwards.
    /// </summary>
    protected EnemyData info;

    /// <summary>
    /// Current hit points, starting at info.e_blood. addBlood caps them at that maximum, while hits
    /// can push them below zero. Any value at or under zero counts as dying for the FSM checks and
    /// hides the health bar.
    /// </summary>
    protected int blood;
    /// <summary>
    /// Copied from e_defense and read only by magicAttacked; the physical damage formula reads
    /// info.e_defense directly.
    /// </summary>
    protected int defense;

    /// <summary>
    /// Hit effect parented to the soldier. It stays inactive until showAttacked turns it on, and
    /// finishAttacked and setToDeingState turn it off again.
    /// </summary>
    protected GameObject sparkObj;
    protected SoldierState state = SoldierState.None;
    protected GameObject attackTarget;

    /// <summary>
    /// Counts consecutive failed path requests. Both success callbacks reset it, and a warning is
    /// logged once it goes above five.
    /// </summary>
    protected int navigationFaildCount;

    protected SkinnedMeshRenderer skinMeshRenderer;

    /// <summary>
    /// Kept as a field so physicalAttacked can check it before forcing the Die state.
    /// </summary>
    private SoliderAttrackState attrackState;

    protected FSMSystem mFsmSystem;

    /// <summary>
    /// This class only ever sets it to true, in OnSteeringRequestSucceeded.
    /// </summary>
    public bool mSuccess;
    /// <summary>
    /// Set to true by physicalAttacked when a hit staggers the soldier; this class never clears it.
    /// </summary>
    public bool misBreakAtrrack;

    protected List<Vector3> roadCenters = new List<Vector3>();

    /// <summary>
    /// Fade alpha used while the soldier is removed. It starts at 1 and destorySoldier lowers it
    /// toward zero.
    /// </summary>
    protected float disapper = 1.0f;

    /// <summary>
    /// Call this once after spawning. A second call would add another RoleFootPrintComponent,
    /// instantiate a second spark and rebuild the FSM from None. The steering agent is optional, so
    /// max speed is set only when one exists.
    /// </summary>
    public void init(EnemyData data, SimpleRTS.Camp theCamp)
    {
        info = data;
        blood = info.e_blood;
        defense = info.e_defense;

        state = SoldierState.None;
        myTransform = transform;

        roleFootPrintComponent = gameObject.AddComponent<RoleFootPrintComponent>();
        roleFootPrintComponent.init(theCamp);

        skinMeshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
        SteeringAgentComponent moveComponent = GetComponent<SteeringAgentComponent>();
        if (moveComponent != null)
        {
            moveComponent.m_maxSpeed = info.e_speed;
        }
        // The spark prefab is loaded from Resources and parented to the soldier so it follows the
        // unit around.
        sparkObj = Instantiate(Resources.Load("Effects/Prefabs/Spark")) as GameObject;
        sparkObj.transform.parent = myTransform;
        sparkObj.transform.localPosition = sparkObj.transform.position;
        sparkObj.transform.localRotation = sparkObj.transform.localRotation;

        // Autoplay is turned off so the spark plays only when a hit calls Play.
        sparkObj.animation.playAutomatically = false;
        sparkObj.SetActive(false);

        // The hero may not exist yet at spawn. checkObjectFsmState retries this lookup every frame
        // until it succeeds.
        heroComponent = FindObjectOfType(typeof(HeroComponent)) as HeroComponent;
       
        //初始化状态机
        initFSMSystem();
    }

    /// <summary>
    /// Registers seven states. Each one gets the events that checkObjectFsmState evaluates while
    /// that state is current, in the order they are added here, and the machine then starts in
    /// None. Dead has no events, so once reached the machine stays there. The other states, except
    /// None, check Event_Die_Blood first, so death wins over any distance-based transition.
    /// </summary>
    public virtual void initFSMSystem()
    {
        mFsmSystem = new FSMSystem(myTransform.gameObject);

        #region 攻击状态


        // Attack leaves on death or through Event_AttrackToMove. That event is evaluated by
        // checkStayToMove, whose non-Stay branch switches to Move as soon as the hero is farther
        // than e_attackradius.
        attrackState = new SoliderAttrackState(Constrant.FSM_STATENAME_ATTRACK);
        attrackState.addNextEventList(FSMEVENTDATA.FSMEventData.Event_Die_Blood);
        attrackState.addNextEventList(FSMEVENTDATA.FSMEventData.Event_AttrackToMove);
        mFsmSystem.addState(attrackState);

        #endregion

        #region 被攻击状态
        // Attacked returns to None through checkAttrackedToNone once the state's CurrentTime
        // reaches its mActionTime.
        SoliderAttrackedState attrackedState = new SoliderAttrackedState(Constrant.FSM_STATENAME_ATTRACKED);
        attrackedState.addNextEventList(FSMEVENTDATA.FSMEventData.Event_Die_Blood);
        attrackedState.addNextEventList(FSMEVENTDATA.FSMEventData.Event_AttackedToNone);
        mFsmSystem.addState(attrackedState);
        #endregion

        #region 无状态
        // None has a single, time-based exit to Stay and no death check. A soldier killed while in
        // None first passes into Stay, then dies on a later frame.
        SoliderNoneState noneState = new SoliderNoneState(Constrant.FSM_STATENAME_NONE);
        noneState.addNextEventList(FSMEVENTDATA.FSMEventData.Event_NoneToStay_Time);
        mFsmSystem.addState(noneState);
        #endregion

        #region 静止状态

        // Stay registers both distance events. checkStayToAttrack gives Attack when the hero is
        // within range, and checkStayToMove gives Move when it is beyond range, but only after the
        // Stay state reports mIsFinish.
        SoliderStayState stayState = new SoliderStayState(Constrant.FSM_STATENAME_STAY);
        stayState.addNextEventList(FSMEVENTDATA.FSMEventData.Event_Die_Blood);
        stayState.addNextEventList(FSMEVENTDATA.FSMEventData.Event_MoveToAttrack_Distance);
        stayState.addNextEventList(FSMEVENTDATA.FSMEventData.Event_StayToMoveorAttack_Distance);
        mFsmSystem.addState(stayState);
        #endregion

        #region 死亡状态
        SoliderDieState dieState = new SoliderDieState(Constrant.FSM_STATENAME_DIE);
        dieState.addNextEventList(FSMEVENTDATA.FSMEventData.Event_DieToDead);
        mFsmSystem.addState(dieState);
        #endregion

        #region 状态已死亡
        SoliderDeadState deadState = new SoliderDeadState(Constrant.FSM_STATENAME_DEAD);
        mFsmSystem.addState(deadState);
        #endregion

        #region 移动状态
        // Move has no direct way back to Stay. It leaves only on death or when the hero comes
        // within e_attackradius.
        SoliderMoveState moveState = new SoliderMoveState(Constrant.FSM_STATENAME_MOVE);
        moveState.addNextEventList(FSMEVENTDATA.FSMEventData.Event_Die_Blood);
        moveState.addNextEventList(FSMEVENTDATA.FSMEventData.Event_MoveToAttrack_Distance);
        mFsmSystem.addState(moveState);
        #endregion

        mFsmSystem.changeObjectState(noneState);
    }

    /// <summary>
    /// Caches the two required components, the rigidbody that faceMovementDirection reads, and the
    /// scene's PathGridComponent.
    /// </summary>
    void Awake()
    {

        naviComponent = GetComponent<NavigationAgentComponent>();
        animationCompontent = GetComponent<SoldierAnimationComponent>();
        pathGridComponent = FindObjectOfType(typeof(PathGridComponent)) as PathGridComponent;
        rigidBody = GetComponent<Rigidbody>();
        myTransform = transform;
    }
    // Use this for initialization
    void Start()
    {
        // Like Update, this does nothing when no map is loaded outside a daily task. It only
        // promotes the coarse enum from None to Stay and leaves the FSM alone.
        if (Constrant.CurrentMap == null && !Constrant.isDailyTask)
        {
            return;
        }
        if (state == SoldierState.None)
        {
            state = SoldierState.Stay;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Two gates stop all behaviour: no map outside a daily task, or a scene not in PLAYING.
        // The order matters: a transition is chosen from the current state first, then the
        // possibly new state ticks, then the body is turned.
        if (Constrant.CurrentMap == null && !Constrant.isDailyTask)
        {
            return;
        }
        if (SceneManager.getSceneManager().getGameState() != SceneManager.GameState.PLAYING)
        {
            return;
        }
        checkObjectFsmState();
        mFsmSystem.FSMUpdata();
        faceMovementDirection();
    }
    void LateUpdate()
    {
        // The bar is drawn only while a map is set. At zero or less blood it is destroyed instead
        // of updated.
        if (Constrant.CurrentMap == null)
        {
            return;
        }
        if (blood <= 0)
        {
            hideBlood();
            return;
        }
        showBlood();
    }

    /// <summary>
    /// Each call lowers alpha by deltaTime / 1.5. At 60 fps that is about 0.011 per frame, so the
    /// alpha goes from 1.0 to zero in about 90 frames, and then the GameObject is destroyed.
    /// Writing sharedMaterial also fades every renderer that shares the material.
    /// </summary>
    public void destorySoldier()
    {
        disapper -= Time.deltaTime / 1.5f;
        if (disapper > 0)
        {
            skinMeshRenderer.sharedMaterial.SetFloat("_Alpha", disapper);
        }
        if (disapper <= 0)
        {
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Returns a period of zero for any skill name.
    /// </summary>
    public float callSkill(string skillName)
    {
        float period = 0;
        return period;
    }

    /// <summary>
    /// Creates the bar lazily, 3 units above the soldier, in its camp's colours. It then sets the
    /// fill ratio, for example 30 of 120 blood gives 0.25.
    /// </summary>
    private void showBlood()
    {
        if (bloodListener == null)
        {
            bloodListener = MenuManager.getMenuManager().showBlood(myTransform, new Vector3(0, 3, 0), false, roleFootPrintComponent.camp);
        }
        bloodListener.updateValue((blood * 1.0f) / info.e_blood);
    }

    /// <summary>
    /// Clearing the reference lets showBlood build a new bar if blood later rises above zero again.
    /// </summary>
    private void hideBlood()
    {
        if (bloodListener != null)
        {
            Destroy(bloodListener.gameObject);
            bloodListener = null;
        }
    }

    /// <summary>
    /// Raises blood and clamps it to the maximum. For example, 90 + 25 with a maximum of 100 gives
    /// 100. There is no lower clamp.
    /// </summary>
    public void addBlood(int num)
    {
        blood = blood + num;
        if (blood > info.e_blood)
        {
            blood = info.e_blood;
        }
    }

    /// <summary>
    /// Drives the coarse enum state. It first requests movement toward the hero and ticks the FSM,
    /// then per state runs the dying check, retries the hero lookup, stops in range while Moving,
    /// or fades out once Dead.
    /// </summary>
    private void checkTask()
    {
        findEnemyToAttackOrMove();
        if (mFsmSystem != null)
        {
            mFsmSystem.FSMUpdata();
        }

        // The same dying check comes first in most cases, so a soldier at zero blood never moves
        // on to its normal per-state behaviour.
        switch (state)
        {
            case SoldierState.None:
                if (blood <= 0)
                {
                    setToDeingState();
                    break;
                }
                state = SoldierState.Stay;
                break;

            case SoldierState.Stay:
                if (blood <= 0)
                {
                    setToDeingState();
                    break;
                }

                if (heroComponent == null)
                {
                    heroComponent = FindObjectOfType(typeof(HeroComponent)) as HeroComponent;
                    break;
                }

                findEnemyToAttackOrMove();
                break;


            case SoldierState.Moving:
                if (blood <= 0)
                {
                    setToDeingState();
                    break;
                }
                if (heroComponent == null)
                {
                    heroComponent = FindObjectOfType(typeof(HeroComponent)) as HeroComponent;
                    break;
                }
                findEnemyCanAttack();
                break;

            case SoldierState.Attack:
                mFsmSystem.FSMUpdata();
                break;

            case SoldierState.Attacked:
                if (blood <= 0)
                {
                    setToDeingState();
                    break;
                }
                break;

            case SoldierState.Away:
                if (blood <= 0)
                {
                    setToDeingState();
                    break;
                }
                break;

            case SoldierState.Deing:
                break;

            // Dead calls destorySoldier once per pass, so the fade only moves forward while this
            // keeps being called.
            case SoldierState.Dead:
                destorySoldier();
                break;
        }
    }

    /// <summary>
    /// Once the hero is within e_attackradius, the active path is cancelled. For example, with
    /// radius 2, a distance of 1.8 stops the soldier.
    /// </summary>
    private void findEnemyCanAttack()
    {
        float distance = Vector3.Distance(myTransform.position, heroComponent.transform.position);

        if (distance <= info.e_attackradius)
        {
            cancleMoving();
        }
    }

    public virtual void PatrollMove()
    {
  
    }

    /// <summary>
    /// Does nothing when the hero is already in range. Otherwise it tries the hero footprint's
    /// attackable points in list order and stops at the first point whose path request the
    /// navigation agent accepts. An empty or null list only logs a warning.
    /// </summary>
    public void findEnemyToAttackOrMove()
    {
        float distance = Vector3.Distance(myTransform.position, heroComponent.transform.position);
        if (distance > info.e_attackradius)
        {
            List<Vector3> avilablePoints = heroComponent.GetComponent<FootPrintComponent>().getAttackAblePoints();
            if (avilablePoints != null && avilablePoints.Count > 0)
            {
                foreach (Vector3 point in avilablePoints)
                {
                    if (moveToPoint(point))
                    {
                        break;
                    }
                }
            }
            else
            {
                Debug.LogWarning("no avilable point found for build : " + heroComponent.name);
            }
        }
    }

    /// <summary>
    /// Returns the navigation agent's acceptance of the request, with 1.0 passed as the second
    /// argument. A false result lets findEnemyToAttackOrMove move on to the next candidate point.
    /// </summary>
    public virtual bool moveToPoint(Vector3 p)
    {  
        //路径不存在，判定为阻挡，重新寻找目标
        if (naviComponent.MoveToPosition(p, 1.0f))
        {
            animationCompontent.playRunAnimation();
            return true;
        }
        else
        {
            Debug.LogError("Faild to move to point " + p);
            return false;
        }
    }

    /// <summary>
    /// Returns the clip period reported by the animation component, or 0 when that component is
    /// missing.
    /// </summary>
    public virtual float PlayAnimationByName(string name, WrapMode mode)
    {
        float period = 0;
        if (animationCompontent != null)
        {
            period = animationCompontent.playAnimationByName(name, mode);
        }
        else
        {
            Debug.Log("SoliderComponent::PlayAnimationByName animationCompontent is erro ");
        }
        return period;
    }

    /// <summary>
    /// Stops navigation, faces the hero, plays the attack clip at e_attackspeed and deals damage at
    /// once through showAttackEffect. It returns the delay until the next swing, for example 0.8 +
    /// 1.2 = 2.0 seconds.
    /// </summary>
    public virtual float attack()
    {
        cancleMoving();
        state = SoldierState.Attack;
        if (heroComponent != null)
        {
            myTransform.LookAt(heroComponent.transform.position);
        }
        animationCompontent.playAttackAnimation(info.e_attackspeed);
        showAttackEffect();
        return info.e_attackspeed + info.e_attackperiod;
    }


    /// <summary>
    /// Switches to Stay while the current state's CurrentTime is still at most e_attackperiod, so
    /// None is normally left on the first check after entering it. This method changes the state
    /// itself and also returns the new state.
    /// </summary>
    public virtual FSMState checkNoneToStay()
    {
        FSMState curState = mFsmSystem.getCurrentState();
        if (curState != null && curState.CurrentTime <= info.e_attackperiod)
        {
            FSMState nextstate = mFsmSystem.findState(Constrant.FSM_STATENAME_STAY);
            if (nextstate != null)
            {
                mFsmSystem.changeObjectState(nextstate);
                return nextstate;
            }
        }
        return null;
    }

    /// <summary>
    /// Changes to Die itself when blood is at or below zero, and returns that state so the caller
    /// stops checking the remaining events.
    /// </summary>
    public virtual FSMState checkDieState()
    {
        Debug.Log("checkDieState() is run !!");
        if (blood <= 0)
        {
            FSMState nextstate = mFsmSystem.findState(Constrant.FSM_STATENAME_DIE);
            if (nextstate != null)
            {
                mFsmSystem.changeObjectState(nextstate);
                return nextstate;
            }
        }
        return null;
    }

    /// <summary>
    /// In Stay, this waits for mIsFinish before comparing distance. From any other state, such as
    /// Attack via Event_AttrackToMove, it compares at once. It returns Move only when the hero is
    /// beyond e_attackradius, and leaves the change to the caller.
    /// </summary>
    public virtual FSMState checkStayToMove()
    {

        FSMState curState = mFsmSystem.getCurrentState();
        if (curState != null && curState.mStateName.Equals(Constrant.FSM_STATENAME_STAY))
        {
            if (curState != null && curState.mIsFinish)
            {
                float distance = Vector3.Distance(myTransform.position, heroComponent.transform.position);
                if (distance > info.e_attackradius)
                {
                    FSMState nextstate = mFsmSystem.findState(Constrant.FSM_STATENAME_MOVE);

                    return nextstate;
                }
            }
        }
        else
        {
            float distance = Vector3.Distance(myTransform.position, heroComponent.transform.position);
            if (distance > info.e_attackradius)
            {
                FSMState nextstate = mFsmSystem.findState(Constrant.FSM_STATENAME_MOVE);
                return nextstate;
            }
        }

        return null;
    }

    /// <summary>
    /// The mirror of checkStayToMove: it returns Attack when the hero is within e_attackradius.
    /// Move also uses it and always takes the immediate branch. For example, with radius 3, a
    /// distance of 3.0 gives Attack and 3.01 gives null.
    /// </summary>
    public virtual FSMState checkStayToAttrack()
    {

        FSMState curState = mFsmSystem.getCurrentState();
        if (curState != null && curState.mStateName.Equals(Constrant.FSM_STATENAME_STAY))
        {
            if (curState.mIsFinish)
            {
                float distance = Vector3.Distance(myTransform.position, heroComponent.transform.position);
                if (distance > info.e_attackradius)
                {
                    return null;
                }
                
                FSMState nextstate = mFsmSystem.findState(Constrant.FSM_STATENAME_ATTRACK);
                return nextstate;
            }
        }
        else
        {
            float distance = Vector3.Distance(myTransform.position, heroComponent.transform.position);
            if (distance > info.e_attackradius)
            {
                return null;
            }

            FSMState nextstate = mFsmSystem.findState(Constrant.FSM_STATENAME_ATTRACK);
            return nextstate;
        }
        return null;
    }

    /// <summary>
    /// Moves Die to Dead only after the die state's mCurrentTime reaches its mActionTime, so the
    /// death clip can finish first.
    /// </summary>
    public virtual FSMState checkDeadState()
    {
        FSMState curState = mFsmSystem.getCurrentState();
        if (curState != null && curState.mStateName.Equals(Constrant.FSM_STATENAME_DIE) && curState.mCurrentTime >= curState.mActionTime)
        {
            FSMState nextstate = mFsmSystem.findState(Constrant.FSM_STATENAME_DEAD);
            if (nextstate != null)
            {
                return nextstate;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns Attack once the Attacked state has run for its full mActionTime; the caller performs
    /// the change.
    /// </summary>
    public virtual FSMState checkAttrackedToAttrack()
    {
        FSMState curState = mFsmSystem.getCurrentState();
        if (curState != null && curState.mStateName.Equals(Constrant.FSM_STATENAME_ATTRACKED) && curState.CurrentTime >= curState.mActionTime)
        {
            FSMState nextstate = mFsmSystem.findState(Constrant.FSM_STATENAME_ATTRACK);
            if (nextstate != null)
            {
                return nextstate;
            }
        }
        return null;
    }

    /// <summary>
    /// Same timing test as checkAttrackedToAttrack, but it returns None, which then resumes the
    /// None to Stay cycle.
    /// </summary>
    public virtual FSMState checkAttrackedToNone()
    {
        Debug.Log(" checkAttrackedToNone()() is run !!");
        FSMState curState = mFsmSystem.getCurrentState();
        if (curState != null && curState.mStateName.Equals(Constrant.FSM_STATENAME_ATTRACKED) && curState.CurrentTime >= curState.mActionTime)
        {
            FSMState nextstate = mFsmSystem.findState(Constrant.FSM_STATENAME_NONE);
            if (nextstate != null)
            {
                return nextstate;
            }
        }
        return null;
    }

    /// <summary>
    /// While no hero is found, it only retries the scene lookup and returns null, so the FSM cannot
    /// transition. Otherwise it walks the current state's events in registration order and commits
    /// the first check that returns a state. For example, in Stay with zero blood and the hero in
    /// range, Die is chosen over Attack. The Away and AttackToAway events never give a state here.
    /// </summary>
    public virtual FSMState checkObjectFsmState()
    {
        FSMState nextstate = null;
        if (heroComponent == null)
        {
            heroComponent = FindObjectOfType(typeof(HeroComponent)) as HeroComponent;
        }
        else
        {
            List<FSMEVENTDATA.FSMEventData> eventList = mFsmSystem.getCurrentState().getNextEventList();
            foreach (FSMEVENTDATA.FSMEventData eventData in eventList)
            {
                switch (eventData)
                {
                    case FSMEVENTDATA.FSMEventData.Event_NoneToStay_Time:
                        nextstate = checkNoneToStay();
                        break;
                    case FSMEVENTDATA.FSMEventData.Event_Die_Blood:
                        nextstate = checkDieState();
                        break;
                    case FSMEVENTDATA.FSMEventData.Event_DieToDead:
                        nextstate = checkDeadState();
                        break;
                    case FSMEVENTDATA.FSMEventData.Event_StayToMoveorAttack_Distance:
                        nextstate = checkStayToMove();
                        break;
                    case FSMEVENTDATA.FSMEventData.Event_MoveToAttrack_Distance:
                        nextstate = checkStayToAttrack();
                        break;
                    case FSMEVENTDATA.FSMEventData.Event_AttrackToMove:
                        nextstate = checkStayToMove();
                        break;
                    case FSMEVENTDATA.FSMEventData.Event_AttrackedToAttrack:
                        nextstate = checkAttrackedToAttrack();
                        break;
                    case FSMEVENTDATA.FSMEventData.Event_AttackedToNone:
                        nextstate = checkAttrackedToNone();
                        break;
                    case FSMEVENTDATA.FSMEventData.Event_AwayToMove_Point:

                        break;
                    case FSMEVENTDATA.FSMEventData.Event_AttackToAway_Blood:

                        break;
                }

                // Committing and returning at once means at most one transition happens per frame.
                if (nextstate != null)
                {
                    mFsmSystem.changeObjectState(nextstate);
                    return nextstate;
                }
            }
        }
        return nextstate;
    }

    //计算动作播放持续时间
    public virtual float caluateAnimationTime(string actionName)
    {
        // Attack and the external None action last a full cycle of e_attackperiod + e_attackspeed.
        // Stay lasts e_attackperiod. Die, run and attacked use their clip length, and any other
        // name gives 0.
        float period = 0;
        if (actionName.Equals(Constrant.FSM_Extern_None))
        {
			period = info.e_attackperiod + info.e_attackspeed;
        }
        else if (actionName.Equals(Constrant.FSM_Base_StayAnimationName))
        {
            period = info.e_attackperiod;
        }
        else if (actionName.Equals(Constrant.FSM_Base_DieAnimationName))
        {
            period = animationCompontent.checkAnimationTimeLength(actionName);
        }
        else if (actionName.Equals(Constrant.FSM_Base_RunAnimationName))
        {
            period = animationCompontent.checkAnimationTimeLength(actionName);
        }
        else if (actionName.Equals(Constrant.FSM_Extern_Attack))
        {
			period = info.e_attackperiod + info.e_attackspeed; 
        }
        else if (actionName.Equals(Constrant.FSM_Base_AttackedAnimationName))
        {
            period = animationCompontent.checkAnimationTimeLength(actionName);
        }

        return period;
    }

    /// <summary>
    /// Damage lands only if the hero is within e_attackradius when the swing happens and carries a
    /// MilitaryObject. The AttackInfo copies this soldier's offensive stats and transform;
    /// physicalAttacked in this class uses that transform for the knockback direction.
    /// </summary>
    public virtual void showAttackEffect()
    {
        if (heroComponent == null)
        {
            return;
        }
        float distance = Vector3.Distance(myTransform.position, heroComponent.transform.position);
        if (distance <= info.e_attackradius)
        {
            if (heroComponent != null)
            {
                MilitaryObject attackedOpject = heroComponent.GetComponent<MilitaryObject>();
                if (attackedOpject != null)
                {

                AttackInfo isAttracked = new AttackInfo();
                isAttracked.force = info.e_force;
                isAttracked.level = info.e_level;

                isAttracked.backRate = info.e_backrate;
                isAttracked.backRange = info.e_backrange;
                isAttracked.critRate = info.e_critrate;
                isAttracked.waitRate = info.e_waitrate;
                isAttracked.hit = info.e_hit;
                isAttracked.emenyType = info.type;
                isAttracked.objectTranform = myTransform;
                attackedOpject.physicalAttacked(isAttracked);

                }
            }
        }
    }

    public override AttackResult physicalAttacked(AttackInfo objectInfo)
    {
        AttackResult result = new AttackResult();
        // Hits are skipped while not attackable or while Dead or Deing. Every path returns the
        // same freshly created, unfilled result.
        if (!isAttackAble || state == SoldierState.Dead || state == SoldierState.Deing)
        {
            return result;
        }
        if (!sparkObj.animation.isPlaying)
        {
            sparkObj.animation.Play();
        }
        // Random.Range(1, 101) yields 1 to 100, and the test is strict. With e_dodge 20, rolls 1
        // to 19 dodge, which is a 19% chance.
        int index = Random.Range(1, 101);
        if (index < info.e_dodge)
        {
            //攻击无效
            //显示闪避文字
            MenuManager.getMenuManager().showDodgeText(myTransform.position);
            return result;
        }

        // The multiplier defaults to 1 when the matrix has no entry for this weapon type against
        // this soldier's type.
        string typeRestraint = "1";
        Debug.Log("objectInfo.weapon.type  :  "+objectInfo.weapon.type);
        if (Constrant.baseInfo.typeData.ContainsKey(objectInfo.weapon.type) && Constrant.baseInfo.typeData[objectInfo.weapon.type].ContainsKey(info.type))//检索反比例矩阵
        {
            typeRestraint = Constrant.baseInfo.typeData[objectInfo.weapon.type][info.type];
            Debug.Log("typeDataRestraint  : " + typeRestraint);
        }
        // Invariant culture makes the matrix strings parse with a '.' decimal point whatever the
        // device locale.
        float typeDataRestraint = float.Parse(typeRestraint, CultureInfo.InvariantCulture);

        // Reduction grows with defense but never reaches 1. For example, defense 50 with an
        // argument of 150 gives 50 / 200 = 0.25.
        float demagePrevent = info.e_defense / (float)(info.e_defense + Constrant.demagePreventArgument);

        // For example, force 80 with reduction 0.25 and multiplier 1.0 gives ceil(80 × 0.75 × 1.0)
        // = 60.
        int force = Mathf.CeilToInt(objectInfo.force * (1 - demagePrevent) * typeDataRestraint);

        index = Random.Range(1, 101);
        bool isCrit = false;
        // A roll at or under critRate crits, so critRate 10 means 10%. A crit multiplies by 1.5
        // and rounds up: 60 becomes 90, and 61 becomes 92.
        if (index <= objectInfo.critRate)
        {
            isCrit = true;
            //暴击
            force = Mathf.CeilToInt(force * 1.5f);
        }

        index = Random.Range(1, 101);
        float hit = 0;
        bool isWait = false;
        // The stagger chance adds the attacker's waitRate and its weapon's waitRate. If that roll
        // fails, a second roll from 0 to 100 against backRate also staggers and sets the knockback
        // distance to backRange.
        int backProbability = Mathf.CeilToInt(objectInfo.waitRate + objectInfo.weapon.e_waitrate);
        if (index <= backProbability)
        {
            isWait = true;
        }
        else
        {
            index = Random.Range(0, 101);
            if (index <= objectInfo.backRate)
            {
                isWait = true;
                hit = objectInfo.backRange;
            }
        }
        Debug.Log("hero::back  ::" + hit);
        // Any active path request is cancelled so the soldier stops where it was hit.
        blood -= force;
        naviComponent.CancelActiveRequest();

        if (isCrit)
        {
            MenuManager.getMenuManager().showCirtText(myTransform.position, force);
        }
        else
        {
            MenuManager.getMenuManager().showAttackText(myTransform.position,force);
        }
        float period = 0;
        // A stagger takes its duration from the attacked clip. It enters Attacked if the soldier
        // is still alive, otherwise it stops the attack animation and switches to Die.
        if (isWait)
        {
            period = animationCompontent.checkAnimationTimeLength(Constrant.FSM_Base_AttackedAnimationName);
            misBreakAtrrack = true;
            FSMState nextstate = mFsmSystem.findState(Constrant.FSM_STATENAME_ATTRACKED);
            if (nextstate != null && blood > 0)
            {
                mFsmSystem.changeObjectState(nextstate);
            }
            else
            {
                nextstate = mFsmSystem.findState(Constrant.FSM_STATENAME_DIE);
                if (attrackState != null)
                {
                    animationCompontent.stopAttrackAnimation();
                    mFsmSystem.changeObjectState(nextstate);
                }
            }
        }

        // Points from the attacker to this soldier, so knockback pushes it away from the hit.
        Vector3 attrackDirection = myTransform.position -  objectInfo.objectTranform.position;

        showAttacked(hit, period, objectInfo.weapon.type, attrackDirection);
        return result;
    }

    /// <summary>
    /// Unlike a physical hit, there is no dodge, crit or stagger roll and no knockback. The
    /// attacked animation always plays, and its length becomes the follow-up delay.
    /// </summary>
    public override AttackResult magicAttacked(AttackInfo objectInfo)
    {
        AttackResult result = new AttackResult();
        if (!isAttackAble || state == SoldierState.Dead || state == SoldierState.Deing)
        {
            return result;
        }
        if (!sparkObj.animation.isPlaying)
        {
            sparkObj.animation.Play();
        }
        float hit = 0;
        int force = objectInfo.force - Mathf.CeilToInt(defense / (defense + Constrant.StandardDefense));
        blood -= force;
        Debug.Log("Solider::magicAttacked  :"+blood);
        naviComponent.CancelActiveRequest();
        MenuManager.getMenuManager().showAttackText(myTransform.position, force);
        float period = animationCompontent.playAttackedAnimation();
        Vector3 attrackDirection = myTransform.position - objectInfo.objectTranform.position;

        showAttacked(hit, period, objectInfo.weapon.type, attrackDirection);
        return result;
    }

    /// <summary>
    /// Turns on the spark, sets the enum to Attacked, faces the hero's position at height zero,
    /// applies any knockback, and after period either starts dying or calls finishAttacked. A
    /// physical hit that did not stagger passes period 0.
    /// </summary>
    public virtual void showAttacked(float back,float period,string attracktype,Vector3 attrackDirection)
    {

        sparkObj.SetActive(true);
        sparkObj.animation.Play();

        state = SoldierState.Attacked;


        if (heroComponent != null)
        {
            Vector3 lookAtNormalScreen = heroComponent.transform.position;
            lookAtNormalScreen.y = 0;
            myTransform.LookAt(lookAtNormalScreen);
        }

        // Knockback applies only above 0.5 units. It casts along the push direction against the
        // land layer only, up to 100 units. If an obstacle is nearer than the push distance, the soldier
        // stops 2 units short of the hit point.
        if (back > 0.5f)
        {
            attrackDirection.Normalize();
            Ray ray = new Ray(myTransform.position, attrackDirection);
            RaycastHit hitInfo = new RaycastHit();
            bool hitLand = Physics.Raycast(ray, out hitInfo, 100f, 1 << Constrant.LandLayer);
            // When the ray hits nothing, hitInfo.point is the zero vector, so only hitLand decides
            // the branch. For example, with back 3 and land 2.5 units away, the soldier ends 0.5
            // units short of the hit point.
            Vector3 distance = hitInfo.point - myTransform.position;
            if (!hitLand || back < distance.magnitude)
            {
                iTween.MoveTo(gameObject, iTween.Hash("position", myTransform.position + ray.direction * back, "time", period));
            }
            else
            {
                Debug.DrawLine(myTransform.position, hitInfo.point, Color.red, 5);
                iTween.MoveTo(gameObject, iTween.Hash("position", hitInfo.point - ray.direction * 2, "time", period));
            }
        }

        if (blood <= 0)
        {
            Invoke("setToDeingState", period);
        }
        else
        {
            Invoke("finishAttacked", period);
        }
    }


    /// <summary>
    /// Returns the raw e_defense, which getDemagePrevent builds on.
    /// </summary>
    public override int calculateDefine()
    {
        int define = 0;
        define = info.e_defense;
        return define;
    }
    public override int calculateForce()
    {
        int force = 0;
        force = info.e_force;
        return force;
    }

    /// <summary>
    /// Called by Invoke after a hit that leaves blood above zero. It clears the spark and the tint
    /// and resets the enum to None.
    /// </summary>
    private void finishAttacked()
    {
        sparkObj.SetActive(false);
        showCommonColor();
        state = SoldierState.None;
    }

    /// <summary>
    /// Tints the material by attack type, and after 1 second showCommonColor turns the tint flag
    /// back on. An unknown type sets no tint but still schedules the reset.
    /// </summary>
    public override void showAttackedColor(string attrackType)
    {
        if (attrackType.Equals(Constrant.GameTypeRestraint_Wing))
        {
            skinMeshRenderer.sharedMaterial.SetFloat("_ShowRed", 0);
            skinMeshRenderer.sharedMaterial.SetColor("_Red", Color.red);
        }
        else if (attrackType.Equals(Constrant.GameTypeRestraint_Ground))
        {
            skinMeshRenderer.sharedMaterial.SetFloat("_ShowRed", 0);
            skinMeshRenderer.sharedMaterial.SetColor("_Red", Color.red);
        }
        else if (attrackType.Equals(Constrant.GameTypeRestraint_Fire))
        {
            skinMeshRenderer.sharedMaterial.SetFloat("_ShowRed", 0);
            skinMeshRenderer.sharedMaterial.SetColor("_Red", Color.blue);
        }
        else if (attrackType.Equals(Constrant.GameTypeRestraint_Electric))
        {
            skinMeshRenderer.sharedMaterial.SetFloat("_ShowRed", 0);
            skinMeshRenderer.sharedMaterial.SetColor("_Red", new Color(30, 60, 200));
        }
        else if (attrackType.Equals(Constrant.GameTypeRestraint_Dark))
        {
            skinMeshRenderer.sharedMaterial.SetFloat("_ShowRed", 0);
            skinMeshRenderer.sharedMaterial.SetColor("_Red", new Color(120, 60, 200));
        }

        Invoke("showCommonColor", 1);
    }

    /// <summary>
    /// Sets _ShowRed to 1 on the shared material, so every renderer using that material shows the
    /// normal colour again.
    /// </summary>
    private void showCommonColor()
    {
        skinMeshRenderer.sharedMaterial.SetFloat("_ShowRed", 1);
    }

    /// <summary>
    /// Used as iTween's oncomplete target when the soldier reaches the spot it steps aside to.
    /// </summary>
    public void returnToStayState()
    {
        state = SoldierState.Stay;
    }

    /// <summary>
    /// Stops hit visuals, makes the soldier unattackable, plays the die sound and the die clip. It
    /// does not touch the enum or the FSM; the FSM reaches Die through checkDieState or
    /// physicalAttacked.
    /// </summary>
    public void setToDeingState()
    {
        sparkObj.SetActive(false);
        showCommonColor();

        isAttackAble = false;
        AudioManager.getAudioManager().playSoundEffect(info.dieaudio);
        animationCompontent.StopAllAnimatinBesidesDie();
        animationCompontent.playDieAnimation();
    }

    /// <summary>
    /// This class's only assignment of Dead, which checkTask turns into the fade-out.
    /// </summary>
    protected void setToDeadState()
    {
        state = SoldierState.Dead;
    }

    protected void cancleMoving()
    {
        naviComponent.CancelActiveRequest();
    }

    /// <summary>
    /// Only horizontal speed above 0.1 turns the body. For example, a velocity of (0.05, 0, 0.05)
    /// has magnitude about 0.07 and leaves the facing as it is.
    /// </summary>
    protected virtual void faceMovementDirection()
    {
        Vector3 vel = rigidBody.velocity;
        vel.y = 0;
        if (vel.magnitude > 0.1)
            myTransform.forward = vel.normalized;
    }

    /**
     * 
     * 当寻路失败的时候被调用
     * 
     * */
    public virtual void OnNavigationRequestFailed()
    {
        // After a failed path, the soldier falls back to Stay. If any teammate on its footprint
        // has a name that sorts after its own, it steps aside, so of two overlapping soldiers only
        // the one with the lower name moves; its own name compares equal and is skipped. The move
        // is linear at speed 4 and ends in returnToStayState. If no blank position is found, the
        // state stays Away.
        state = SoldierState.Stay;
        navigationFaildCount++;
        List<GameObject> teammates = roleFootPrintComponent.getTeammateInMyPosition();
        foreach (GameObject teammate in teammates)
        {
            if (teammate.name.CompareTo(myTransform.name) > 0)
            {
                state = SoldierState.Away;
                bool isSuccess;
                Vector3 position = roleFootPrintComponent.getBlankPositionAround(out isSuccess);
                if (isSuccess)
                {
                    Hashtable param = new Hashtable();
                    param.Add("position", position);
                    param.Add("speed", 4);
                    param.Add("easetype", iTween.EaseType.linear);
                    param.Add("oncomplete", "returnToStayState");
                    iTween.MoveTo(gameObject, param);

                    animationCompontent.playRunAnimation();
                }
                break;
            }
        }
        if (navigationFaildCount > 5)
        {
            Debug.LogWarning(myTransform.name + " navigation faild!");
        }
        Debug.LogWarning(myTransform.name + " OnNavigationRequestFailed");
    }

    public void cancelAwayState()
    {
        state = SoldierState.Stay;
    }

    /// <summary>
    /// A successful steering request clears the failure streak and raises mSuccess.
    /// </summary>
    public virtual void OnSteeringRequestSucceeded()
    {
        navigationFaildCount = 0;
        mSuccess = true;
    }

    public virtual void OnNavigationRequestSucceeded()
    {
        navigationFaildCount = 0;
    }

    /// <summary>
    /// Faild, victory and normal are all ignored while Attacked, Dead or Deing, so they cannot
    /// override a hit reaction or death.
    /// </summary>
    public override void faild()
    {
        if (state == SoldierState.Attacked || state == SoldierState.Dead || state == SoldierState.Deing)
        {
            return;
        }
        state = SoldierState.Faild;
        cancleMoving();
    }
    public override void victory()
    {
        if (state == SoldierState.Attacked || state == SoldierState.Dead || state == SoldierState.Deing)
        {
            return;
        }
        state = SoldierState.Victory;
        cancleMoving();
        animationCompontent.playVictoryAnimation();
    }
    public override void normal()
    {
        if (state == SoldierState.Attacked || state == SoldierState.Dead || state == SoldierState.Deing)
        {
            return;
        }
        state = SoldierState.Stay;
    }

    public override int getBaseAttrack(AttackInfo isAttrack)
    {
        int attack = 0;
        // The level ratio uses float division. For example, level 10 against 5 gives 2, and force
        // 40 with demagePrevent 8 adds 40 × 0.25 × 0.2 = 2, so the result is ceil(4) = 4.
        attack = Mathf.CeilToInt((float)info.e_level / isAttrack.level + info.e_force * (2f / isAttrack.demagePrevent) * 0.2f);
        return attack;
    }

    public override int getDemagePrevent()
    {
        int demage = 0;
        int def = calculateDefine();
        // For example, level 10 and defense 30 give ceil((4 + 15) × 0.5) = ceil(9.5) = 10.
        demage = Mathf.CeilToInt((info.e_level * 0.4f + def * 0.5f) * 0.5f);
        return demage;
    }

    public override int getLevel()
    {
        int level = 0;
        level = info.e_level;
        return level;
    }

    /// <summary>
    /// Returns info.type, the same key physicalAttacked looks up as the column in the type matrix.
    /// </summary>
    public override string getTypeName()
    {
        string type = string.Empty;
        type = info.type;
        return type;
    }
}
