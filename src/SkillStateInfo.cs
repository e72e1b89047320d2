/*
 * Plain data holders with no behaviour: a skill with hit and recovery flags, a skill with a rate
 * range, a named group of such entries with time, blood and distance bounds, and a result pairing
 * a Skill with a skillGroove.
 */
using UnityEngine;

[RequireComponent(typeof(SoldierAnimationComponent))]
public class skillState
{
    public Skill skill;
    public bool isRecover;
    public float time;
    public bool isHit;
}

public class skillandRate 
{
    /// <summary>
    /// Minrate and Maxrate bound the range that selects this entry's skill.
    /// </summary>
    public int Minrate;
    public int Maxrate;
    public Skill skill;
    /// <summary>
    /// Defaults to true when the object is created.
    /// </summary>
    public bool skillstate = true;
}

public class skillGroove 
{
    public string grooveName = string.Empty;
    public int skillNum;
    public float grooveTime ;
    public float currentTime;
    public float grooveRate;
    public int grooveMinBlood;
    public int grooveMaxBlood;
    public float grooveMaxDistance;
    public float grooveMinDistance;
    /// <summary>
    /// This holds the group's skillandRate entries. It is not created here, so it stays null until
    /// assigned.
    /// </summary>
    public skillandRate[] skillrates;
}
public class SkillStateResult
{
    public Skill skill;
    public skillGroove groove;
    /// <summary>
    /// Defaults to true, as in skillandRate.
    /// </summary>
    public bool skillstate = true;
}
