/*
 * Base class for anything that can be attacked. Every virtual member here either does nothing or
 * returns a default: a new AttackResult, 0, or an empty string. A subclass overrides only the
 * behaviour it needs, and callers can treat all attackable objects alike.
 */
using System;
using UnityEngine;

public class MilitaryObject : MonoBehaviour {
    //抽象血量的功能
    [NonSerialized]
    public bool isAttackAble = true;   //可否攻击==血量

    /// <summary>
    /// Unless overridden, a hit has no effect and the caller receives an AttackResult with default
    /// fields.
    /// </summary>
    public virtual AttackResult physicalAttacked(AttackInfo objectInfo)
    {
        AttackResult result = new AttackResult();

        return result;
    }

    public virtual AttackResult magicAttacked(AttackInfo objectInfo)
    {
        AttackResult result = new AttackResult();

        return result;
    }

    public virtual void Controlskill(float controltime)
    {        
    }

    public virtual void reduceObjectBlood(int reduceblood)
    {        
    }

    public virtual void victory()    {    }

    public virtual void faild()    {    }

    public virtual void normal() { }

    /// <summary>
    /// Every calculate and get hook that returns a number gives 0 by default.
    /// </summary>
    public virtual int calculateDefine()
    {
        int defNum = 0;

        return defNum;
    }

    public virtual int calculateForce()
    {
        int defNum = 0;

        return defNum;
    }
    public virtual int calculateMoveSpeed()
    {
        int defNum = 0;

        return defNum;
    }

    public virtual int getBaseAttrack(AttackInfo isAttrack)
    {
        int damage = 0;

        return damage;
    }

    public virtual int getDemagePrevent()
    {
        int damage = 0;

        return damage;
    }

    /// <summary>
    /// Defaults to string.Empty rather than null, so callers can compare the result without a null
    /// check.
    /// </summary>
    public virtual string getTypeName()
    {
        string str = string.Empty;

        return str;
    }

    public virtual int getLevel()
    {
        int l = 0;

        return l;
    }

    /// <summary>
    /// Pairs a success flag with a position. It is nested, so outside code refers to it as
    /// MilitaryObject.AttackPoint.
    /// </summary>
    public struct AttackPoint
    {
        public bool result;
        public Vector3 point;
    }

    public virtual void showAttackedColor(string attrackType)
    {

    }
}
