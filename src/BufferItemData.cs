/*
 * Holds one buffer item row; effectvalue, gold and diamond are public ints that are also read and
 * written as text through string properties.
 */
using UnityEngine;

public class BufferItemData
{
//key	type	use	icon	desc	effectvalue	gold	diamond
	private string b_key;
	private string b_type;
	private string b_use;
	private string b_icon;
	private string b_desc;
	public int b_effectvalue;
	public int b_gold;
	public int b_diamond;
	
	public BufferItemData()
	{}
	public string key{get{return b_key;}set{b_key = value;}}
	public string type{get{return b_type;}set{b_type = value;}}
	public string use{get{return b_use;}set{b_use = value;}}
	public string icon{get{return b_icon;}set{b_icon = value;}}
	public string desc{get{return b_desc;}set{b_desc = value;}}
	/// <summary>
	/// Only null is skipped here. An empty string reaches int.Parse and throws FormatException, so
	/// "" fails where "5" sets 5.
	/// </summary>
	public string effectvalue{get{return b_effectvalue.ToString();}set{if(value != null){b_effectvalue = int.Parse(value);}}}
	public string gold{get{return b_gold.ToString();}set{if(value != null){b_gold = int.Parse(value);}}}
	public string diamond{get{return b_diamond.ToString();}set{if(value != null){b_diamond = int.Parse(value);}}}
}
