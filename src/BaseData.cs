/*
 * Holds plain data records that other game code fills and reads: a task entry with reward counts
 * and flags, a version and config record, a wave record with five spawn groups, and containers for
 * a daily task's map, enemies and factors. Nothing here loads or saves itself; each class is a bag
 * of values set through public fields or pass-through properties. Only WaveData's beforewave and
 * wave setters do work, turning text into integers, so callers can pass raw string values while
 * game code reads the ints directly.
 */
using System.Collections.Generic;
/// <summary>
/// Every field is public and unchecked, so a negative count or a null id passes through untouched;
/// nothing in this class sets the two flags, so they stay false until outside code changes them.
/// </summary>
public class UserTaskData {
    public string id;
    public string name_key;
    public string icon;
    public string desc_key;
    public int need;
    public int gold;
    public int diamond;
    public int stone1;
    public int stone2;
    public int stone3;
    public bool finished;
    public bool alreadyReceiving;
}


/// <summary>
/// Each property reads and writes its private field with no checks, so an unset string reads as
/// null and an unset bool as false; the class adds nothing beyond a named place for each value.
/// </summary>
public class Versions {
	bool v_hasNewClient;
	bool v_showTapjoy;
	bool v_showAds;
	string v_version;
	bool v_forcUpgrade;
	string v_upgradeUrl;
	string v_map;
    string v_basic;
    string v_conloginprize;
    string v_ads;
    /// <summary>
    /// The resource setter keeps the caller's dictionary object itself, so later edits made by the
    /// caller are seen through this property; it stays null until assigned.
    /// </summary>
    Dictionary<string, string> v_resource;
    string v_dailytask;

	public bool hasNewClient {
		get {
			return v_hasNewClient;
		}
		set {
			v_hasNewClient = value;
		}
	}
	
	public bool showTapjoy {
		get {
			return v_showTapjoy;
		}
		set {
			v_showTapjoy = value;
		}
	}
	
	public bool showAds {
		get {
			return v_showAds;
		}
		set {
			v_showAds = value;
		}
	}
	
	public string version {
		get {
			return v_version;
		}
		set {
			v_version = value;
		}
	}
	
	public bool forcUpgrade {
		get {
			return v_forcUpgrade;
		}
		set {
			v_forcUpgrade = value;
		}
	}
	
	public string upgradeUrl {
		get {
			return v_upgradeUrl;
		}
		set {
			v_upgradeUrl = value;
		}
	}
	
	public string map {
		get {
			return v_map;
		}
		set {
			v_map = value;
		}
	}
	
	public string basic {
		get {
			return v_basic;
		}
		set {
			v_basic = value;
		}
	}
    public string conloginprize
    {
        get
        {
            return v_conloginprize;
        }
        set
        {
            v_conloginprize = value;
        }
    }
    public string ads
    {
        get
        {
            return v_ads;
        }
        set
        {
            v_ads = value;
        }
    }
    public Dictionary<string, string> resource
    {
        get
        {
            return v_resource;
        }
        set
        {
            v_resource = value;
        }
    }
    public string dailytask
    {
        get
        {
            return v_dailytask;
        }
        set
        {
            v_dailytask = value;
        }
    }

}

/// <summary>
/// Stores one wave record as text, with five numbered spawn groups that each carry the same five
/// fields; any group left unset reads as null.
/// </summary>
public class WaveData {

    string m_id;
    /// <summary>
    /// Public so game code can read the parsed number directly; the beforewave string property
    /// below is the way to set it from text.
    /// </summary>
    public int m_beforewave;
    string m_trigger;
    /// <summary>
    /// Same arrangement as m_beforewave: filled through the wave string property and read directly
    /// as an int.
    /// </summary>
    public int m_wave;

    /// <summary>
    /// The five groups are independent: nothing links born1 to compose1 and so on, and no format or
    /// count is checked, so a reader may meet any mix of set and null fields.
    /// </summary>
    string m_born1;
    string m_compose1;
    string m_level1;
    string m_num1;
    string m_restrict1;

    string m_born2;
    string m_compose2;
    string m_level2;
    string m_num2;
    string m_restrict2;

    string m_born3;
    string m_compose3;
    string m_level3;
    string m_num3;
    string m_restrict3;

    string m_born4;
    string m_compose4;
    string m_level4;
    string m_num4;
    string m_restrict4;

    string m_born5;
    string m_compose5;
    string m_level5;
    string m_num5;
    string m_restrict5;

    string m_logic;

       public string  id{
        get{
            return m_id;
        }
        set{
            m_id = value;
        }
    }

    /// <summary>
    /// The getter formats the stored int, so an unset value or one set from empty text reads back
    /// as "0" rather than null.
    /// </summary>
    public string beforewave
    {
        get
        {
            return m_beforewave.ToString();
        }
        set
        {
           // Null or empty input leaves the old number in place, for example setting "4" then ""
           // keeps 4; non-numeric text such as "4a" makes int.Parse throw FormatException and the
           // field is not changed.
           if(!string.IsNullOrEmpty(value))
            m_beforewave = int.Parse(value);
        }
    }
    public string trigger
    {
        get
        {
            return m_trigger;
        }
        set
        {
            m_trigger = value;
        }
    }
    public string wave
    {
        get
        {
            return m_wave.ToString();
        }
        set
        {
            // Same rule as beforewave: empty text is skipped and the last parsed value, 0 by
            // default, is kept.
            if(!string.IsNullOrEmpty(value))
            m_wave =  int.Parse(value);
        }
    }

    public string born1{
        get
        {
            return m_born1;
        }
        set
        {
            m_born1 = value;
        }
    }

    public string compose1
    {
        get
        {
            return m_compose1;
        }
        set
        {
            m_compose1 = value;
        }
    }

    public string level1
    {
        get
        {
            return m_level1;
        }
        set
        {
            m_level1 = value;
        }
    }
    public string num1
    {
        get
        {
            return m_num1;
        }
        set
        {
            m_num1 = value;
        }
    }
    public string restrict1
    {
        get
        {
            return m_restrict1;
        }
        set
        {
            m_restrict1 = value;
        }
    }


    public string born2
    {
        get
        {
            return m_born2;
        }
        set
        {
            m_born2 = value;
        }
    }

    public string compose2
    {
        get
        {
            return m_compose2;
        }
        set
        {
            m_compose2 = value;
        }
    }

    public string level2
    {
        get
        {
            return m_level2;
        }
        set
        {
            m_level2 = value;
        }
    }
    public string num2
    {
        get
        {
            return m_num2;
        }
        set
        {
            m_num2 = value;
        }
    }
    public string restrict2
    {
        get
        {
            return m_restrict2;
        }
        set
        {
            m_restrict2 = value;
        }
    }


    public string born3
    {
        get
        {
            return m_born3;
        }
        set
        {
            m_born3 = value;
        }
    }

    public string compose3
    {
        get
        {
            return m_compose3;
        }
        set
        {
            m_compose3 = value;
        }
    }

    public string level3
    {
        get
        {
            return m_level3;
        }
        set
        {
            m_level3 = value;
        }
    }
    public string num3
    {
        get
        {
            return m_num3;
        }
        set
        {
            m_num3 = value;
        }
    }
    public string restrict3
    {
        get
        {
            return m_restrict3;
        }
        set
        {
            m_restrict3 = value;
        }
    }



    public string born4
    {
        get
        {
            return m_born4;
        }
        set
        {
            m_born4 = value;
        }
    }

    public string compose4
    {
        get
        {
            return m_compose4;
        }
        set
        {
            m_compose4 = value;
        }
    }

    public string level4
    {
        get
        {
            return m_level4;
        }
        set
        {
            m_level4 = value;
        }
    }
    public string num4
    {
        get
        {
            return m_num4;
        }
        set
        {
            m_num4 = value;
        }
    }
    public string restrict4
    {
        get
        {
            return m_restrict4;
        }
        set
        {
            m_restrict4 = value;
        }
    }
    public string born5
    {
        get
        {
            return m_born5;
        }
        set
        {
            m_born5 = value;
        }
    }

    public string compose5
    {
        get
        {
            return m_compose5;
        }
        set
        {
            m_compose5 = value;
        }
    }

    public string level5
    {
        get
        {
            return m_level5;
        }
        set
        {
            m_level5 = value;
        }
    }
    public string num5
    {
        get
        {
            return m_num5;
        }
        set
        {
            m_num5 = value;
        }
    }
    public string restrict5
    {
        get
        {
            return m_restrict5;
        }
        set
        {
            m_restrict5 = value;
        }
    }
    public string logic
    {
        get
        {
            return m_logic;
        }
        set
        {
            m_logic = value;
        }
    }
}

/// <summary>
/// Groups one daily task's map data with its enemies, kept as an array per string key; both stay
/// null until assigned.
/// </summary>
public class dailyTaskData
{
    MapData m_mapdata;
    Dictionary<string, EnemyData[]> info_enemies;
    /// <summary>
    /// Defaults to 1; nothing in this class reads or changes it.
    /// </summary>
    public float factor = 1;
    public MapData mapdata
    {
        get
        {
            return m_mapdata;
        }
        set
        {
            m_mapdata = value;
        }
    }
    public Dictionary<string, EnemyData[]> enemies
    {
        get
        {
            return info_enemies;
        }
        set
        {
            info_enemies = value;
        }
    }
}
/// <summary>
/// Two plain float settings that both default to 1 and are set by outside code; the class has no
/// behaviour of its own.
/// </summary>
public class dailyTaskArgument
{
    public float bloodFactor = 1;
    public float forceFactor = 1;
}
