using UnityEngine;

/// <summary>
/// A tower's or stone's target: the enemy aimed at and the point aimed at.
/// </summary>
public struct ArrowTarget
{
	public Transform enemy;
	public Vector3 pos;
}
