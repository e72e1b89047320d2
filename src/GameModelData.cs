/*
 * Holds game configuration records: doors, dropped items, enemies, equipment and gold entries,
 * plus two containers that group them (GameBaseInfo for the item and enemy tables, GameMaps for
 * map data). Each record class exposes its values as string properties, so callers can set and
 * read them as text. Numeric values are parsed into typed backing fields, most of them public,
 * which other code can read without converting. Integer text goes through int.Parse. Decimal text
 * goes through float.Parse with the invariant culture, while getters format with the current
 * culture. A null value, and in most setters an empty one too, leaves the stored value unchanged,
 * which is zero on a fresh instance.
 */
using System.Globalization;
using UnityEngine;
using System.Collections.Generic;

#region 装备数据
/// <summary>
/// 门的信息
/// </summary>
public class DoorInfo
{
	private string m_mapid = null;
	/// <summary>
	/// Public so code can read the number directly; the index property is the text view of this
	/// same field, and it stays 0 until a non-empty string is set.
	/// </summary>
	public int m_index = 0;
	private string m_doorasset = null;
	private string m_name;
	private string m_doorinit = null;
	private string m_doorclose = null;
	private string m_dooropen = null;
	
	public DoorInfo()
    {
    }
	
	public string mapid
	{
		get {
			return m_mapid;
		}
		set {
			m_mapid = value;
		}
	}
	
	/// <summary>
	/// Setting "12" stores 12 and the getter then returns "12". A null or empty value is skipped
	/// and keeps the current number. Any other text that isn't an integer makes int.Parse throw
	/// FormatException.
	/// </summary>
	public string index
	{
		get {
			return m_index.ToString();
		}
		set {
			if (!string.IsNullOrEmpty(value)) {
				m_index = int.Parse(value);
			}
		}
	}
	
	public string asset
	{
		get {
			return m_doorasset;
		}
		set {
			m_doorasset = value;
		}
	}
	
	public string name
	{
		get {
			return m_name;
		}
		set {
			m_name = value;
		}
	}
	
	public string init
	{
		get {
			return m_doorinit;
		}
		set {
			m_doorinit = value;
		}
	}
	
	public string close
	{
		get {
			return m_doorclose;
		}
		set {
			m_doorclose = value;
		}
	}
	
	public string open
	{
		get {
			return m_dooropen;
		}
		set {
			m_dooropen = value;
		}
	}
}

/// <summary>
/// 掉落物数据
/// </summary>
/// 
public class DropItemData
{
    private string d_key;
    private string d_type;
    private string d_asset;
    /// <summary>
    /// The typed copy of itemvalue; the lifetime and effecttime fields below are likewise the typed
    /// copies of their properties.
    /// </summary>
    public int d_itemvalue;
    public float d_lifetime;          //生命周期
    public float d_effecttime;

    public DropItemData()
    {
    }
	
	public string key
	{
		get {
			return d_key;
		}
		set {
			d_key = value;
		}
	}
	
	public string type
	{
		get {
			return d_type;
		}
		set {
			d_type = value;
		}
	}
	
	public string asset
	{
		get {
			return d_asset;
		}
		set {
			d_asset = value;
		}
	}
	
	/// <summary>
	/// Only null is skipped here. An empty string still reaches int.Parse, which throws
	/// FormatException, whereas EnemyData and Equipment setters skip empty text as well.
	/// </summary>
	public string itemvalue
	{
		get {
			return d_itemvalue.ToString();
		}
		set {
			if (value != null) {
				d_itemvalue = int.Parse(value);
			}
		}
	}
	
	/// <summary>
	/// "2.5" parses as two and a half on every device locale because of the invariant culture. The
	/// getter uses the current culture, so on a locale with a comma decimal separator it reads back
	/// as "2,5".
	/// </summary>
	public string lifetime
	{
		get {
			return d_lifetime.ToString();
		}
		set {
			if (value != null) {
				d_lifetime = float.Parse(value, CultureInfo.InvariantCulture);
			}
			
		}
	}
	
	/// <summary>
	/// Same rule as lifetime: null keeps the earlier value (0 on a new instance), and other text
	/// must be a valid invariant-culture number or float.Parse throws.
	/// </summary>
	public string effecttime
	{
		get {
			return d_effecttime.ToString();
		}
		set {
			if (value != null) {
				d_effecttime = float.Parse(value, CultureInfo.InvariantCulture);
			}
		}
	}
}

/// <summary>
/// 敌人数据
/// </summary>
public class EnemyData
{
    /// <summary>
    /// Numeric stats are public typed fields, filled through the matching string properties below.
    /// Text columns stay private strings that can be reached only through their properties.
    /// </summary>
    private string e_key;
    private string e_name;
    private string e_asset;
    private string e_postsolider;
    public int e_postlevel;
    private string e_posteffect;
    private string e_type;
    private string e_attackaudio;
    private string e_dieaudio;
    public int e_blood;
    public int e_level;
    public int e_defense;
    public float e_speed;
    public int e_force;
    public float e_attackperiod;
    public float e_attackspeed;
    public float e_attackradius;
    public int e_backrate;
    public float e_backrange;
    public int e_waitrate;
    public int e_hit;
    public int e_dodge;
    public int e_critrate;
    public float e_watchradius;
    private string s_ai;
    /// <summary>
    /// isboss, dropid and droprate are kept as raw text with no parsing here, so their meaning and
    /// format are left to whatever code reads them.
    /// </summary>
    private string e_isboss;
    private string e_dropid;
    private string e_droprate;

    /// <summary>
    /// The four groove slots share one layout. Only the Time value is converted to float; rate and
    /// blood are public string fields, so writing the field or the property stores the same text
    /// without any conversion.
    /// </summary>
    public float e_Groove1Time;
    public string e_Groove1rate;
    public string e_Groove1blood;
    private string e_Groove1skilllevel;
    private string e_Groove1skill;
    private string e_Groove1DistanceArea;

    public float e_Groove2Time;
    public string e_Groove2rate;
    public string e_Groove2blood;
    private string e_Groove2skilllevel;
    private string e_Groove2skill;
    private string e_Groove2DistanceArea;

    public float e_Groove3Time;
    public string e_Groove3rate;
    public string e_Groove3blood;
    private string e_Groove3skilllevel;
    private string e_Groove3skill;
    private string e_Groove3DistanceArea;

    public float e_Groove4Time;
    public string e_Groove4rate;
    public string e_Groove4blood;
    private string e_Groove4skilllevel;
    private string e_Groove4skill;
    private string e_Groove4DistanceArea;

    public EnemyData()
    {
    }
	
	public string key
	{
		get {
			return e_key;
		}
		set {
			e_key = value;
		}
	}
	
	public string name
	{
		get {
			return e_name;
		}
		set {
			e_name = value;
		}
	}
	
	public string asset
	{
		get {
			return e_asset;
		}
		set {
			e_asset = value;
		}
	}
	
	public string postsolider
	{
		get {
			return e_postsolider;
		}
		set {
			e_postsolider = value;
		}
	}
	
	/// <summary>
	/// Like every int property of EnemyData, a null or empty value keeps the current number, 0 on a
	/// fresh instance. Other text must be an integer, or int.Parse throws FormatException.
	/// </summary>
	public string postlevel
	{
		get {
			return e_postlevel.ToString();
		}
		set {
			if (!string.IsNullOrEmpty(value)) {
				e_postlevel = int.Parse(value);
			}
		}
	}
	
	public string posteffect
	{
		get {
			return e_posteffect;
		}
		set {
			e_posteffect = value;
		}
	}
	
	public string type
	{
		get {
			return e_type;
		}
		set {
			e_type = value;
		}
	}
	
	public string attackaudio
	{
		get {
			return e_attackaudio;
		}
		set {
			e_attackaudio = value;
		}
	}
	
	public string dieaudio
	{
		get {
			return e_dieaudio;
		}
		set {
			e_dieaudio = value;
		}
	}
	
	public string blood
	{
		get {
			return e_blood.ToString();
		}
		set {
			if (!string.IsNullOrEmpty(value)) {
				e_blood = int.Parse(value);
			}
		}
	}
	
	public string level
	{
		get {
			return e_level.ToString();
		}
		set {
			if (!string.IsNullOrEmpty(value)) {
				e_level = int.Parse(value);
			}
		}
	}
	
	public string defense
	{
		get {
			return e_defense.ToString();
		}
		set {
			if (!string.IsNullOrEmpty(value)) {
				e_defense = int.Parse(value);
			}
		}
	}
	
	public string speed
	{
		get {
			return e_speed.ToString();
		}
		set {
			if (!string.IsNullOrEmpty(value)) {
				// float.Parse uses the invariant culture, so "1.5" parses as one and a half on
				// every device locale; the getter writes back in the current culture. For example,
				// a blank cell keeps e_speed at 0 and speed then reads "0".
				e_speed = float.Parse(value, CultureInfo.InvariantCulture);
			}
		}
	}
	
	public string force
	{
		get {
			return e_force.ToString();
		}
		set {
			if (!string.IsNullOrEmpty(value)) {
				e_force = int.Parse(value);
			}
		}
	}
	
	/// <summary>
	/// Parsed with the invariant culture, as every float property of EnemyData is, so "0.8" gives
	/// 0.8f whatever the device locale.
	/// </summary>
	public string attackperiod
	{
		get {
			return e_attackperiod.ToString();
		}
		set {
			if (!string.IsNullOrEmpty(value)) {
				e_attackperiod = float.Parse(value, CultureInfo.InvariantCulture);
			}
		}
	}
	
	public string attackspeed
	{
		get {
			return e_attackspeed.ToString();
		}
		set {
			if (!string.IsNullOrEmpty(value)) {
				e_attackspeed = float.Parse(value, CultureInfo.InvariantCulture);
			}
		}
	}
	
	public string attackradius
	{
		get {
			return e_attackradius.ToString();
		}
		set {
			if (!string.IsNullOrEmpty(value)) {
				e_attackradius = float.Parse(value, CultureInfo.InvariantCulture);
			}
		}
	}
	
	public string backrate
	{
		get {
			return e_backrate.ToString();
		}
		set {
			if (!string.IsNullOrEmpty(value)) {
				e_backrate = int.Parse(value);
			}
		}
	}
	
	public string backrange
	{
		get {
			return e_backrange.ToString();
		}
		set {
			if (!string.IsNullOrEmpty(value)) {
				e_backrange = float.Parse(value, CultureInfo.InvariantCulture);
			}
		}
	}
	
	public string waitrate
	{
		get {
			return e_waitrate.ToString();
		}
		set {
			if (!string.IsNullOrEmpty(value)) {
				e_waitrate = int.Parse(value);
			}
		}	
	}
	
	public string hit
	{
		get {
			return e_hit.ToString();
		}
		set {
			if (!string.IsNullOrEmpty(value)) {
				e_hit = int.Parse(value);
			}
		}
	}
	
	public string dodge
	{
		get {
			return e_dodge.ToString();
		}
		set {
			if (!string.IsNullOrEmpty(value)) {
				e_dodge = int.Parse(value);
			}
		}
	}
	
	public string critrate
	{
		get {
			return e_critrate.ToString();
		}
		set {
			if (!string.IsNullOrEmpty(value)) {
				e_critrate = int.Parse(value);
			}
		}
	}
	
	public string watchradius
	{
		get {
			return e_watchradius.ToString();
		}
		set {
			if (!string.IsNullOrEmpty(value)) {
				e_watchradius = float.Parse(value, CultureInfo.InvariantCulture);
			}
		}
	}
	
	public string ai
	{
		get {
			return s_ai;
		}
		set {
			s_ai = value;
		}
	}
	
	public string isboss
	{
		get {
			return e_isboss;
		}
		set {
			e_isboss = value;
		}
	}
	
	public string dropid
	{
		get {
			return e_dropid;
		}
		set {
			e_dropid = value;
		}
	}
	
	public string droprate
	{
		get {
			return e_droprate;
		}
		set {
			e_droprate = value;
		}
	}
	
	/// <summary>
	/// This is the only conversion in a groove slot: "1.5" sets e_Groove1Time to 1.5f, and an empty
	/// cell leaves it at its earlier value.
	/// </summary>
	public string Groove1Time
	{
		get {
			return e_Groove1Time.ToString();
		}
		set {
			if (!string.IsNullOrEmpty(value)) {
				e_Groove1Time = float.Parse(value, CultureInfo.InvariantCulture);
			}
		}
	}
	
	/// <summary>
	/// Stored exactly as given, null included; no check is made that the text is numeric.
	/// </summary>
	public string Groove1rate
	{
		get {
			return e_Groove1rate;
		}
		set {
			e_Groove1rate = value;
		}
	}
	
	public string Groove1blood
	{
		get {
			return e_Groove1blood;
		}
		set {
			e_Groove1blood = value;
		}
	}
	
	public string Groove1skilllevel
	{
		get {
			return e_Groove1skilllevel;
		}
		set {
			e_Groove1skilllevel = value;
		}
	}
	
	public string Groove1skill
	{
		get {
			return e_Groove1skill;
		}
		set {
			e_Groove1skill = value;
		}
	}
	
	public string Groove1DistanceArea
	{
		get {
			return e_Groove1DistanceArea;
		}
		set {
			e_Groove1DistanceArea = value;
		}
	}
	
	public string Groove2Time
	{
		get {
			return e_Groove2Time.ToString();
		}
		set {
			if (!string.IsNullOrEmpty(value)) {
				e_Groove2Time = float.Parse(value, CultureInfo.InvariantCulture);
			}
		}
	}
	
	public string Groove2rate
	{
		get {
			return e_Groove2rate;
		}
		set {
			e_Groove2rate = value;
		}
	}
	
	public string Groove2blood
	{
		get {
			return e_Groove2blood;
		}
		set {
			e_Groove2blood = value;
		}
	}
	
	public string Groove2skilllevel
	{
		get {
			return e_Groove2skilllevel;
		}
		set {
			e_Groove2skilllevel = value;
		}
	}
	
	public string Groove2skill
	{
		get {
			return e_Groove2skill;
		}
		set {
			e_Groove2skill = value;
		}
	}
	
	public string Groove2DistanceArea
	{
		get {
			return e_Groove2DistanceArea;
		}
		set {
			e_Groove2DistanceArea = value;
		}
	}
	
	public string Groove3Time
	{
		get {
			return e_Groove3Time.ToString();
		}
		set {
			if (!string.IsNullOrEmpty(value)) {
				e_Groove3Time = float.Parse(value, CultureInfo.InvariantCulture);
			}
		}
	}
	
	public string Groove3rate
	{
		get {
			return e_Groove3rate;
		}
		set {
			e_Groove3rate = value;
		}
	}
	
	public string Groove3blood
	{
		get {
			return e_Groove3blood;
		}
		set {
			e_Groove3blood = value;
		}
	}
	
	public string Groove3skilllevel
	{
		get {
			return e_Groove3skilllevel;
		}
		set {
			e_Groove3skilllevel = value;
		}
	}
	
	public string Groove3skill
	{
		get {
			return e_Groove3skill;
		}
		set {
			e_Groove3skill = value;
		}
	}
	
	public string Groove3DistanceArea
	{
		get {
			return e_Groove3DistanceArea;
		}
		set {
			e_Groove3DistanceArea = value;
		}
	}
	
	public string Groove4Time
	{
		get {
			return e_Groove4Time.ToString();
		}
		set {
			if (!string.IsNullOrEmpty(value)) {
				e_Groove4Time = float.Parse(value, CultureInfo.InvariantCulture);
			}
		}
	}
	
	public string Groove4rate
	{
		get {
			return e_Groove4rate;
		}
		set {
			e_Groove4rate = value;
		}
	}
	
	public string Groove4blood
	{
		get {
			return e_Groove4blood;
		}
		set {
			e_Groove4blood = value;
		}
	}
	
	public string Groove4skilllevel
	{
		get {
			return e_Groove4skilllevel;
		}
		set {
			e_Groove4skilllevel = value;
		}
	}
	
	public string Groove4skill
	{
		get {
			return e_Groove4skill;
		}
		set {
			e_Groove4skill = value;
		}
	}
	
	public string Groove4DistanceArea
	{
		get {
			return e_Groove4DistanceArea;
		}
		set {
			e_Groove4DistanceArea = value;
		}
	}
}

/// <summary>
/// 装备数据
/// </summary>
public class Equipment
{
    private string e_id;               //武器的ID数值
    public int e_level;              //武器的等级
    private string e_index;            //武器的编号
    public int e_unlock;             //武器的解锁等级
    private string e_asset;            //武器的模型数值
    private string e_icon;             //武器的图标
    public int e_diamond;            //购买武器所需要的钻石
    public int e_gold;               //购买武器所需要的金币
    /// <summary>
    /// stone2 and stone3 are separate costs parsed by the same rule as stone1.
    /// </summary>
    public int e_stone1;           //购买武器所需强化石
    public int e_stone2;
    public int e_stone3;
    private string e_quality;          //标题
    private string e_type;             //武器的类型
    public int e_blood;              //武器的血量
    public int e_magic;              //武器的魔法
    public float e_speed;             //武器的速度
    public int e_recover;            //武器的恢复
    public int e_force;              //武器的力量
    public int e_backrate;             //武器的反伤比例
    public float e_backrange;          //武器的反伤范围
    public int e_defense;            //武器的防御力
    public int e_dodgerate;            //武器的闪避率
    public int e_critrate;             //武器的暴击率
    public int e_waitrate;             //武器的缴械率（降低对手的锋利度）
    private string e_effect;           //武器的特效
    private string e_desc;             //描述
    public Equipment()
    {
    }

    public string id
    {
        get
        {
            return e_id;
        }
        set
        {
            e_id = value;
        }
    }

    /// <summary>
    /// Every int property of Equipment follows this pattern. A null or empty value keeps the
    /// previous number, and "5" stores 5; non-integer text makes int.Parse throw FormatException.
    /// </summary>
    public string level
    {
        get
        {
            return e_level.ToString();
        }
        set
        {
            if (!string.IsNullOrEmpty(value))
            {
                e_level = int.Parse(value);
            }
        }
    }

    public string index
    {
        get
        {
            return e_index;
        }
        set
        {
            e_index = value;
        }
    }

    public string unlock
    {
        get
        {
            return e_unlock.ToString();
        }
        set
        {
            if (!string.IsNullOrEmpty(value))
            {
                e_unlock = int.Parse(value);
            }
        }
    }

    public string asset
    {
        get
        {
            return e_asset;
        }
        set
        {
            e_asset = value;
        }
    }

    public string icon
    {
        get
        {
            return e_icon;
        }
        set
        {
            e_icon = value;
        }
    }

    public string diamond
    {
        get
        {
            return e_diamond.ToString();
        }
        set
        {
            if (!string.IsNullOrEmpty(value))
            {
                e_diamond = int.Parse(value);
            }
        }
    }

    public string gold
    {
        get
        {
            return e_gold.ToString();
        }
        set
        {
            if (!string.IsNullOrEmpty(value))
            {
                e_gold = int.Parse(value);
            }
        }
    }

    public string stone1
    {
        get
        {
            return e_stone1.ToString();
        }
        set
        {
            if (!string.IsNullOrEmpty(value))
            {
                e_stone1 = int.Parse(value);
            }
        }
    }
    public string stone2
    {
        get
        {
            return e_stone2.ToString();
        }
        set
        {
            if (!string.IsNullOrEmpty(value))
            {
                e_stone2 = int.Parse(value);
            }
        }
    }
    public string stone3
    {
        get
        {
            return e_stone3.ToString();
        }
        set
        {
            if (!string.IsNullOrEmpty(value))
            {
                e_stone3 = int.Parse(value);
            }
        }
    }
    public string quality
    {
        get
        {
            return e_quality;
        }
        set
        {
            e_quality = value;
        }
    }

    public string type
    {
        get
        {
            return e_type;
        }
        set
        {
            e_type = value;
        }
    }

    public string blood
    {
        get
        {
            return e_blood.ToString();
        }
        set
        {
            if (!string.IsNullOrEmpty(value))
            {
                e_blood = int.Parse(value);
            }
        }
    }

    public string magic
    {
        get
        {
            return e_magic.ToString();
        }
        set
        {
            if (!string.IsNullOrEmpty(value))
            {
                e_magic = int.Parse(value);
            }
        }
    }

    /// <summary>
    /// speed and backrange are the two float properties here. Both parse with the invariant
    /// culture, so "1.2" is one point two on any locale.
    /// </summary>
    public string speed
    {
        get
        {
            return e_speed.ToString();
        }
        set
        {
            if (!string.IsNullOrEmpty(value))
            {
                e_speed = float.Parse(value, CultureInfo.InvariantCulture);
            }
        }
    }

    public string recover
    {
        get
        {
            return e_recover.ToString();
        }
        set
        {
            if (!string.IsNullOrEmpty(value))
            {
                e_recover = int.Parse(value);
            }
        }
    }

    public string force
    {
        get
        {
            return e_force.ToString();
        }
        set
        {
            if (!string.IsNullOrEmpty(value))
            {
                e_force = int.Parse(value);
            }
        }
    }

    public string backrate
    {
        get
        {
            return e_backrate.ToString();
        }
        set
        {
            if (!string.IsNullOrEmpty(value))
            {
                e_backrate = int.Parse(value);
            }
        }
    }

    public string backrange
    {
        get
        {
            return e_backrange.ToString();
        }
        set
        {
            if (!string.IsNullOrEmpty(value))
            {
                e_backrange = float.Parse(value, CultureInfo.InvariantCulture);
            }
        }
    }

    public string defense
    {
        get
        {
            return e_defense.ToString();
        }
        set
        {
            if (!string.IsNullOrEmpty(value))
            {
                e_defense = int.Parse(value);
            }
        }
    }

    public string dodgerate
    {
        get
        {
            return e_dodgerate.ToString();
        }
        set
        {
            if (!string.IsNullOrEmpty(value))
            {
                e_dodgerate = int.Parse(value);
            }
        }
    }

    public string critrate
    {
        get
        {
            return e_critrate.ToString();
        }
        set
        {
            if (!string.IsNullOrEmpty(value))
            {
                e_critrate = int.Parse(value);
            }
        }
    }

    public string waitrate
    {
        get
        {
            return e_waitrate.ToString();
        }
        set
        {
            if (!string.IsNullOrEmpty(value))
            {
                e_waitrate = int.Parse(value);
            }
        }
    }

    /// <summary>
    /// Unlike the other string properties, this setter ignores null or empty input. Assigning a
    /// blank therefore keeps the earlier effect text, and a fresh instance keeps null.
    /// </summary>
    public string effect
    {
        get
        {
            return e_effect;
        }
        set
        {
            if (!string.IsNullOrEmpty(value))
            {
                e_effect = value;
            }
        }
    }

    /// <summary>
    /// Stores whatever is given, including null or empty text.
    /// </summary>
    public string desc
    {
        get
        {
            return e_desc;
        }
        set
        {
            e_desc = value;
        }
    }
}

/// <summary>
/// 将读入的数据信息汇总在一起,方便进行访问和操作
/// </summary>
public class GameBaseInfo
{
	//饰品
	private Dictionary<string, Equipment[]> info_decorations;
	
	//武器
	private Dictionary<string, Equipment[]> info_weapons;
	
	//防具
	private Dictionary<string, Equipment[]> info_armors;
	
	//敌人信息
	private Dictionary<string, EnemyData[]> info_enemies;
	
	//技能
	private Dictionary<string, Skill[]> info_skills;
	/// <summary>
	/// Has the same shape as info_skills but is a separate dictionary, so entries added to one
	/// never appear in the other.
	/// </summary>
	private Dictionary<string, Skill[]> info_enemyskills;
	
	//人物数据
	private HeroData[] info_heroinfo;
	
	//金币信息
	private Gold[]info_golds;
	
	//商店数据
	private ShopItemData[] info_shops;
	
	//掉落信息
	private DropItemData[]info_drops;
	
	//buffer信息
	private BufferItemData[] info_buffers;
	
	//boss信息
	private Dictionary<string, BossData> info_bosses;
	
	//天赋数据
	private Dictionary<string, Talent> info_talents;
	
	//武器神威加成
	private Dictionary<string, Dictionary<string, string>> info_typeDataBase;
	
	/// <summary>
	/// No constructor fills these tables, so every property returns null until its setter is
	/// called. Getters return the stored reference itself, so changes a caller makes to a returned
	/// dictionary or array are seen by every other reader.
	/// </summary>
	public Dictionary<string, Equipment[]> decorations
	{
		get {
			return info_decorations;
		}
		set {
			info_decorations = value;
		}
	}
	
	public Dictionary<string, Equipment[]> weapons
	{
		get {
			return info_weapons;
		}
		set {
			info_weapons = value;
		}
	}
	
	public Dictionary<string, Equipment[]> armors
	{
		get {
			return info_armors;
		}
		set {
			info_armors = value;
		}
	}
	
	public Dictionary<string, EnemyData[]> enemies
	{
		get {
			return info_enemies;
		}
		set {
			info_enemies = value;
		}
	}
	
	public Dictionary<string, Skill[]> skills
	{
		get {
			return info_skills;
		}
		set {
			info_skills = value;
		}
	}
	
	public Dictionary<string, Skill[]> enemyskills
	{
		get {
			return info_enemyskills;
		}
		set {
			info_enemyskills = value;
		}
	}
	
	public HeroData[] heroinfo
	{
		get {
			return info_heroinfo;
		}
		set {
			info_heroinfo = value;
		}
	}
	
	public Gold[] golds
	{
		get {
			return info_golds;
		}
		set {
			info_golds = value;
		}
	}
	
	public ShopItemData[] shops
	{
		get {
			return info_shops;
		}
		set {
			info_shops = value;
		}
	}
	
	public DropItemData[] drops
	{
		get {
			return info_drops;
		}
		set {
			info_drops = value;
		}
	}
	
	public BufferItemData[] buffers
	{
		get {
			return info_buffers;
		}
		set {
			info_buffers = value;
		}
	}
	
	public Dictionary<string, BossData> bosses
	{
		get {
			return info_bosses;
		}
		set {
			info_bosses = value;
		}
	}
	
	public Dictionary<string, Talent> talents
	{
		get {
			return info_talents;
		}
		set {
			info_talents = value;
		}
	}
	
	/// <summary>
	/// A two-level lookup from one string key to an inner map of string to string. Its getter also
	/// returns null until a value is assigned.
	/// </summary>
	public Dictionary<string, Dictionary<string, string>> typeData
	{
		get {
			return info_typeDataBase;
		}
		set {
			info_typeDataBase = value;
		}
	}
}

/// <summary>
/// 关卡地图信息
/// </summary>
public class GameMaps
{
	/// <summary>
	/// Both fields start null, and GameMaps never creates them itself; a caller must assign arts
	/// and guide before reading them.
	/// </summary>
	private List<ArtData> m_arts;
	private MapData m_guide;
	
	public GameMaps ()
	{
	}
	
	/// <summary>
	/// Returns the stored list instance, so adding to it changes the list held here.
	/// </summary>
	public List<ArtData> arts
	{
		get {
			return m_arts;
		}
		set {
			m_arts = value;
		}
	}
	
	public MapData guide
	{
		get {
			return m_guide;
		}
		set {
			m_guide = value;
		}
	}
}

/// <summary>
/// 角色金额数据
/// </summary>
public class Gold
{
    private string g_id;
    private string g_name;
    private string g_icon;
    /// <summary>
    /// g_num is public, while g_price is private, so the price can be read only as text through the
    /// price property.
    /// </summary>
    public int g_num;
    private int g_price;
    private string g_sale;

    public Gold()
    {
    }
	
	public string id
	{
		get {
			return g_id;
		}
		set {
			g_id = value;
		}
	}
	
	public string name
	{
		get {
			return g_name;
		}
		set {
			g_name = value;
		}
	}
	
	public string icon
	{
		get {
			return g_icon;
		}
		set {
			g_icon = value;
		}
	}
	
	/// <summary>
	/// Only null is skipped. Empty text goes to int.Parse and throws FormatException, the same as
	/// in price below.
	/// </summary>
	public string num
	{
		get {
			return g_num.ToString();
		}
		set {
			if (value != null) {
				g_num = int.Parse(value);
			}
		}
	}
	
	public string price
	{
		get {
			return g_price.ToString();
		}
		set {
			if (value != null) {
				g_price = int.Parse(value);
			}
		}
	}
	
	/// <summary>
	/// Kept as raw text with no parsing, unlike num and price.
	/// </summary>
	public string sale
	{
		get {
			return g_sale;
		}
		set {
			g_sale = value;
		}
	}
}

#endregion
