// Replaces the UI kit's (EZ GUI) UIListItemContainer and IUIListObject: a list item that holds other controls.
using System.Collections.Generic;
using UnityEngine;

public interface IUIListObject
{
	GameObject gameObject { get; }
}

public class UIListItemContainer : MonoBehaviour, IUIListObject
{
	[System.NonSerialized]
	List<GameObject> children = new List<GameObject>();

	public void AddChild(GameObject go)
	{
		if (!children.Contains(go))
			children.Add(go);
	}

	public void RemoveChild(GameObject go)
	{
		children.Remove(go);
	}
}
