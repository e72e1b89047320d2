/*
 * Derives the hero's combat stats from shared static data in Constrant: a level row from the hero
 * table and one row each for the equipped weapon, armor and decoration. init picks these rows and
 * must run before any getter, since the getters read the rows directly. Most getters add base and
 * equipment values, scale by a talent percentage, then by a buff percentage, rounding up after
 * each step. Recovery, hit and dodge skip parts of that chain.
 */
using UnityEngine;

public class HeroPropertyComponent
{
    private HeroData heroInfo; //heroInfo表
    private Equipment heroWeapon; //武器
    private Equipment heroArmor; //护甲
    private Equipment heroDecoration; //饰品

    /// <summary>
    /// Only loads rows when saved hero info exists; otherwise the row fields stay null and every
    /// getter throws until init is called.
    /// </summary>
    public HeroPropertyComponent()
    {
        if (Constrant.currentInfo != null)
        {
            init();
        }
    }

    public void init()
    {
        // Levels start at 1, so level 1 reads index 0; equipment keys and levels come from the
        // saved hero.
        heroInfo = Constrant.baseInfo.heroinfo[Constrant.currentInfo.hero.level - 1];
        heroWeapon = Constrant.baseInfo.weapons[Constrant.currentInfo.hero.weapon_key][Constrant.currentInfo.hero.getCurrentWeaponLevel() - 1];
        heroArmor = Constrant.baseInfo.armors[Constrant.currentInfo.hero.armor_key][Constrant.currentInfo.hero.getCurrentArmorLevel() - 1];
        heroDecoration = Constrant.baseInfo.decorations[Constrant.currentInfo.hero.decoration_key][Constrant.currentInfo.hero.getCurrentDecorationLevel() - 1];
    }
    /// <summary>
    /// Same lookups for explicitly given equipment ids and levels, while the hero row still follows
    /// the saved hero level, so saved info must exist.
    /// </summary>
    public void init(string weaponid,int weaponLevel,string armorid,int armorLevel,string decorationid,int decorationLevel)
    {
        heroInfo = Constrant.baseInfo.heroinfo[Constrant.currentInfo.hero.level - 1];
        heroWeapon = Constrant.baseInfo.weapons[weaponid][weaponLevel - 1];
        heroArmor = Constrant.baseInfo.armors[armorid][armorLevel - 1];
        heroDecoration = Constrant.baseInfo.decorations[decorationid][decorationLevel - 1];
    }
    public HeroData getHeroInfo()
    {
        return heroInfo;
    }

    public Equipment getWeapon()
    {
        return heroWeapon;
    }

    public Equipment getArmor()
    {
        return heroArmor;
    }

    public Equipment getDecoration()
    {
        return heroDecoration;
    }

    public int getForce()
    {
        // Example: base plus equipment of 105 with a talent value of 10 gives ceil(115.5)=116, and
        // a buff value of 20 then gives ceil(139.2)=140. Rounding up after each step can add up to
        // one point per step.
        int force = heroInfo.h_force + heroWeapon.e_force + heroArmor.e_force + heroDecoration.e_force;

        // The talent applies only if the hero has it; its level picks a 1-based row in the talent
        // table.
        if (Constrant.currentInfo.hero.talentsLevel.ContainsKey(Constrant.AttackTelentName))
        {
            int talent_level = Constrant.currentInfo.hero.talentsLevel[Constrant.AttackTelentName];
            TalentLevel data = Constrant.baseInfo.talents[Constrant.AttackTelentName].levels[talent_level - 1];
            force = Mathf.CeilToInt(force * (1 + data.t_effectvalue / 100.0f));
        }

        // Buffers can be null, so that is checked before the key. Buff scaling applies after the
        // talent scaling, on the already rounded value.
        if (Constrant.buffers != null && Constrant.buffers.ContainsKey(Constrant.Buffer_Attack))
        {
            BufferItemData bufferForce = Constrant.buffers[Constrant.Buffer_Attack];
            force = Mathf.CeilToInt(force * (1 + bufferForce.b_effectvalue / 100.0f));
        }

        return force;
    }

    public int getDefense()
    {
        // Same chain as getForce, with the defense talent and defense buff.
        int defense = heroInfo.h_defense + heroWeapon.e_defense + heroArmor.e_defense + heroDecoration.e_defense;

        if (Constrant.currentInfo.hero.talentsLevel.ContainsKey(Constrant.ArmorTalentName))
        {
            int talent_level = Constrant.currentInfo.hero.talentsLevel[Constrant.ArmorTalentName];
            TalentLevel data = Constrant.baseInfo.talents[Constrant.ArmorTalentName].levels[talent_level - 1];
            defense = Mathf.CeilToInt(defense * (1 + data.t_effectvalue / 100.0f));
        }

        if (Constrant.buffers != null && Constrant.buffers.ContainsKey(Constrant.Buffer_Defense))
        {
            BufferItemData bufferForce = Constrant.buffers[Constrant.Buffer_Defense];
            defense = Mathf.CeilToInt(defense * (1 + bufferForce.b_effectvalue / 100.0f));
        }

        return defense;
    }

    public int getBlood()
    {
        // Same chain as getForce, with the blood talent and blood buff.
        int blood = heroInfo.h_blood + heroWeapon.e_blood + heroArmor.e_blood + heroDecoration.e_blood;

        if (Constrant.currentInfo.hero.talentsLevel.ContainsKey(Constrant.BloodTalentName))
        {
            int talent_level = Constrant.currentInfo.hero.talentsLevel[Constrant.BloodTalentName];
            TalentLevel data = Constrant.baseInfo.talents[Constrant.BloodTalentName].levels[talent_level - 1];
            blood = Mathf.CeilToInt(blood * (1 + data.t_effectvalue / 100.0f));
        }

        if (Constrant.buffers != null && Constrant.buffers.ContainsKey(Constrant.Buffer_Blood))
        {
            BufferItemData bufferForce = Constrant.buffers[Constrant.Buffer_Blood];
            blood = Mathf.CeilToInt(blood * (1 + bufferForce.b_effectvalue / 100.0f));
        }

        return blood;
    }

    public int getBloodRecover()
    {
        // Recovery takes only the hero row, with no equipment or buff. The talent value is added
        // as a flat amount rounded up rather than as a percentage: base 5 with a talent value of
        // 2.5 gives 5+3=8.
        int bloodRecover = heroInfo.h_bloodrecover;

        if (Constrant.currentInfo.hero.talentsLevel.ContainsKey(Constrant.BloodRecoverTalentName))
        {
            int talent_level = Constrant.currentInfo.hero.talentsLevel[Constrant.BloodRecoverTalentName];
            int addRecover = Mathf.CeilToInt(Constrant.baseInfo.talents[Constrant.BloodRecoverTalentName].levels[talent_level - 1].t_effectvalue);
            bloodRecover = bloodRecover + addRecover;
        }

        return bloodRecover;
    }

    public int getMagic()
    {
        // Same chain as getForce, with the magic talent and magic buff.
        int magic = heroInfo.h_magic + heroWeapon.e_magic + heroArmor.e_magic + heroDecoration.e_magic;

        if (Constrant.currentInfo.hero.talentsLevel.ContainsKey(Constrant.MagicTalentName))
        {
            int talent_level = Constrant.currentInfo.hero.talentsLevel[Constrant.MagicTalentName];
            TalentLevel data = Constrant.baseInfo.talents[Constrant.MagicTalentName].levels[talent_level - 1];
            magic = Mathf.CeilToInt(magic * (1 + data.t_effectvalue / 100.0f));
        }

        if (Constrant.buffers != null && Constrant.buffers.ContainsKey(Constrant.Buffer_Magic))
        {
            BufferItemData bufferForce = Constrant.buffers[Constrant.Buffer_Magic];
            magic = Mathf.CeilToInt(magic * (1 + bufferForce.b_effectvalue / 100.0f));
        }

        return magic;
    }

    public int getMagicRecover()
    {
        // Same flat talent addition as getBloodRecover.
        int magicRecover = heroInfo.h_magicrecover;

        if (Constrant.currentInfo.hero.talentsLevel.ContainsKey(Constrant.MagicRecoverTalentName))
        {
            int talent_level = Constrant.currentInfo.hero.talentsLevel[Constrant.MagicRecoverTalentName];
            int addRecover = Mathf.CeilToInt(Constrant.baseInfo.talents[Constrant.MagicRecoverTalentName].levels[talent_level - 1].t_effectvalue);
            magicRecover = magicRecover + addRecover;
        }

        return magicRecover;
    }

    public int getHit()
    {
        // Hit uses only the hero row and the talent percentage; equipment and buffs do not count.
        int hit = heroInfo.h_hit;

        if (Constrant.currentInfo.hero.talentsLevel.ContainsKey(Constrant.HitTalentName))
        {
            int talent_level = Constrant.currentInfo.hero.talentsLevel[Constrant.HitTalentName];
            TalentLevel data = Constrant.baseInfo.talents[Constrant.HitTalentName].levels[talent_level - 1];
            hit = Mathf.CeilToInt(hit * (1 + data.t_effectvalue / 100.0f));
        }

        return hit;
    }

    public int getDodge()
    {
        // Dodge follows the same talent-only chain as getHit.
        int dodge = heroInfo.h_dodge;

        if (Constrant.currentInfo.hero.talentsLevel.ContainsKey(Constrant.DodgeTalentName))
        {
            int talent_level = Constrant.currentInfo.hero.talentsLevel[Constrant.DodgeTalentName];
            TalentLevel data = Constrant.baseInfo.talents[Constrant.DodgeTalentName].levels[talent_level - 1];
            dodge = Mathf.CeilToInt(dodge * (1 + data.t_effectvalue / 100.0f));
        }

        return dodge;
    }

    public int getCrit()
    {
        // Crit uses the full chain like getForce, summing the crit rate of the hero row and all
        // three items; the buff key is Constrant.Buffer_Cirt.
        int crit = heroInfo.h_critrate + heroWeapon.e_critrate + heroArmor.e_critrate + heroDecoration.e_critrate;

        if (Constrant.currentInfo.hero.talentsLevel.ContainsKey(Constrant.CritTalentName))
        {
            int talent_level = Constrant.currentInfo.hero.talentsLevel[Constrant.CritTalentName];
            TalentLevel data = Constrant.baseInfo.talents[Constrant.CritTalentName].levels[talent_level - 1];
            crit = Mathf.CeilToInt(crit * (1 + data.t_effectvalue / 100.0f));
        }

        if (Constrant.buffers != null && Constrant.buffers.ContainsKey(Constrant.Buffer_Cirt))
        {
            BufferItemData cirt = Constrant.buffers[Constrant.Buffer_Cirt];
            crit = Mathf.CeilToInt(crit * (1 + cirt.b_effectvalue / 100.0f));
        }

        return crit;
    }
}
