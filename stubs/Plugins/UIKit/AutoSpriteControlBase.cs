// Replaces the UI kit's (EZ GUI) AutoSpriteControlBase, the base of every control: input, tap invoke, drag and drop.
//
// How a host (the player) drives the kit. Each call takes the GameObject that holds the control; it reaches the
// first IUIObject component on it, does nothing for an inactive object, and returns whether a control took it.
//   press / hold: UIKitHost.Press(obj); then UIKitHost.Hold(obj) once per frame while held; then
//                 UIKitHost.Release(obj, true) when let go over the control (TAP, so a press and a release make a tap),
//                 or UIKitHost.Release(obj, false) when let go elsewhere (RELEASE_OFF).
//                 On TAP an enabled control does its own step (a radio button selects itself and clears its group,
//                 a state toggle advances its state) and then calls methodToInvoke on scriptWithMethodToInvoke by
//                 name (private, parameterless methods too). A control with controlIsEnabled false ignores input;
//                 with no script nothing is called.
//                 Input delegates (SetInputDelegate) get each of these: PRESS, NO_CHANGE..., TAP or RELEASE_OFF.
//   drag & drop:  UIKitHost.Drag(obj, target)
//                 Only a control with isDraggable set drags. Its drag-drop delegate gets Begin, then the control
//                 moves onto target's position (keeping its own z) and gets Update, then Dropped. If no handler set
//                 DropHandled, or target is null (a drop on nothing), it gets Cancelled, moves back to where the drag
//                 started and gets CancelDone. Every event carries dragObj = the dragged control.
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

public class AutoSpriteControlBase : SpriteRoot, IUIObject
{
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public SpriteText spriteText;
	public bool isDraggable;

	bool m_controlIsEnabled = true;
	EZInputDelegate inputDelegate;
	EZDragDropDelegate dragDropDelegate;

	public virtual bool controlIsEnabled
	{
		get { return m_controlIsEnabled; }
		set { m_controlIsEnabled = value; }
	}

	public bool IsDraggable
	{
		get { return isDraggable; }
		set { isDraggable = value; }
	}

	public bool DropHandled { get; set; }

	public void SetInputDelegate(EZInputDelegate del)
	{
		inputDelegate = del;
	}

	public void SetDragDropDelegate(EZDragDropDelegate del)
	{
		dragDropDelegate = del;
	}

	public virtual void OnInput(ref POINTER_INFO ptr)
	{
		if (!m_controlIsEnabled)
			return;
		if (inputDelegate != null)
			inputDelegate(ref ptr);
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			OnTap();
			InvokeMethod();
		}
	}

	// A control's own change on a tap, before the method is invoked.
	protected virtual void OnTap()
	{
	}

	void InvokeMethod()
	{
		if (scriptWithMethodToInvoke == null || string.IsNullOrEmpty(methodToInvoke))
			return;
		for (System.Type t = scriptWithMethodToInvoke.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(methodToInvoke, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
			if (m == null)
				continue;
			try
			{
				m.Invoke(scriptWithMethodToInvoke, null);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return;
		}
		Debug.LogError("Trying to Invoke method: " + scriptWithMethodToInvoke.GetType().Name + "." + methodToInvoke + " couldn't be called.");
	}

	internal void DragTo(GameObject target)
	{
		Vector3 start = transform.position;
		DropHandled = false;
		SendDragDrop(EZDragDropEvent.Begin);
		if (target != null)
		{
			Vector3 pos = target.transform.position;
			transform.position = new Vector3(pos.x, pos.y, start.z);
			SendDragDrop(EZDragDropEvent.Update);
			SendDragDrop(EZDragDropEvent.Dropped);
		}
		if (DropHandled)
			return;
		SendDragDrop(EZDragDropEvent.Cancelled);
		transform.position = start;
		SendDragDrop(EZDragDropEvent.CancelDone);
	}

	void SendDragDrop(EZDragDropEvent evt)
	{
		if (dragDropDelegate != null)
			dragDropDelegate(new EZDragDropParams(evt, this));
	}
}

// Stand-in only: the host's way in (see the top of this file).
public static class UIKitHost
{
	public static bool Press(GameObject obj)
	{
		return Send(obj, POINTER_INFO.INPUT_EVENT.PRESS);
	}

	public static bool Hold(GameObject obj)
	{
		return Send(obj, POINTER_INFO.INPUT_EVENT.NO_CHANGE);
	}

	public static bool Release(GameObject obj, bool over)
	{
		return Send(obj, over ? POINTER_INFO.INPUT_EVENT.TAP : POINTER_INFO.INPUT_EVENT.RELEASE_OFF);
	}

	public static bool Drag(GameObject obj, GameObject target)
	{
		AutoSpriteControlBase control = Find(obj) as AutoSpriteControlBase;
		if (control == null || !control.isDraggable || !control.controlIsEnabled)
			return false;
		control.DragTo(target);
		return true;
	}

	static bool Send(GameObject obj, POINTER_INFO.INPUT_EVENT evt)
	{
		IUIObject control = Find(obj);
		if (control == null)
			return false;
		POINTER_INFO ptr = new POINTER_INFO();
		ptr.evt = evt;
		control.OnInput(ref ptr);
		return true;
	}

	static IUIObject Find(GameObject obj)
	{
		if (obj == null || !obj.activeInHierarchy)
			return null;
		foreach (Component c in obj.GetComponents<Component>())
		{
			if (c is IUIObject)
				return (IUIObject)c;
		}
		return null;
	}
}
