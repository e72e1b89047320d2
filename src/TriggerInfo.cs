/*
 * Holds a record whose index and wave text are parsed to public ints, keeping prior values on null
 * or empty text, while mapid and name stay strings.
 */
using UnityEngine;

public class TriggerInfo
{
	private string t_mapid;
	public int t_index;
	private string t_name;
	public int t_wave;

	public string mapid
	{
		get {return t_mapid;}
		set {t_mapid = value;}
	}
	public string index
	{
		get {return t_index.ToString();}
		set {if (!string.IsNullOrEmpty(value)) {t_index = int.Parse(value);}} 
	}
	public string name
	{
		get {return t_name;}
		set {t_name = value;}
	}
	public string wave
	{
		get {return t_wave.ToString();} 
		set {if (!string.IsNullOrEmpty(value)) {t_wave = int.Parse(value);}} 
	}

}
