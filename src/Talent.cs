/*
 * Holds one talent's text data and its list of per-level values. Only unlock is parsed: it turns
 * text into an int and keeps the previous value on null or empty text.
 */
using UnityEngine;
using System.Collections.Generic;

public class Talent {
	
	public int t_unlcok;
	
	private string t_key;
	/// <summary>
	/// t_before, t_icon and t_name are public and also wrapped by properties, so both routes write
	/// the same field.
	/// </summary>
	public string t_before;
	
	public string t_icon;
	public string t_name;
	
	private string t_index;
	
	private string t_desc;
	
	private List<TalentLevel> t_levels;
	
	public string unlock
	{
		get {return t_unlcok.ToString();}
		set {if (!string.IsNullOrEmpty(value)) {t_unlcok = int.Parse(value);}} 
	}

	public string key
	{
		get {return t_key;}
		set {t_key = value;}
	}

	public string before
	{
		get {return t_before;}
		set {t_before = value;}
	}

	public string icon
	{
		get {return t_icon;}
		set {t_icon = value;}
	}

	public string name
	{
		get {return t_name;}
		set {t_name = value;}
	}

	public string index
	{
		get {return t_index;}
		set {t_index = value;}
	}

	public string desc
	{
		get {return t_desc;}
		set {t_desc = value;}
	}

	/// <summary>
	/// Returns the stored list itself, null until assigned.
	/// </summary>
	public List<TalentLevel> levels
	{
		get {return t_levels;}
		set {t_levels = value;}
	}

}
