// Replaces the UI kit's (EZ GUI) UIScrollList: an ordered list of item objects kept under the list's transform.
using System.Collections.Generic;
using UnityEngine;

public class UIScrollList : MonoBehaviour
{
	public Vector2 viewableArea;

	[System.NonSerialized]
	List<GameObject> items = new List<GameObject>();

	public int Count
	{
		get { return items.Count; }
	}

	public void AddItem(GameObject itemGO)
	{
		itemGO.transform.parent = transform;
		items.Add(itemGO);
	}

	public void RemoveItem(IUIListObject item, bool doDestroy)
	{
		items.Remove(item.gameObject);
		if (doDestroy)
			Destroy(item.gameObject);
	}

	public void ClearList(bool destroy)
	{
		foreach (GameObject go in items)
		{
			if (destroy)
				Destroy(go);
		}
		items.Clear();
	}
}
