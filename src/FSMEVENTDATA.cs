/*
 * Declares the event values that FSMState keeps in its per-state next-event list; the enum holds
 * no logic, and the shown code only compares these values for equality, so member order carries no
 * meaning there.
 */
using UnityEngine;

public class FSMEVENTDATA {

    /// <summary>
    /// 状态转换条件数值
    /// 时间0.5f,塔距离20距离,攻击范围15距离,血量30%生命
    /// </summary>
    public enum FSMEventData
    {
        Event_NoneToStay_Time,
        Event_Die_Blood,
        Event_DieToDead,                    //删除士兵，播放死亡标志

        Event_StayToMoveorAttack_Distance,  //移动目标
        Event_StayToPatroll,

        Event_MoveToAttrack_Distance,
        Event_MoveToPatroll,

        Event_AttrackToMove,
      
        Event_AttackToAway_Blood,
        Event_AttackToStay,

        Event_AwayToMove_Point,

        Event_AttackToSkill,
        Event_SkillToAttack,

        Event_PatrollToAttrack,           //视野范围内有人，发现角色，转入攻击状态
        Event_PatrollToMove,              //随机巡逻点，移动完毕转入移动状态

        Event_AttrackedToAttrack,
        Event_AttrackedToStay,  
        Event_AttackedToNone

    }
}
