// Replaces the UI kit's (EZ GUI) IUIObject interface and its input delegate type.
using UnityEngine;

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public interface IUIObject
{
	void OnInput(ref POINTER_INFO ptr);
	bool controlIsEnabled { get; set; }
	Transform transform { get; }
	GameObject gameObject { get; }
}
