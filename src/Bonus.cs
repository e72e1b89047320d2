/*
 * Holds one bonus row behind get/set properties. num is already an int, so no text parsing happens
 * here, and every field starts null or zero until it is set.
 */
using UnityEngine;


public class Bonus
{
	// id                                                        ptype                                                                        num     day                                                                         
	private string b_id;
	private string b_ptype;
	private int b_num;
	private string b_day;

	public Bonus()
	{}
	public string _id { get { return b_id; } set { b_id = value; } }
	public string day { get { return b_day; } set { b_day = value; } }
	public string ptype { get { return b_ptype; } set { b_ptype = value; } }
	public int num { get { return b_num; } set { b_num = value; } }
}
