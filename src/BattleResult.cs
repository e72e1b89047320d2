/*
 * Carries battle totals through get/set properties without checks; the int values start at zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleResult
{
	private int b_own_diamond;
	private int b_own_exp;
	private int b_own_gold;
	private Dictionary<string, int> b_own_goods;
	private int b_own_score;

	public BattleResult()
	{}

	public int own_diamond { get { return b_own_diamond; } set { b_own_diamond = value; } }
	public int own_exp { get { return b_own_exp; } set { b_own_exp = value; } }
	public int own_gold { get { return b_own_gold; } set { b_own_gold = value; } }
	/// <summary>
	/// own_goods stays null until assigned, and the getter returns the stored dictionary, so adding
	/// to it changes this result.
	/// </summary>
	public Dictionary<string, int> own_goods { get { return b_own_goods; } set { b_own_goods = value; } }
	public int own_score { get { return b_own_score; } set { b_own_score = value; } }
}
