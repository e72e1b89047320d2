using UnityEngine;

/// <summary>
/// What an attacker hands to the one it hits; a class, since callees change the shared instance.
/// </summary>
public class AttackInfo
{
	public int force;
	public int level;
	public int maxBlood;
	public float backRate;
	public float backRange;
	public float critRate;
	public float waitRate;
	public int hit;
	public string emenyType;

	public Equipment decoration;
	public Equipment weapon;
	public Equipment Armor;

	public Transform objectTranform;

	public int demagePrevent;
	public int demageblood;
}
