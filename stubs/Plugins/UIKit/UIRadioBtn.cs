// Replaces the UI kit's (EZ GUI) UIRadioBtn: a button that is on or off; turning one on turns off the rest of its radioGroup.
using UnityEngine;

public class UIRadioBtn : AutoSpriteControlBase
{
	public int radioGroup;

	bool radioBtnValue;

	public bool Value
	{
		get { return radioBtnValue; }
		set
		{
			radioBtnValue = value;
			if (!value)
				return;
			foreach (UIRadioBtn btn in FindObjectsOfType(typeof(UIRadioBtn)))
			{
				if (btn != this && btn.radioGroup == radioGroup)
					btn.radioBtnValue = false;
			}
		}
	}

	// 0 shows the button on, 1 off.
	public void SetState(int s)
	{
		radioBtnValue = s == 0;
	}

	protected override void OnTap()
	{
		Value = true;
	}
}
