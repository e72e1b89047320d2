using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Gift package row with public fields; the three item lists start null, and show starts true,
/// unlike the other flags.
/// </summary>
public class GiftPackageData
{
// ID   DESC   NAME   ICON_TAB1   ICON_TAB2   ICON   ICON_SMALL   REPEATABLE   SHOPID   OTG_GOLD   OTG_DIAMOND   OTG_STONE1   OTG_STONE2   OTG_STONE3   OTG_WEAPONS   OTG_ARMORS   OTG_DECORATIONS
	public string id;
	public string desc;
	public string name;
	public string icon_tab1;
	public string icon_tab2;
	public string icon;
	public string icon_small;
	public bool repeatable;
	public string shopid;
	public int otg_gold;
	public int otg_diamond;
	public int otg_stone1;
	public int otg_stone2;
	public int otg_stone3;
	public List<string> otg_weapons;
	public List<string> otg_armors;
	public List<string> otg_decorations;
	public bool show = true;
	
	public GiftPackageData()
	{}
}
