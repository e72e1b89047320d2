/*
 * Holds one map's configuration as a record whose properties all take and return strings, so each
 * value can be assigned as text. Properties backed by int fields parse their text into public
 * fields that code can then read as numbers. The others store text unchanged. The wave, door,
 * trigger and talk arrays are stored and returned as the same references, with no copying or null
 * checks.
 */
using UnityEngine;

public class MapData  {
	
	/// <summary>
	/// Public so callers can read the parsed number without going through the string property;
	/// writing it directly skips the setter's parsing.
	/// </summary>
	public int m_index;

	private string m_mapid;
	private string m_asset;
	public int m_opencond;
	private string m_heropoint;
	public int m_enemyperiod;

	public int m_base_blood;
	public string m_base_name;
	public string m_base_id;
	public string m_base_asset;
	
	public int m_passtime;

	/// <summary>
	/// m_passvalue1 is kept as raw text while m_passvalue2 is parsed to an int by its property.
	/// </summary>
	private string m_passid;
	private string m_passvalue1;
	public int m_passvalue2;

	public int m_firstgold;
	public int m_nextgold;
	public int m_firstdiamond;
	public int m_nextdiamond;
	public int m_firstexp;
	public int m_nextexp;

	/// <summary>
	/// These, like the random and star strings below, are stored verbatim; this class does no
	/// splitting or number parsing of them.
	/// </summary>
	private string m_extraid;
	private string m_extranum;

	private string m_randomid;
	private string m_randomweight;
	public int m_randomrate;

	private string m_startime;
	private string m_ratio;
	private string m_starblood;

	private string m_composeid;

	private WaveData[] m_wavedata;
	private DoorInfo[] m_doorinfo;
	private TriggerInfo[] m_triggerinfo;
	private MapTalkData[] m_talks;

	public string index
	{
		// The getter never returns null or empty: an unassigned value reads as "0".
		get {return m_index.ToString();}
		// Null or empty text leaves the previous value in place, so a blank value keeps 0 on a new
		// object. Text such as "12a" makes int.Parse throw FormatException, and text beyond int
		// range throws OverflowException; either way the field is unchanged. Example: "12" sets
		// m_index to 12, and index then reads "12".
		set {if (!string.IsNullOrEmpty(value)) {m_index = int.Parse(value);}} 
	}

	public string mapid
	{
		get {return m_mapid;}
		set {m_mapid = value;}
	}
	
	public string asset
	{
		get {return m_asset;}
		set {m_asset = value;}
	}
	
	/// <summary>
	/// Same parsing rule as index, as in every string-wrapped int property below.
	/// </summary>
	public string opencond
	{
		get {return m_opencond.ToString();}
		set {if (!string.IsNullOrEmpty(value)) {m_opencond = int.Parse(value);}} 
	}

	public string heropoint
	{
		get {return m_heropoint;}
		set {m_heropoint = value;}
	}

	public string enemyperiod
	{
		get {return m_enemyperiod.ToString();}
		set {if (!string.IsNullOrEmpty(value)) {m_enemyperiod = int.Parse(value);}} 
	}

	public string base_blood
	{
		get {return m_base_blood.ToString();}
		set {if (!string.IsNullOrEmpty(value)) {m_base_blood = int.Parse(value);}} 
	}

	public string base_name
	{
		get {return m_base_name;}
		set {m_base_name = value;}
	}
	
	public string base_id
	{
		get {return m_base_id;}
		set {m_base_id = value;}
	}

	public string base_asset
	{
		get {return m_base_asset;}
		set {m_base_asset = value;}
	}

	public string passtime
	{
		get {return m_passtime.ToString();}
		set {if (!string.IsNullOrEmpty(value)) {m_passtime = int.Parse(value);}} 
	}

	public string passid
	{
		get {return m_passid;}
		set {m_passid = value;}
	}
	
	public string passvalue1
	{
		get {return m_passvalue1;}
		set {m_passvalue1 = value;}
	}

	public string passvalue2
	{
		get {return m_passvalue2.ToString();}
		set {if (!string.IsNullOrEmpty(value)) {m_passvalue2 = int.Parse(value);}} 
	}

	public string firstgold
	{
		get {return m_firstgold.ToString();}
		set {if (!string.IsNullOrEmpty(value)) {m_firstgold = int.Parse(value);}} 
	}

	public string nextgold
	{
		get {return m_nextgold.ToString();}
		set {if (!string.IsNullOrEmpty(value)) {m_nextgold = int.Parse(value);}} 
	}

	public string firstdiamond
	{
		get {return m_firstdiamond.ToString();}
		set {if (!string.IsNullOrEmpty(value)) {m_firstdiamond = int.Parse(value);}} 
	}

	public string nextdiamond
	{
		get {return m_nextdiamond.ToString();}
		set {if (!string.IsNullOrEmpty(value)) {m_nextdiamond = int.Parse(value);}} 
	}

	public string firstexp
	{
		get {return m_firstexp.ToString();}
		set {if (!string.IsNullOrEmpty(value)) {m_firstexp = int.Parse(value);}} 
	}

	public string nextexp
	{
		get {return m_nextexp.ToString();}
		set {if (!string.IsNullOrEmpty(value)) {m_nextexp = int.Parse(value);}} 
	}

	public string extraid
	{
		get {return m_extraid;}
		set {m_extraid = value;}
	}

	public string extranum
	{
		get {return m_extranum;}
		set {m_extranum = value;}
	}

	public string randomid
	{
		get {return m_randomid;}
		set {m_randomid = value;}
	}

	public string randomweight
	{
		get {return m_randomweight;}
		set {m_randomweight = value;}
	}

	public string randomrate
	{
		get {return m_randomrate.ToString();}
		set {if (!string.IsNullOrEmpty(value)) {m_randomrate = int.Parse(value);}} 
	}

	public string startime
	{
		get {return m_startime;}
		set {m_startime = value;}
	}

	public string ratio
	{
		get {return m_ratio;}
		set {m_ratio = value;}
	}

	public string starblood
	{
		get {return m_starblood;}
		set {m_starblood = value;}
	}

	public string composeid
	{
		get {return m_composeid;}
		set {m_composeid = value;}
	}
	
	/// <summary>
	/// The array is handed out by reference, so changing an element through waves changes it for
	/// every holder of this MapData; it is null until assigned.
	/// </summary>
	public WaveData[] waves
	{
		get {return m_wavedata;}
		set {m_wavedata = value;}
	}
	
	public DoorInfo[] doors
	{
		get {return m_doorinfo;}
		set {m_doorinfo = value;}
	}

	public TriggerInfo[] triggers
	{
		get {return m_triggerinfo;}
		set {m_triggerinfo = value;}
	}
	/// <summary>
	/// Same reference behaviour as waves.
	/// </summary>
	public MapTalkData[] talks
	{
		get {return m_talks;}
		set {m_talks = value;}
	}
		
}
