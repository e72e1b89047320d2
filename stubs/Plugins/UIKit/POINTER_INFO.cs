// Replaces the UI kit's (EZ GUI) POINTER_INFO: one pointer event handed to a control's OnInput and input delegates.
using UnityEngine;

public struct POINTER_INFO
{
	public enum INPUT_EVENT
	{
		NO_CHANGE,
		PRESS,
		RELEASE,
		TAP,
		MOVE,
		MOVE_OFF,
		RELEASE_OFF,
		DRAG
	}

	public INPUT_EVENT evt;
	public RaycastHit hitInfo;
}
