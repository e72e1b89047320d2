/*
 * Holds one reward record with values already typed: its properties take ints, a long and strings
 * and store them unchanged.
 */
using UnityEngine;

public class RewardData {
	
	private string r_id;
	/// <summary>
	/// type, weapon, armor and decoration are public fields with no property, written and read
	/// directly.
	/// </summary>
	public int type;
	private long r_time;
	private string r_originate;
	private string r_icon;

	public string weapon;
	public string armor;
	public string decoration;

	private int r_gold;
	private int r_diamond;
	
	private int r_stone1;
	private int r_stone2;
	private int r_stone3;
	
	public string id
	{
		get {return r_id;}
		set {r_id = value;}
	}

	public long time
	{
		get {return r_time;}
		set {r_time = value;}
	}

	public string originate
	{
		get {return r_originate;}
		set {r_originate = value;}
	}

	public string icon
	{
		get {return r_icon;}
		set {r_icon = value;}
	}

	/// <summary>
	/// No range check: a negative gold or diamond is stored as given.
	/// </summary>
	public int gold
	{
		get {return r_gold;}
		set {r_gold = value;}
	}
	public int diamond
	{
		get {return r_diamond;}
		set {r_diamond = value;}
	}

	public int stone1
	{
		get {return r_stone1;}
		set {r_stone1 = value;}
	}


	public int stone2
	{
		get {return r_stone2;}
		set {r_stone2 = value;}
	}

	public int stone3
	{
		get {return r_stone3;}
		set {r_stone3 = value;}
	}

}
