// Stand-in for the EZ GUI asset: only what the game's scripts and the start call.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A scrolling list of items parented under it.</summary>
public class UIScrollList : MonoBehaviour
{
	List<GameObject> mItems = new List<GameObject>();

	/// <summary>Number of items in the list.</summary>
	public int Count { get { return mItems.Count; } }

	/// <summary>The item at that index.</summary>
	public GameObject GetItem(int index) { return mItems[index]; }

	public void AddItem(GameObject item)
	{
		item.transform.parent = transform;
		mItems.Add(item);
	}

	public void ClearList(bool destroy)
	{
		if (destroy)
		{
			foreach (GameObject item in mItems) Destroy(item);
		}
		mItems.Clear();
	}

	/// <summary>The art is blank: there is nothing to scroll into view.</summary>
	public void ScrollToItem(int index, float scrollTime)
	{
	}
}
