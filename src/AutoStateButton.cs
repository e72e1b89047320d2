/// <summary>
/// State indexes given to SetState: HoverOn is a radio button's selected state, Normal its unselected
/// one, Gray a button's disabled state.
/// </summary>
public static class AutoStateButton
{
	public enum State
	{
		HoverOn = 0,
		Normal = 1,
		Gray = 3
	}
}
