/*
 * Holds one level's numbers parsed from text: effectvalue as an invariant-culture float, and gold
 * and diamond as ints. All three are readable through public fields.
 */
using System.Globalization;
using UnityEngine;

public class TalentLevel  {
	
	public float t_effectvalue;
	public int t_gold;
	public int t_diamond;

	public string effectvalue
	{
		get {return t_effectvalue.ToString();}
		// Invariant-culture float.Parse, as in Skill.
		set {if (value != null) {t_effectvalue = float.Parse(value, CultureInfo.InvariantCulture);}} 
	}

	public string gold
	{
		get {return t_gold.ToString();}
		// Only null is skipped, so "" throws FormatException.
		set {if (value != null) {t_gold = int.Parse(value);}} 
	}

	public string diamond
	{
		get {return t_diamond.ToString();}
		set {if (value != null) {t_diamond = int.Parse(value);}} 
	}

}
