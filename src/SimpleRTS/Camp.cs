namespace SimpleRTS
{
	/// <summary>
	/// Side a unit or building fights for; None is on no side.
	/// </summary>
	public enum Camp
	{
		None,
		CampA,
		CampB
	}
}
