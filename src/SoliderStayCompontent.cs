using UnityEngine; 
using FSMEventData = FSMEVENTDATA.FSMEventData;
/// <summary>
/// <Soldier stay state ,this state is stay state for the soldier > 
/// </summary>
public class SoliderStayCompontent : NewSoldierComponent
{
	/// <summary>
	/// Adds nothing to NewSoldierComponent; the stay behaviour comes from the base.
	/// </summary>
	public SoliderStayCompontent() : base()
	{}

}
