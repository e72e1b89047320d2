// Replaces the UI kit's (EZ GUI) drag-and-drop types: EZDragDropEvent, EZDragDropParams, EZDragDropDelegate.

public enum EZDragDropEvent
{
	Begin,
	Update,
	Dropped,
	Cancelled,
	CancelDone
}

public struct EZDragDropParams
{
	public EZDragDropEvent evt;
	public IUIObject dragObj;

	public EZDragDropParams(EZDragDropEvent e, IUIObject obj)
	{
		evt = e;
		dragObj = obj;
	}
}

public delegate void EZDragDropDelegate(EZDragDropParams parms);
