using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;   
using FSMEventData = FSMEVENTDATA.FSMEventData;
/// <summary>
/// <Soldier patroll component,adds the patroll and skill states to the soldier fsm >
/// </summary>
public class SoliderPatrollComponent : SoldierCompontent
{

	public SoliderPatrollComponent() :base()
	{}
		/// <summary>
		/// <This method is the first method in the component
		/// to create and initial state ,and add state to fsms >
		/// </summary>
		/// <returns>
		/// Void 
		/// </returns>
	public override void initFSMSystem ()
	{
		// The base states must exist before this runs, since stay and move are looked up by name
		// below and edited in place.
		base.initFSMSystem();
		// Patrol can leave towards attack or move; both events go through the same distance check.
		SoliderPatrollState patrollState = new SoliderPatrollState(Constrant.FSM_STATENAME_PATROLL);
		patrollState.addNextEventList(FSMEventData.Event_PatrollToAttrack);
		patrollState.addNextEventList(FSMEventData.Event_PatrollToMove);
		this.mFsmSystem.addState(patrollState);	
		
		// The skill state only has a way back to attack; entry into it comes from the attack
		// state's own event list.
		BossSkillState SkillState = new BossSkillState(Constrant.FSM_STATENAME_SKILL);
		SkillState.addNextEventList(FSMEventData.Event_SkillToAttack);
		this.mFsmSystem.addState(SkillState);
		
		FSMState stay = this.mFsmSystem.findState(Constrant.FSM_STATENAME_STAY);
		// With the direct distance events removed, stay can only leave through patrol, so a stay
		// soldier no longer reacts to the hero's distance until it patrols.
		stay.deleteNextEventList(FSMEventData.Event_StayToMoveorAttack_Distance);
		stay.deleteNextEventList(FSMEventData.Event_MoveToAttrack_Distance);
		stay.addNextEventList(FSMEventData.Event_StayToPatroll);
		

		FSMState move = this.mFsmSystem.findState(Constrant.FSM_STATENAME_MOVE);
		// Lets a chasing soldier fall back to patrol once the hero leaves the watch radius.
		move.addNextEventList(FSMEventData.Event_MoveToPatroll);
		
		
		
		
	}
		/// <summary>
		/// Checks the object fsm state.
		/// This method is to check the object whether need to transfer to another state,
		/// </summary>
		/// <returns>
		/// <If need to transfer >FSMSTATE<If need not transfer >Null<>
		/// </returns>
		public override FSMState checkObjectFsmState ()
	{
		 // The base checks run first and win; the checks here run only when the base found no
		 // transfer.
		 FSMState retstate = base.checkObjectFsmState ();
		//if not null,the base already found a transfer,so return it
		if(retstate == null)
		{		
			List<FSMEventData> transferlist = this.mFsmSystem.getCurrentState().getNextEventList();	
			// Each case overwrites retstate, so when several events apply, the last one in the
			// current state's list decides, even if it returns null after an earlier hit.
			foreach(FSMEventData data in transferlist)
			{
				switch(data)
				{
					case FSMEventData.Event_AttackToAway_Blood:
						retstate = checkAttackToAway();
						break;
					case FSMEventData.Event_AwayToMove_Point:
						retstate = checkAwayToMove();
						break;	
					case FSMEventData.Event_AttackToSkill:
						retstate  = checkAttackToSkill();
						break;
					case FSMEventData.Event_SkillToAttack:
						retstate = checkSkillToAttrack();
						break;
					case FSMEventData.Event_StayToPatroll:
						retstate = checkStayToPatroll();
						break;	
					case FSMEventData.Event_PatrollToMove:
						retstate = checkPatrollToMoveOrAttack();
						break;
					case FSMEventData.Event_PatrollToAttrack:
						retstate = checkPatrollToMoveOrAttack();
						break;
					case FSMEventData.Event_MoveToPatroll:
						retstate = checkPatrollToMoveOrAttack();
						break;			
					default:
						break;
				}	
			}
			
			if(retstate != null)
			{
				// The state is changed here, so callers must not change it again with the returned
				// value.
				this.mFsmSystem.changeObjectState(retstate);
			}
		}
		return retstate;
	}
		/// <summary>
		/// Checks .
		/// This method is to check whether transfer to boss skill based on attrack skill time 
		/// </summary>
		/// <returns>
		/// Skill state or null
		/// </returns>
		public FSMState checkAttackToSkill()
	{
		FSMState newstate = null;
		FSMState curstate = this.mFsmSystem.getCurrentState();
		// The cast assumes the state named attack is a SoliderAttrackState; any other type gives
		// null and a NullReferenceException.
		if(curstate!=null && curstate.mStateName.Equals(Constrant.FSM_STATENAME_ATTRACK)&& (curstate as SoliderAttrackState).mSkillTime > Constrant.FSM_BossSkill_Time)
		{
			newstate =  this.mFsmSystem.findState(Constrant.FSM_STATENAME_SKILL); 
		}
		
		return newstate;
	}
		/// <summary>
		/// Checks the skill to attrack.
		/// This method is to check whether transfer to attrack state based on skill play time
		/// </summary>
		/// <returns>
		/// Attrack state or null
		/// </returns>
		public FSMState checkSkillToAttrack()
	{
		FSMState newstate = null;
		FSMState curstate = this.mFsmSystem.getCurrentState();
		// Leaves the skill state only once its play time has passed its action time; equal times
		// stay.
		if(curstate!=null && curstate.mStateName.Equals(Constrant.FSM_STATENAME_SKILL)&&curstate.mCurrentTime > curstate.mActionTime)
		{
			newstate = this.mFsmSystem.findState(Constrant.FSM_STATENAME_ATTRACK); 
		}
		
		return newstate;
		
	}
		/// <summary>
		/// Checks the stay to patroll.
		/// This method is to change to patroll state when the stay state is over
		/// </summary>
		/// <returns>
		/// The stay to patroll.
		/// </returns>
		public FSMState checkStayToPatroll()
	{
		// Returns null both when the current state is not stay and when no patrol state was
		// registered.
		FSMState newstate = this.mFsmSystem.getCurrentState();
		if(newstate != null && newstate.mStateName.Equals(Constrant.FSM_STATENAME_STAY))
		{
			newstate = this.mFsmSystem.findState(Constrant.FSM_STATENAME_PATROLL);
			if(newstate!=null)
			{
				return newstate;
			}
			Debug.Log("SoliderPatrollComponent ::checkStayToPatroll() get patroll state is erro !");
		}
		return null;
	}
		/// <summary>
		/// Checks the patroll to move or attack
		/// This method is to change to move or attack state when it is patrolling within watchradius ,and
		/// have distance far from to the attackradius
		/// </summary>
		/// <returns>
		/// Move ,Attrack or Patrolling state
		/// </returns>
		public FSMState checkPatrollToMoveOrAttack()
	{
		FSMState stateresult = null;
		FSMState curstate = this.mFsmSystem.getCurrentState();
		// Needs heroComponent set; a missing hero throws here.
		float distance = Vector3.Distance(this.myTransform.position,this.heroComponent.transform.position);
		// Three bands: beyond watch radius patrols, between attack and watch radius moves, within
		// attack radius attacks. Example: watch 10, attack 2, distance 5 gives move.
		if(distance > this.info.e_watchradius)
		{
			// Returns null when already in the wanted state so the FSM is not re-entered every
			// frame.
			if(curstate!=null && curstate.mStateName.Equals(Constrant.FSM_STATENAME_PATROLL))
				return null;
			stateresult = this.mFsmSystem.findState(Constrant.FSM_STATENAME_PATROLL);
			
		}
		else if(distance > this.info.e_attackradius && distance <= this.info.e_watchradius)
		{
			if(curstate!=null && curstate.mStateName.Equals(Constrant.FSM_STATENAME_MOVE))
				return null;
			stateresult  = this.mFsmSystem.findState(Constrant.FSM_STATENAME_MOVE);
			
		}
		else if(distance <= this.info.e_attackradius)
		{
			if(curstate!=null && curstate.mStateName.Equals(Constrant.FSM_STATENAME_ATTRACK))
				return null;
			// Attack is looked up by the same name that is tested above.
			stateresult = this.mFsmSystem.findState(Constrant.FSM_STATENAME_ATTRACK);
		}
		return stateresult;
	}


		/// <summary>
		/// Checks to check whether it is time to transfer from attrack state to away state
		/// </summary>
		/// <returns>
		/// The away if change return the away state,if not return null
		/// </returns>
		public FSMState checkAttackToAway()
	{
		FSMState thestate = null;
		// Flees below 30% of full blood; with e_blood 100, blood 29.9 flees and 30 does not.
		if(this.blood < this.info.e_blood * 0.3f)
		{
			thestate =  this.mFsmSystem.findState(Constrant.FSM_STATENAME_AWAY);
		}		
		return thestate;
	}
		/// <summary>
		/// Finds the safe postion.
		/// </summary>
		public void findSafePostion()
	{
		
	}
		/// <summary>
		/// Checks the away to move.
		/// This method is to check whether transfer to away to move
		/// </summary>
		/// <returns>
		/// Always null
		/// </returns>
		public FSMState checkAwayToMove()
	{
		// Never leaves the away state through this check.
		FSMState thestate = null;
		return thestate;
	}

}
