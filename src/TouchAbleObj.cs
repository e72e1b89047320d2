using UnityEngine;

/// <summary>
/// An object TouchManager hands touches to when a press hits its collider; registerType says
/// which touches it takes (NONE is ignored, TAP is dropped on a drag, TOUCH also gets moves).
/// </summary>
public class TouchAbleObj : MonoBehaviour
{
	public TouchManager.RegisterType registerType = TouchManager.RegisterType.TAP;

	public TouchManager.RegisterType getRegisterType()
	{
		return registerType;
	}

	public virtual void touchBegan(Vector3 point)
	{
	}

	public virtual void touchMoved(Vector3 point)
	{
	}

	public virtual void touchEnded(Vector3 point)
	{
	}

	public virtual void touchCanceled(Vector3 point)
	{
	}
}
