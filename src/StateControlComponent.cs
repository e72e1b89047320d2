/*
 * Drives a soldier's behaviour with a timed state machine that sits beside a NewSoldierComponent
 * on the same object. Every frame, Update advances a timer, counts lock times down and polls the
 * current state: Stay is re-evaluated every 0.3 s, Move every 0.5 s and Buffer every frame, while
 * Attack, Attacked, Die and Dead wait for the soldier to call back through the public soldier
 * methods. The evaluators choose between a buff skill, a skill attack, a normal attack or moving
 * by asking the soldier what lies in its watch, skill and attack areas. Locks are per-state
 * countdowns, and the Attack lock set after each attack is the cooldown before the next one.
 */
using UnityEngine;
using System.Collections.Generic;

public class StateControlComponent : MonoBehaviour {
    public enum SoldierState { None, 
          Stay, 
          Move, 
          Attack, 
          Attacked,
          Buffer,
          Skill,
          Die,
          Dead}

    /// <summary>
    /// Defaults to None, so the first Update stops the soldier and puts it into Stay.
    /// </summary>
    private SoldierState state;
    private NewSoldierComponent solder;
    /// <summary>
    /// Seconds since the last state change or the last poll; most transitions reset it to 0.
    /// </summary>
    private float stateLastPeriod;
    /// <summary>
    /// Remaining lock time per state, in seconds; any value above 0 means that state is locked.
    /// </summary>
    private Dictionary<SoldierState, float> statelocks = new Dictionary<SoldierState, float>();

    private bool isDeing;

    public struct StateLock{
        public SoldierState targetState;
        public float lockPeriod;
    }

    void Start()
    {
        // Start must run before Update so that the soldier reference and every lock key exist; the
        // dictionary indexer in upadteLockTime throws for a missing key.
        solder = gameObject.GetComponent<NewSoldierComponent>();

        statelocks.Add(SoldierState.None, 0);
        statelocks.Add(SoldierState.Stay, 0);
        statelocks.Add(SoldierState.Move, 0);
        statelocks.Add(SoldierState.Attack, 0);
        statelocks.Add(SoldierState.Attacked, 0);
        statelocks.Add(SoldierState.Die, 0);
        statelocks.Add(SoldierState.Dead, 0);
        statelocks.Add(SoldierState.Skill, 0);
        statelocks.Add(SoldierState.Buffer, 0);
    }

    void Update()
    { 
        stateLastPeriod += Time.deltaTime;
        upadteLockTime();
        switch (state)
        { 
            case SoldierState.None:
                checkNoneStateTask();
                break;
            case SoldierState.Stay:
                // At 60 fps this evaluates roughly every 19 frames, once the timer passes 0.3 s.
                if (stateLastPeriod > 0.3f)
                {
                    checkStayStateTask();
                    stateLastPeriod = 0;
                }
                break;
            case SoldierState.Move:
                if (stateLastPeriod > 0.5f)
                {
                    checkMoveStateTask();
                    stateLastPeriod = 0;
                }
                break;
            case SoldierState.Buffer:
                
                checkBufferTask();
                break;
            case SoldierState.Attack:
                break;
            case SoldierState.Attacked:
                break;
            case SoldierState.Die:
                break;
            case SoldierState.Dead:
                break;
        }
    }

    /// <summary>
    /// Each positive lock drops by the frame time and may end slightly below 0, which hasLock still
    /// reads as unlocked.
    /// </summary>
    private void upadteLockTime()
    {
        if (statelocks[SoldierState.None] > 0)
        {
            statelocks[SoldierState.None] -= Time.deltaTime;
        }
        if (statelocks[SoldierState.Stay] > 0)
        {
            statelocks[SoldierState.Stay] -= Time.deltaTime;
        }
        if (statelocks[SoldierState.Move] > 0)
        {
            statelocks[SoldierState.Move] -= Time.deltaTime;
        }
        if (statelocks[SoldierState.Attack] > 0)
        {
            statelocks[SoldierState.Attack] -= Time.deltaTime;
        }
        if (statelocks[SoldierState.Attacked] > 0)
        {
            statelocks[SoldierState.Attacked] -= Time.deltaTime;
        }
        if (statelocks[SoldierState.Die] > 0)
        {
            statelocks[SoldierState.Die] -= Time.deltaTime;
        }
        if (statelocks[SoldierState.Dead] > 0)
        {
            statelocks[SoldierState.Dead] -= Time.deltaTime;
        }
        if (statelocks[SoldierState.Skill] > 0)
        {
            statelocks[SoldierState.Skill] -= Time.deltaTime;
        }
    }

    private void changeToNoneState(){
        stateLastPeriod = 0;
        state = SoldierState.None;

        solder.stay();
    }

    private void checkNoneStateTask()
    {
        solder.stay();
        state = SoldierState.Stay;
    }

    private void changeToBufferState(){
        if (state == SoldierState.Die)
        {
            return;
        }

        stateLastPeriod = 0;
        if (state == SoldierState.Move)
        {
            solder.cancleMoving();
        }

        solder.useBufferSkill();
        state = SoldierState.Buffer;
    }

    private void checkBufferTask(){
        if (state == SoldierState.Die)
        {
            return;
        }

        // Same decision tree as checkStayStateTask minus the buff check; while the Attack lock
        // blocks every option, the soldier stays in Buffer and re-checks on the next frame.
        GameObject enemy = solder.findEnemyInWatchArea();
        if (enemy != null)
        {
            // Enemies in skill range take priority over the hero or normal enemies; while Attack
            // is locked, no attack is started and the state is left unchanged for the next poll.
            GameObject skillEnemy = solder.findEnemyInSkillAttackArea();
            if (skillEnemy != null)
            {
                if (skillEnemy != null && !hasLock(SoldierState.Attack))
                {
                    changeToAttackSkillState(skillEnemy);
                }
            }
            else
            {
                GameObject heroEnemy = solder.findHeroInAttackArea();
                if (heroEnemy != null)
                {
                    if (!hasLock(SoldierState.Attack))
                    {
                        changeToAttackState(heroEnemy);
                    }
                }
                else
                {
                    // With an enemy only in watch range and no hero in attack range, the soldier
                    // moves toward that enemy rather than moving without a target.
                    stateLastPeriod = 0;
                    state = SoldierState.Move;
                    solder.move(enemy);
                }
            }
        }
        else
        {
            GameObject skillEnemy = solder.findEnemyInSkillAttackArea();
            if (skillEnemy != null)
            {
                if (skillEnemy != null && !hasLock(SoldierState.Attack))
                {
                    changeToAttackSkillState(skillEnemy);
                }
            }
            else
            {
                GameObject normalEnemy = solder.findEnemyInAttackArea();
                if (normalEnemy != null)
                {
                    if (!hasLock(SoldierState.Attack))
                    {
                        changeToAttackState(normalEnemy);
                    }
                }
                else
                {
                    changeToMoveState();
                }
            }
        }
    }

    private void changeToStayState(){
        if (state == SoldierState.Die)
        {
            return;
        }
        stateLastPeriod = 0;
        solder.stay();
        state = SoldierState.Stay;
    }

    private void checkStayStateTask()
    {
        if (state == SoldierState.Die)
        {
            return;
        }

        // A pending buff skill takes priority over every attack.
        Skill tmpSkill = solder.findSoliderSkillBuffer();
        if (tmpSkill != null)
        {
            changeToBufferState();
            return;
        }

        GameObject enemy = solder.findEnemyInWatchArea();
        if (enemy != null)
        {
            GameObject skillEnemy = solder.findEnemyInSkillAttackArea();
            if (skillEnemy != null)
            {
                if (skillEnemy != null && !hasLock(SoldierState.Attack))
                {
                    changeToAttackSkillState(skillEnemy);
                }
            }
            else
            {
                GameObject heroEnemy = solder.findHeroInAttackArea();
                if (heroEnemy != null)
                {
                    if (!hasLock(SoldierState.Attack))
                    {
                        changeToAttackState(heroEnemy);
                    }
                }
                else
                {
                    stateLastPeriod = 0;
                    state = SoldierState.Move;
                    solder.move(enemy);
                }
            }
        }
        else
        {
            GameObject skillEnemy = solder.findEnemyInSkillAttackArea();
            if (skillEnemy != null)
            {
                if (skillEnemy != null && !hasLock(SoldierState.Attack))
                {
                    changeToAttackSkillState(skillEnemy);
                }
            }
            else
            {
                GameObject normalEnemy = solder.findEnemyInAttackArea();
                if (normalEnemy != null)
                {
                    if (!hasLock(SoldierState.Attack))
                    {
                        changeToAttackState(normalEnemy);
                    }
                }
                else
                {
                    // With nothing in any range, the soldier starts moving with no target.
                    changeToMoveState();
                }
            }
        }
    }

    private void checkSkillStateTask()
    { 
    }

    private void changeToMoveState(){
        stateLastPeriod = 0;
        state = SoldierState.Move;
        solder.move();
    }

    /// <summary>
    /// While moving, the soldier does not attack directly; it drops back to Stay when something
    /// comes into reach, and a later Stay poll picks the attack, which can follow up to 0.3 s after
    /// stopping.
    /// </summary>
    private void checkMoveStateTask()
    {
        Skill tmpSkill = solder.findSoliderSkillBuffer();
        if (tmpSkill != null)
        {
            changeToBufferState();
            return;
        }

        GameObject enemy = solder.findEnemyInWatchArea();
        if (enemy != null)
        {
            GameObject skillEnemy = solder.findEnemyInSkillAttackArea();
            if (skillEnemy != null)
            {
                if (skillEnemy != null)
                {
                    solder.stay();
                    state = SoldierState.Stay;
                }
            }
            else
            {
                skillEnemy = solder.findHeroInAttackArea();
                if (skillEnemy != null)
                {
                    solder.stay();
                    state = SoldierState.Stay;
                }
                else
                {
                    // Re-issues the move toward the watched enemy every 0.5 s so that the path
                    // follows it.
                    solder.move(enemy);
                }
            }
        }
        else
        {
            GameObject skillEnemy = solder.findEnemyInSkillAttackArea();
            if (skillEnemy != null)
            {
                if (skillEnemy != null)
                {
                    solder.stay();
                    state = SoldierState.Stay;
                }
            }
            else
            {
                GameObject normalEnemy = solder.findEnemyInAttackArea();
                if (normalEnemy != null)
                {
                    solder.stay();
                    state = SoldierState.Stay;
                }
                else
                {
                    solder.move();
                }
            }
        }
    }

    private void changeToAttackSkillState(GameObject enemy)
    {
        stateLastPeriod = 0;
        // Both attack transitions enter Attack, which Update never polls, so the state changes
        // only when the soldier calls back, for example through soldierFinishAttack.
        state = SoldierState.Attack;
        solder.attackSkill(enemy);
    }

    private void changeToAttackState(GameObject enemy)
    {
        stateLastPeriod = 0;
        state = SoldierState.Attack;
        solder.attack(enemy);
    }
    
    private void checkAttackStateTask()
    {
        
    }

    private void changeToAttackedState()
    {
        // A hit is ignored while the soldier is dying or while Attacked is locked.
        if (state == SoldierState.Die || hasLock(SoldierState.Attacked))
        {
            return;
        }
        stateLastPeriod = 0;
        state = SoldierState.Attacked;
    }

    private void changeToDieState()
    {
        stateLastPeriod = 0;
        state = SoldierState.Die;
        isDeing = true;

        // Ten-second locks on these states block new attacks and the Attacked reaction for the
        // rest of the death.
        addLock(SoldierState.Attack, 10);
        addLock(SoldierState.Attacked, 10);
        addLock(SoldierState.Move, 10);
        addLock(SoldierState.Stay, 10);
    }

    private void checkDieStateTask()
    {
        state = SoldierState.Die;
        isDeing = true;
    }

    private void changeToDeadState()
    {
        stateLastPeriod = 0;
        state = SoldierState.Dead;
    }

    /// <summary>
    /// Once changeToDieState has set this flag, no code here clears it.
    /// </summary>
    public bool getDieState()
    {
        return isDeing;
    }

    /// <summary>
    /// A state without an entry counts as unlocked.
    /// </summary>
    public bool hasLock(SoldierState targetState)
    {
        if (statelocks.ContainsKey(targetState))
        {
            if (statelocks[targetState] > 0)
            {
                return true;
            }
        }
        return false;
    }

    private void addLock(SoldierState targetState, float period){
        if (statelocks.ContainsKey(targetState))
        {
            statelocks[targetState] = period;
        }
        else
        {
            statelocks.Add(targetState, period);
        }
    }

    public bool isAttackState()
    { 
        return state == SoldierState.Attack;
    }

    /// <summary>
    /// Returns to Stay and locks Attack for attackDelay; with a delay of 1.5 s, Stay polls in that
    /// window can move or buff but cannot start an attack.
    /// </summary>
    public void soldierFinishAttack(float attackDelay)
    {
        changeToStayState();
        addLock(SoldierState.Attack, attackDelay);
    }

    public void soldierStuned()
    {
        
    }

    public void soldierAttacked()
    {
        changeToAttackedState();
    }

    public void soldierAttackedFinished(float attackDelay)
    {
        // Keeps a hit that finishes after death from pulling the soldier back into Stay.
        if (state == SoldierState.Die)
        {
            return;
        }
        changeToStayState();
        addLock(SoldierState.Attack, attackDelay);
    }

    public void soldierDieing()
    {
        changeToDieState();
    }

    public void soldierDead()
    {
        // Sets Dead directly, without resetting the timer or adding locks.
        state = SoldierState.Dead;
    }
}
