/*
 * Holds one boss row's stats. Numeric columns live in public int and float fields, and string
 * properties of the same names read and write them as text, so a table loader can assign raw
 * cells. Each numeric setter skips null or empty text, which leaves the field at its prior value,
 * zero on a new instance; other text is parsed and throws when it is not a number. key, asset,
 * type, skill and ai are stored as given.
 */
using System.Globalization;
using UnityEngine;

public class BossData
{
// LEVEL	KEY	ASSET	TYPE	SKILL	BLOOD	DEFENSE	SPEED	FORCE	ATTACKPERIOD	ATTACKSPEED	ATTACKRADIUS	BACKRATE	BACKRANGE	WAITRATE	DODGERATE	CRITRATE	WATCHRADIUS	AI
	public int b_level;
	private string b_key;
	private string b_asset;
	private string b_type;
	private string b_skill;
	/// <summary>
	/// Being public, these fields can be read or set as numbers directly, bypassing the text
	/// parsing in the properties.
	/// </summary>
	public int b_blood;
	public int b_defense;
	public float b_speed;
	public int b_force;
	public float b_attackperiod;
	public float b_attackspeed;
	public float b_attackradius;
	public int b_backrate;
	public float b_backrange;
	public int b_waitrate;
	public int b_dodgerate;
	public int b_critrate;
	public float b_watchradius;
	private string s_ai;
	
	public BossData()
	{}
	/// <summary>
	/// Example: level = "12" sets b_level to 12 and level then reads "12"; level = "" changes
	/// nothing.
	/// </summary>
	public string level {
		get { return b_level.ToString();} 
		set { 
			if(!string.IsNullOrEmpty(value))
			{
				// int.Parse throws FormatException on text such as "1.5" and OverflowException
				// beyond the int range, leaving b_level unchanged.
				b_level = int.Parse(value);
			}
		}
	}
	public string key { get { return b_key; } set { b_key = value; } }
	public string asset { get { return b_asset; } set { b_asset = value; } }
	public string type { get { return b_type; } set { b_type = value; } }
	public string skill { get { return b_skill; } set { b_skill = value; } }
	public string blood { 
		get { return b_blood.ToString();} 
		set { 
			if(!string.IsNullOrEmpty(value))
			{
				b_blood = int.Parse(value);
			}
		}
	}
	public string defense { 
		get { return b_defense.ToString();} 
		set { 
			if(!string.IsNullOrEmpty(value))
			{
				b_defense = int.Parse(value);
			}
		}
	}
	public string speed { 
		// The getter formats with ToString and no culture argument, so the text follows the
		// current culture.
		get { return b_speed.ToString();} 
		set { 
			if(!string.IsNullOrEmpty(value))
			{
				// float.Parse uses the invariant culture, so "1.5" reads the same where the decimal
				// mark is a comma.
				b_speed = float.Parse(value, CultureInfo.InvariantCulture);
			}
		}
	}
	public string force { 
		get { return b_force.ToString();} 
		set { 
			if(!string.IsNullOrEmpty(value))
			{
				b_force = int.Parse(value);
			}
		}
	}
	public string attackperiod { 
		get { return b_attackperiod.ToString();} 
		set { 
			if(!string.IsNullOrEmpty(value))
			{
				b_attackperiod = float.Parse(value, CultureInfo.InvariantCulture);
			}
		}
	}
	public string attackspeed { 
		get { return b_attackspeed.ToString();} 
		set { 
			if(!string.IsNullOrEmpty(value))
			{
				b_attackspeed = float.Parse(value, CultureInfo.InvariantCulture);
			}
		}
	}
	public string attackradius { 
		get { return b_attackradius.ToString();} 
		set { 
			if(!string.IsNullOrEmpty(value))
			{
				b_attackradius = float.Parse(value, CultureInfo.InvariantCulture);
			}
		}
	}
	/// <summary>
	/// Rates such as backrate, waitrate, dodgerate and critrate are whole numbers, so a value like
	/// "0.5" throws.
	/// </summary>
	public string backrate { 
		get { return b_backrate.ToString();} 
		set { 
			if(!string.IsNullOrEmpty(value))
			{
				b_backrate = int.Parse(value);
			}
		}
	}
	public string backrange { 
		get { return b_backrange.ToString();} 
		set { 
			if(!string.IsNullOrEmpty(value))
			{
				b_backrange = float.Parse(value, CultureInfo.InvariantCulture);
			}
		}
	}
	public string waitrate { 
		get { return b_waitrate.ToString();} 
		set { 
			if(!string.IsNullOrEmpty(value))
			{
				b_waitrate = int.Parse(value);
			}
		}
	}
	public string dodgerate { 
		get { return b_dodgerate.ToString();} 
		set { 
			if(!string.IsNullOrEmpty(value))
			{
				b_dodgerate = int.Parse(value);
			}
		}
	}
	public string critrate { 
		get { return b_critrate.ToString();} 
		set { 
			if(!string.IsNullOrEmpty(value))
			{
				b_critrate = int.Parse(value);
			}
		}
	}
	public string watchradius { 
		get { return b_watchradius.ToString();} 
		set { 
			if(!string.IsNullOrEmpty(value))
			{
				b_watchradius = float.Parse(value, CultureInfo.InvariantCulture);
			}
		}
	}
	/// <summary>
	/// ai is kept as raw text with no parsing.
	/// </summary>
	public string ai { get { return s_ai; } set { s_ai = value; } }
}
