// Replaces the UI kit's (EZ GUI) UIButton: a push button with normal, over, active and disabled states.
public class UIButton : AutoSpriteControlBase
{
	public enum CONTROL_STATE
	{
		NORMAL,
		OVER,
		ACTIVE,
		DISABLED
	}

	public CONTROL_STATE controlState;

	public override bool controlIsEnabled
	{
		get { return base.controlIsEnabled; }
		set
		{
			base.controlIsEnabled = value;
			controlState = value ? CONTROL_STATE.NORMAL : CONTROL_STATE.DISABLED;
		}
	}

	public void SetState(int s)
	{
		controlState = (CONTROL_STATE)s;
	}

	public override void OnInput(ref POINTER_INFO ptr)
	{
		if (controlIsEnabled)
			controlState = ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS || ptr.evt == POINTER_INFO.INPUT_EVENT.NO_CHANGE ? CONTROL_STATE.ACTIVE : CONTROL_STATE.NORMAL;
		base.OnInput(ref ptr);
	}
}
