// Replaces the UI kit's (EZ GUI) UIStateToggleBtn: a button with several named states; each tap advances to the next.
public class UIStateToggleBtn : AutoSpriteControlBase
{
	// The states the view defines, by name; their number is the number of states.
	public string[] stateNames = { "0", "1" };

	int curStateIndex;

	public int StateNum
	{
		get { return curStateIndex; }
	}

	public string StateName
	{
		get { return stateNames[curStateIndex]; }
	}

	public void SetState(int s)
	{
		curStateIndex = System.Math.Clamp(s, 0, stateNames.Length - 1);
	}

	protected override void OnTap()
	{
		curStateIndex = (curStateIndex + 1) % stateNames.Length;
	}
}
