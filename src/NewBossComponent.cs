/*
 * Extends the soldier state machine for a boss with two more states, a flee state and a skill
 * state. It adds transitions from attack to skill and from attack to flee. checkObjectFsmState
 * first defers to the base class, then checks the current state's own transition events and
 * switches state when a check returns one. Each check reads the current state's name, timers or
 * the boss's blood.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using FSMEventData = FSMEVENTDATA.FSMEventData;

public class NewBossComponent : SoldierCompontent
{
    public override void initFSMSystem()
    {
        // The base states must exist first, because the attack state is looked up by name below.
        base.initFSMSystem();

        SoliderAwayState awayState = new SoliderAwayState(Constrant.FSM_STATENAME_AWAY);
        // The flee state can leave to die or to move.
        awayState.addNextEventList(FSMEventData.Event_Die_Blood);
        awayState.addNextEventList(FSMEventData.Event_AwayToMove_Point);

        mFsmSystem.addState(awayState);

        BossSkillState mskillState = new BossSkillState(Constrant.FSM_STATENAME_SKILL);
        mskillState.addNextEventList(FSMEventData.Event_SkillToAttack);

        mFsmSystem.addState(mskillState);

        // The attack state is extended rather than replaced, so its base transitions stay in
        // place.
        FSMState attackState = mFsmSystem.findState(Constrant.FSM_STATENAME_ATTRACK);
        attackState.addNextEventList(FSMEventData.Event_AttackToSkill);
        attackState.addNextEventList(FSMEventData.Event_AttackToAway_Blood);
    }

    public override FSMState checkObjectFsmState()
    {
        // Base transitions take priority. The boss-specific events are checked only when the base
        // returns null.
        FSMState Fsmstate = base.checkObjectFsmState();
        if (Fsmstate == null)
        {
            List<FSMEventData> nextStateEvent = mFsmSystem.getCurrentState().getNextEventList();

            // Each matching case overwrites Fsmstate, so the last matching event in the list
            // decides, even when its check returns null.
            foreach (FSMEventData cmd in nextStateEvent)
            {
                switch (cmd)
                {
                    case FSMEventData.Event_AttackToAway_Blood:
                        Fsmstate = checkAttackToAway();
                        break;
                    case FSMEventData.Event_AwayToMove_Point:
                        Fsmstate = checkAwayToMove();
                        break;
                    case FSMEventData.Event_AttackToSkill:
                        Fsmstate = checkAttackToSkill();
                        break;
                    case FSMEventData.Event_SkillToAttack:
                        Fsmstate = checkSkillToAttrack();
                        break;
                }
            }
            if(Fsmstate!=null)
            {
                mFsmSystem.changeObjectState(Fsmstate);
            }
        }
        return Fsmstate;
    }

    public FSMState checkAttackToSkill()
    {
        FSMState temp = null;
        FSMState currentState = mFsmSystem.getCurrentState();

        if(currentState!=null&&currentState.mStateName.Equals(Constrant.FSM_STATENAME_ATTRACK))
        {
            // The cast relies on the attack state being a SoliderAttrackState. The skill opens
            // once its mSkillTime exceeds Constrant.FSM_BossSkill_Time.
            if (((SoliderAttrackState)currentState).mSkillTime > Constrant.FSM_BossSkill_Time)
            {
                temp = mFsmSystem.findState(Constrant.FSM_STATENAME_SKILL);
            }
        }
        
        return temp;
    }

    public FSMState checkSkillToAttrack()
    {
        FSMState temp = null;
        FSMState currentState = mFsmSystem.getCurrentState();

        if (currentState != null && currentState.mStateName.Equals(Constrant.FSM_STATENAME_SKILL))
        {
            // The skill state ends once its running time passes its action time.
            if (currentState.mCurrentTime>currentState.mActionTime)
            {
                temp = mFsmSystem.findState(Constrant.FSM_STATENAME_ATTRACK);
            }
        }

        return temp;
    }

    public FSMState checkAttackToAway()
    {
        FSMState temp = null;

        // The boss flees below 30 percent of its max blood: with e_blood 1000, blood 299 flees and
        // 300 does not.
        if (blood < info.e_blood*0.3f)
        {
            temp = mFsmSystem.findState(Constrant.FSM_STATENAME_AWAY);
        }

        return temp;
    }

    public void findSafePostion()
    {
    }

    public FSMState checkAwayToMove()
    {
        // This always returns null, so Event_AwayToMove_Point never triggers a change through
        // checkObjectFsmState.
        FSMState temp=null;

        return temp;
    }


}
