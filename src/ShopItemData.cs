/*
 * Describes one shop entry, mixing plain text properties with string-wrapped integers. The
 * properties num, gold, diamond, money and discount parse their text into public int fields and
 * keep the previous number when given null or empty text. Several sale id strings are kept side by
 * side, and the class does not choose among them.
 */
using UnityEngine;

public class ShopItemData {
	
	private string s_id;
	public string show;
	public int s_num;
	
	private string s_type;
	private string s_index;
	
	private string s_saleid;
	/// <summary>
	/// Unlike the other sale ids, mmsaleid has no property and is reachable only as a field.
	/// </summary>
	public string mmsaleid;

	//融入Google SDK,增加如下属性
	private string s_googlesaleid;

	//融入Samsung SDK,增加如下属性
	private string s_samsungsaleid;
	
	private string s_name;
	private string s_icon;
	
	/// <summary>
	/// These ints are public, so code can read the parsed numbers directly; assigning them bypasses
	/// the text parsing.
	/// </summary>
	public int s_gold;
	public int s_diamond;
	
	public int s_money;
	
	public int s_discount;

	
	public string id
	{
		get {return s_id;}
		set {s_id = value;}
	}

	public string num
	{
		get {return s_num.ToString();}
		// Example: "10" stores 10; "" leaves s_num as it was; "10.5" throws because int.Parse
		// rejects a decimal point.
		set {if (!string.IsNullOrEmpty(value)) {s_num = int.Parse(value);}} 
	}
	
	public string type
	{
		get {return s_type;}
		set {s_type = value;}
	}
	
	public string index
	{
		get {return s_index;}
		set {s_index = value;}
	}

	public string saleid
	{
		get {return s_saleid;}
		set {s_saleid = value;}
	}
	
	public string googlesaleid
	{
		get {return s_googlesaleid;}
		set {s_googlesaleid = value;}
	}

	public string samsungsaleid
	{
		get {return s_samsungsaleid;}
		set {s_samsungsaleid = value;}
	}
	
	public string name
	{
		get {return s_name;}
		set {s_name = value;}
	}
	
	public string icon
	{
		get {return s_icon;}
		set {s_icon = value;}
	}
	
	public string gold
	{
		get {return s_gold.ToString();}
		set {if (!string.IsNullOrEmpty(value)) {s_gold = int.Parse(value);}} 
	}
	
	public string diamond
	{
		get {return s_diamond.ToString();}
		set {if (!string.IsNullOrEmpty(value)) {s_diamond = int.Parse(value);}} 
	}
	
	public string money
	{
		get {return s_money.ToString();}
		set {if (!string.IsNullOrEmpty(value)) {s_money = int.Parse(value);}} 
	}
	
	public string discount
	{
		get {return s_discount.ToString();}
		set {if (!string.IsNullOrEmpty(value)) {s_discount = int.Parse(value);}} 
	}

}
