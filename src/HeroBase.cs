/*
 * Holds a hero's saved progress, plus the per-level stat rows that progress is measured against.
 * HeroBase keeps experience, best star counts per map and per-item upgrade levels in dictionaries.
 * It derives the hero level by scanning Constrant.baseInfo.heroinfo, whose h_exp values act as
 * thresholds for getHeroLevel, getNextLevelNeedExp and getCurrentLevelExtraExp. MapState and
 * DailyMap are plain containers stored inside HeroBase, and HeroData turns text values into typed
 * stat fields through string properties. The dictionaries start null and must be assigned before
 * the lookup and upgrade methods run.
 */
using System.Globalization;
using System.Collections.Generic;

public class HeroBase
{
    int g_exp = 0;
	DailyMap g_dailyMap = null;
	int g_level = 0;
	/// <summary>
	/// Keyed by map id; saveStar adds and updates the entries.
	/// </summary>
	Dictionary<string,MapState>  g_map_stars =  null;
    string g_armor_key;
    string g_weapon_key;
    string g_decoration_key;

	Dictionary<string,int> g_talentsLevel = null;
	string[] g_skills = null;
	Dictionary<string,int> g_skillsLevel = null;
	/// <summary>
	/// Unlike armour and decoration levels, a weapon key missing here reads as level 0, not 1.
	/// </summary>
	Dictionary<string,int> g_weaponsLevel = null;
	Dictionary<string,int> g_armorsLevel = null;
	Dictionary<string,int> g_decorationsLevel = null;
	
	public int exp {
		get{ return g_exp; } set{ g_exp = value; }
	}
	public DailyMap dailyMap {
		get{ return g_dailyMap; } set{ g_dailyMap = value; }
    }
	/// <summary>
	/// The getter ignores g_level and recomputes the level from exp through getHeroLevel on every
	/// read.
	/// </summary>
	public int level {
		get{ return getHeroLevel(); } set{ g_level = value; }
	}
	public Dictionary<string,MapState >  map_stars {
		get{ return g_map_stars; } set{ g_map_stars = value; }
	}
    public string armor_key {
		get{ return g_armor_key; } set{ g_armor_key = value; }
	}
    public string weapon_key {
		get{ return g_weapon_key; } set{ g_weapon_key = value; }
    }
    public string decoration_key
    {
        get { return g_decoration_key; }
        set { g_decoration_key = value; }
    }
	public Dictionary<string,int> talentsLevel {
		get{ return g_talentsLevel; } set{ g_talentsLevel = value; }
	}
	public string[] skills {
		get{ return g_skills; } set{ g_skills = value; }
	}
	public Dictionary<string,int> skillsLevel {
		get{ return g_skillsLevel; } set{ g_skillsLevel = value; }
	}
	public Dictionary<string,int> weaponsLevel {
		get{ return g_weaponsLevel; } set{ g_weaponsLevel = value; }
	}
	public Dictionary<string,int> armorsLevel {
		get{ return g_armorsLevel; } set{ g_armorsLevel = value; }
	}
	public Dictionary<string,int> decorationsLevel {
		get{ return g_decorationsLevel; } set{ g_decorationsLevel = value; }
	}
    /// <summary>
    /// A missing weapon key reads as level 0, which matches upgradeWeapon storing 1 on its first
    /// upgrade. Both weaponsLevel and weapon_key must be non-null, since the dictionary is null
    /// until assigned and ContainsKey throws on a null key.
    /// </summary>
    public int getCurrentWeaponLevel()
    {
        if (weaponsLevel.ContainsKey(weapon_key))
            return weaponsLevel[weapon_key];
        return 0;
    }
    /// <summary>
    /// A missing ornament reads as level 1, and its first upgrade stores 2.
    /// </summary>
    public int getCurrentDecorationLevel()
    {
        if (decorationsLevel.ContainsKey(decoration_key))
            return decorationsLevel[decoration_key];
        return 1;
    }
    /// <summary>
    /// A missing armour reads as level 1, and its first upgrade stores 2.
    /// </summary>
    public int getCurrentArmorLevel()
    {
        // Needs armorsLevel and armor_key to be non-null, for the same reason as the weapon
        // lookup.
        if (armorsLevel.ContainsKey(armor_key))
            return armorsLevel[armor_key];
        return 1;
    }
    /// <summary>
    /// Each upgrade adds 1. A missing key counts as level 1, as getCurrentArmorLevel reads it, so
    /// its first upgrade stores 2.
    /// </summary>
    public void upgradeArmor(string key)
    {
        if (armorsLevel.ContainsKey(key))
        {
            armorsLevel[key] ++;
        }
        else {
            armorsLevel.Add(key ,2);
        }
    }
    /// <summary>
    /// Each upgrade adds 1, and a new key is stored as 1, one above the 0 that
    /// getCurrentWeaponLevel reports for it.
    /// </summary>
    public void upgradeWeapon(string key)
    {
        if (weaponsLevel.ContainsKey(key))
        {
            weaponsLevel[key]++;
        }
        else
        {
            weaponsLevel.Add(key, 1);
        }
    }
    /// <summary>
    /// Works like upgradeArmor: a new key starts at 2 because getCurrentDecorationLevel reports a
    /// missing key as level 1.
    /// </summary>
    public void upgradeDecoration(string key)
    {
        if (decorationsLevel.ContainsKey(key))
        {
            decorationsLevel[key]++;
        }
        else
        {
            decorationsLevel.Add(key, 2);
        }
    }
	/// <summary>
	/// Keeps the best star count seen for each map, so a lower result never replaces a higher one.
	/// For example, a stored 2 with own_star 3 becomes 3, while own_star 1 leaves it at 2.
	/// </summary>
	public void saveStar(string mapid,int own_star)
	{
		if (map_stars.ContainsKey (mapid)) {
			// MapState is a class, so changing state here updates the entry already held in the
			// dictionary without writing it back.
			var state = map_stars[mapid];
			state.star =  state.star < own_star ? own_star : state.star;
		} else {
			var state = new MapState();
			state.id = mapid;
			state.star = own_star;
			map_stars.Add(mapid , state);
		}

	}
	/// <summary>
	/// The level is not cached, so callers of level or getHeroLevel see the new total on their next
	/// call.
	/// </summary>
	public void addExp(int own_exp)
	{
		this.exp += own_exp;
	}
	/// <summary>
	/// Returns how many rows of heroinfo, counted from the first, have h_exp at or below exp. With
	/// thresholds 0, 100, 250 and exp 120, rows 1 and 2 pass and row 3 stops the loop, giving 2. An
	/// exp of 300 passes all three rows and returns 3, the table length.
	/// </summary>
	public int getHeroLevel()
	{
		int level = 1;
		for (; level <= Constrant.baseInfo.heroinfo.Length;level++) {
			HeroData heroData = Constrant.baseInfo.heroinfo[level-1];
			if(this.exp <heroData.h_exp)
			{
				return level - 1;
			}
		}
		// Reached only when exp meets every threshold; by then level has run one past the table
		// length.
		return level - 1; 
	}
	/// <summary>
	/// Returns the experience span of the current level: the next row's h_exp minus the current
	/// row's. With thresholds 0, 100, 250 at level 2 this is 250 - 100 = 150. At the last row there
	/// is no next threshold, so it returns 0.
	/// </summary>
	public int getNextLevelNeedExp()
	{
		int curLevel = this.getHeroLevel();
		// heroinfo is zero-based, so level 1 reads row 0.
		HeroData curHeroData = Constrant.baseInfo.heroinfo[curLevel - 1];
		int curHeroExp = curHeroData.h_exp;
		int nextLevelExp = curHeroExp;
		if(Constrant.baseInfo.heroinfo.Length > curLevel)
		{
			nextLevelExp = Constrant.baseInfo.heroinfo[curLevel].h_exp;
		}
		return nextLevelExp - curHeroExp;
	}
	/// <summary>
	/// Returns the experience earned past the current level's threshold. With exp 120 at level 2,
	/// whose threshold is 100, this gives 20; together with getNextLevelNeedExp that reads as 20 of
	/// 150.
	/// </summary>
	public int getCurrentLevelExtraExp()
	{
		int curLevel = this.getHeroLevel();
		HeroData curHeroData = Constrant.baseInfo.heroinfo[curLevel - 1];
		int curHeroExp = curHeroData.h_exp;
		return exp - curHeroExp;
	}
}
/// <summary>
/// Best star result for one map, stored in HeroBase.map_stars under the same id.
/// </summary>
public class MapState{
	string m_id;
	int m_star = 0;
	public string id{
		get{ return m_id;} set{ m_id = value;}
	}
	public int star{
		get{ return m_star;} set{ m_star = value;}
	}
}
/// <summary>
/// The list starts null until assigned.
/// </summary>
public class DailyMap{
	private List<string> d_difficultyCompleted =  null;
	public List<string> difficultyCompleted {
		get{ return d_difficultyCompleted; } set{ d_difficultyCompleted = value;}
	}
}
public class HeroData
{
	HeroBase h_herobase = null;
	public HeroBase herobase{
		get{ return h_herobase ;} set{ h_herobase = value;}
	}
	/// <summary>
	/// The public h_ fields hold the parsed values and can be read directly; the string properties
	/// only convert to and from text.
	/// </summary>
	public float h_attackradius;
	/// <summary>
	/// These string properties parse text into the public numeric fields, floats in the invariant culture.
	/// Setters guarded by IsNullOrEmpty leave the field unchanged on null or empty. The magic,
	/// magicrecover, lifeprice, lifestep and skillradius setters skip only null, so an empty string
	/// reaches Parse and throws FormatException.
	/// </summary>
	public string attackradius{
		get{ return h_attackradius.ToString() ;} set{ if(!string.IsNullOrEmpty(value) ) h_attackradius = float.Parse(value, CultureInfo.InvariantCulture);}
	}
	public int h_magic;
	public string magic{
		get{ return h_magic.ToString() ;} set{ if(value != null )h_magic = int.Parse(value);}
	}
	public int h_magicrecover;
	public string magicrecover{
		get{ return h_magicrecover.ToString() ;} set{ if(value != null )h_magicrecover = int.Parse(value);}
	}
	public float h_speed;
	public string speed{
		get{ return h_speed.ToString() ;} set{ if(!string.IsNullOrEmpty(value)) h_speed = float.Parse(value, CultureInfo.InvariantCulture);}
	}
	public int h_lifeprice;
	public string lifeprice{
		get{ return h_lifeprice.ToString() ;} set{  if(value != null )h_lifeprice = int.Parse(value);}
	}
	public int h_lifestep;
	public string lifestep{
		get{ return h_lifestep.ToString() ;} set{ if(value != null )h_lifestep = int.Parse(value);}
	}
	public float h_skillradius;
	public string skillradius{
		get{ return h_skillradius.ToString() ;} set{  if(value != null )h_skillradius = float.Parse(value, CultureInfo.InvariantCulture);}
	}
	public int h_level;
	public string level{
		get{ return h_level.ToString() ;} set{ if(!string.IsNullOrEmpty(value)) h_level = int.Parse(value);}
	}
	public int h_exp;
	public string exp{
		get{ return h_exp.ToString() ;} set{ if(!string.IsNullOrEmpty(value)) h_exp = int.Parse(value);}
	}
	public int h_blood;
	public string blood{
		get{ return h_blood.ToString() ;} set{ if(!string.IsNullOrEmpty(value)) h_blood = int.Parse(value);}
	}
	public int h_bloodrecover;
	public string bloodrecover{
		get{ return h_bloodrecover.ToString() ;} set{ if(!string.IsNullOrEmpty(value)) h_bloodrecover = int.Parse(value);}
	}
	public int h_force;
	public string force{
		get{ return h_force.ToString() ;} set { if(!string.IsNullOrEmpty(value) )h_force = int.Parse(value);}
	}
	public float h_backrange;
	public string backrange{
		get{ return h_backrange.ToString() ;} set{  if(!string.IsNullOrEmpty(value) )h_backrange = float.Parse(value, CultureInfo.InvariantCulture);}
	}
	public int h_backrate;
	public string backrate{
		get{ return h_backrate.ToString() ;} set{ if(!string.IsNullOrEmpty(value) ) h_backrate = int.Parse(value);}
	}
	public int h_waitrate;
	public string waitrate{
		get{ return h_waitrate.ToString() ;} set{  if(!string.IsNullOrEmpty(value)) h_waitrate = int.Parse(value);}
	}
	public int h_hit;
	public string hit{
		get{ return h_hit.ToString() ;} set{ if(!string.IsNullOrEmpty(value) )h_hit = int.Parse(value);}
	}
	public int h_dodge;
	public string dodge{
		get{ return h_dodge.ToString() ;} set{ if(!string.IsNullOrEmpty(value)) h_dodge = int.Parse(value);}
	}
	public int h_critrate;
	public string critrate{
		get{ return h_critrate.ToString() ;} set{ if(!string.IsNullOrEmpty(value) )h_critrate = int.Parse(value);}
	}
	public int h_defense;
	public string defense{
		get{ return h_defense.ToString() ;} set{  if(!string.IsNullOrEmpty(value) )h_defense = int.Parse(value);}
	}
    /// <summary>
    /// key is stored as given, with no parsing or null check.
    /// </summary>
    public string h_key;
    public string key
    {
        get { return h_key; } set { h_key = value; }
    }
}
