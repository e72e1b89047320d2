/*
 * Plain data holder for stats and rates, three equipment slots and buff-driven values; the empty
 * constructor leaves all fields at their defaults except recoverPeriod, which starts at 3.0.
 */
using UnityEngine;

public class CurrentHero
{
    public int maxBlood;
    public float bloodRate;
    public int bloodRecover;
    public int maxMagic;
    public float magicRate;
    public int magicRecover;
    public int hit;
    public float critRate;
    public float backRate;
    public float dodgeRate;
    public float armorRate;
    public float attackRate;
    //装备
    public Equipment Armor;
    public Equipment decoration;
    public Equipment weapon;
    //以下是buffer效果
    public int force;
    public int defense;
    public float speed;
    public float skillRange;
    public float recoverPeriod = 3.0f;
    public CurrentHero()
    {
    }

}
