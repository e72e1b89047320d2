/*
 * Holds one ad entry's values in private fields behind plain get/set properties, with no parsing
 * or checks. A new instance has null strings, false menuShow and zero frequency until each
 * property is set.
 */
using UnityEngine;

public class AdsData
{
	private string a_id;
	private string a_picBig;
	private string a_picSml;
	private string a_desc;
	private bool a_menuShow;
	private string a_bak_url;
	private int a_frequency;

	public AdsData()
	{}
	public string id { get { return a_id; } set { a_id = value; } }
	public string picBig { get { return a_picBig; } set { a_picBig = value; } }
	public string picSml { get { return a_picSml; } set { a_picSml = value; } }
	public string desc { get { return a_desc; } set { a_desc = value; } }
	public bool menuShow { get { return a_menuShow; } set { a_menuShow = value; } }
	public string bak_url { get { return a_bak_url; } set { a_bak_url = value; } }
	public int frequency { get { return a_frequency; } set { a_frequency = value; } }
}
