/*
 * Wraps one string-to-float dictionary, handed out by reference and null until assigned.
 */
using UnityEngine;
using System.Collections.Generic;

public class TypeDataBase {

	private Dictionary<string, float> t_typeBaseData;

	public Dictionary<string,float> typeBaseData
	{
		get {return t_typeBaseData;}
		set {t_typeBaseData = value;}
	}

}
