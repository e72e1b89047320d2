/*
 * Holds one user's id, currency counts, login values, hero and gift package list, each behind a
 * pass-through property except giftPack, a public list that is null until assigned.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserData
{
	
	private string g_uid;
	
	private int g_gold;
	private int g_diamond;

	private int g_conLogin;
	private string g_conLoginPid;
	
	private int g_stone1;
	private int g_stone2;
	private int g_stone3;
	
	private HeroBase g_hero;

	public List<OwnedGiftPackage> giftPack;

	public string uid
	{
		get {return g_uid;}
		set {g_uid = value;}
	}

	public int gold
	{
		get {return g_gold;}
		set {g_gold = value;}
	}

	/// <summary>
	/// Adds through the gold property, so a negative amount subtracts and no lower bound is
	/// applied. Example: with gold at 100, addGold(-30) leaves 70.
	/// </summary>
	public void addGold(int own_gold){
		gold += own_gold;
	}

	public int diamond
	{
		get {return g_diamond;}
		set {g_diamond = value;}
	}

	public int conLogin
	{
		get {return g_conLogin;}
		set {g_conLogin = value;}
	}

	public string conLoginPid
	{
		get {return g_conLoginPid;}
		set {g_conLoginPid = value;}
	}

	public int stone1
	{
		get {return g_stone1;}
		set {g_stone1 = value;}
	}

	public int stone2
	{
		get {return g_stone2;}
		set {g_stone2 = value;}
	}

	public int stone3
	{
		get {return g_stone3;}
		set {g_stone3 = value;}
	}
	
	public HeroBase hero
	{
		get {return g_hero;}
		set {g_hero = value;}
	}
}
