/*
 * Plain data holder for soldier, hero and base camp positions plus the camp's angle.
 */
using UnityEngine;

public class CampBasePoint {

	public Vector3 SoldierPoint;
	public Vector3 BaseCampPoint;
	public Vector3 BaseCampAngle;
	public Vector3 HeroPoint;

}
