/*
 * Holds settings with defaults ready on construction: language read from
 * Application.systemLanguage when the object is created, volume and pitch at 1, and all four flags
 * on.
 */
using UnityEngine;

public class Setting
{
	private SystemLanguage g_language = Application.systemLanguage;
	
	/// <summary>
	/// Setters store any float, including negative values or values above 1; nothing here clamps
	/// them.
	/// </summary>
	private float g_volume = 1;
	private float g_pitch = 1;
	
	private bool g_quality = true;
	private bool g_detail = true;

	private bool g_soundOn = true;
	private bool g_musicOn = true;
	
	public SystemLanguage language
	{
		get {return g_language;}
		set {g_language = value;}
	}
	
	public float volume
	{
		get {return g_volume;}
		set {g_volume = value;}
	}
	
	public float pitch
	{
		get {return g_pitch;}
		set {g_pitch = value;}
	}
	
	public bool quality
	{
		get {return g_quality;}
		set {g_quality = value;}
	}
	
	public bool detail
	{
		get {return g_detail;}
		set {g_detail = value;}
	}
	
	public bool soundOn
	{
		get {return g_soundOn;}
		set {g_soundOn = value;}
	}
	
	public bool musicOn
	{
		get {return g_musicOn;}
		set {g_musicOn = value;}
	}
}
