/*
 * Holds one skill's data, set from text, with three kinds of property: integers parsed by
 * int.Parse, fractions parsed by float.Parse under the invariant culture, and strings kept
 * verbatim. The numeric setters differ on empty text. Those guarded by IsNullOrEmpty keep the
 * previous value. Those guarded only by a null check pass "" to Parse, which throws
 * FormatException. Parsed numbers land in public fields that code can read directly.
 */
using System.Globalization;
using UnityEngine;

public class Skill  {
	
	private string s_key;
	private string s_index;
	private string s_audio;
	
	public int s_magiccost;
	
	private string s_exclusive;
	
	private string s_action;
	private string s_point;
	private string s_effect;
	
	public float s_back;
	
	private string s_desc;
	public int s_unlock;
	
	public int s_level;
	
	private string s_icon;
	private string s_type;
	private string s_name;
	
	/// <summary>
	/// These public floats hold the values parsed by radius, period and recover; reading them
	/// avoids the culture-dependent string getters.
	/// </summary>
	public float s_radius;
	public float s_period;
	public float s_recover;
	
	public int s_effectvalue;
	public int s_demagepersecond;
	
	public int s_gold;
	public int s_diamond;
	
	private string s_thrown;
	
	public int s_isprompt;
	public int s_mindistance;
	public int s_blood;

	private string s_skilltype;

	/// <summary>
	/// s_skillcondition, like s_skilltype and s_backskill, stays raw text with no parsing.
	/// </summary>
	private string s_skillcondition;	
	public int s_isbeforeeffect;
	public float s_beforeeffecttime;
	
	private string s_backskill;

	public string key
	{
		get {return s_key;}
		set {s_key = value;}
	}

	public string index
	{
		get {return s_index;}
		set {s_index = value;}
	}
	
	public string audio
	{
		get {return s_audio;}
		set {s_audio = value;}
	}

	public string magiccost
	{
		get {return s_magiccost.ToString();}
		// Example: "25" stores 25; "" keeps the current cost; "2.5" throws because int.Parse
		// rejects a decimal point.
		set {if (!string.IsNullOrEmpty(value)) {s_magiccost = int.Parse(value);}} 
	}
	
	public string exclusive
	{
		get {return s_exclusive;}
		set {s_exclusive = value;}
	}

	public string action
	{
		get {return s_action;}
		set {s_action = value;}
	}
	
	public string point
	{
		get {return s_point;}
		set {s_point = value;}
	}
	
	public string effect
	{
		get {return s_effect;}
		set {s_effect = value;}
	}

	public string back
	{
		// The getter formats with the current culture, not the invariant one the setter uses, so
		// under a locale with comma decimals 1.5 reads back as "1,5".
		get {return s_back.ToString();}
		// float.Parse uses the invariant culture, so "1.5" reads the same on every device locale.
		set {if (value != null) {s_back = float.Parse(value, CultureInfo.InvariantCulture);}} 
	}


	public string desc
	{
		get {return s_desc;}
		set {s_desc = value;}
	}
	
	public string unlock
	{
		get {return s_unlock.ToString();}
		set {if (!string.IsNullOrEmpty(value)) {s_unlock = int.Parse(value);}} 
	}

	public string level
	{
		get {return s_level.ToString();}
		// Only null is skipped: "" reaches int.Parse and throws FormatException, whereas unlock
		// just above keeps its value on empty text.
		set {if (value != null) {s_level = int.Parse(value);}} 
	}

	public string icon
	{
		get {return s_icon;}
		set {s_icon = value;}
	}
	
	public string type
	{
		get {return s_type;}
		set {s_type = value;}
	}
	
	public string name
	{
		get {return s_name;}
		set {s_name = value;}
	}

	/// <summary>
	/// radius, period and recover share the null-only check and invariant-culture parse of back.
	/// </summary>
	public string radius
	{
		get {return s_radius.ToString();}
		set {if (value != null) {s_radius = float.Parse(value, CultureInfo.InvariantCulture);}} 
	}

	public string period
	{
		get {return s_period.ToString();}
		set {if (value != null) {s_period = float.Parse(value, CultureInfo.InvariantCulture);}} 
	}

	public string recover
	{
		get {return s_recover.ToString();}
		set {if (value != null) {s_recover = float.Parse(value, CultureInfo.InvariantCulture);}} 
	}

	public string effectvalue
	{
		get {return s_effectvalue.ToString();}
		set {if (!string.IsNullOrEmpty(value)) {s_effectvalue = int.Parse(value);}} 
	}
	
	public string demagepersecond
	{
		get {return s_demagepersecond.ToString();}
		set {if (!string.IsNullOrEmpty(value)) {s_demagepersecond = int.Parse(value);}} 
	}

	public string gold
	{
		get {return s_gold.ToString();}
		// gold and diamond use the same null-only check as level.
		set {if (value != null) {s_gold = int.Parse(value);}} 
	}
	
	public string diamond
	{
		get {return s_diamond.ToString();}
		set {if (value != null) {s_diamond = int.Parse(value);}} 
	}
	
	public string thrown
	{
		get {return s_thrown;}
		set {s_thrown = value;}
	}
	
	public string isprompt
	{
		get {return s_isprompt.ToString();}
		set {if (!string.IsNullOrEmpty(value)) {s_isprompt = int.Parse(value);}} 
	}

	public string mindistance
	{
		get {return s_mindistance.ToString();}
		set {if (!string.IsNullOrEmpty(value)) {s_mindistance = int.Parse(value);}} 
	}

	public string blood
	{
		get {return s_blood.ToString();}
		set {if (!string.IsNullOrEmpty(value)) {s_blood = int.Parse(value);}} 
	}
	
	public string skilltype
	{
		get {return s_skilltype;}
		set {s_skilltype = value;}
	}
	
	public string skillcondition
	{
		get {return s_skillcondition;}
		set {s_skillcondition = value;}
	}

	
	public string isbeforeeffect
	{
		get {return s_isbeforeeffect.ToString();}
		set {if (!string.IsNullOrEmpty(value)) {s_isbeforeeffect = int.Parse(value);}} 
	}

	public string beforeeffecttime
	{
		get {return s_beforeeffecttime.ToString();}
		// Unlike back and radius, this float setter also skips empty text and keeps the previous
		// time.
		set {if (!string.IsNullOrEmpty(value)) {s_beforeeffecttime = float.Parse(value, CultureInfo.InvariantCulture);}} 
	}


	public string backskill
	{
		get {return s_backskill;}
		set {s_backskill = value;}
	}

}
