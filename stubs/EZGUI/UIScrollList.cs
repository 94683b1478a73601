// Stand-in for EZGUI's UIScrollList: holds the items it creates (children of the list) and lays them out in a row.
using System.Collections.Generic;
using UnityEngine;

public class UIScrollList : MonoBehaviour
{
	protected List<UIListItem> items = new List<UIListItem>();
	protected float scrollPos;

	public int Count
	{
		get { return items.Count; }
	}

	public UIListItem CreateItem(GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.transform.parent = transform;
		UIListItem item = go.GetComponent<UIListItem>();
		if (item != null)
			items.Add(item);
		RepositionItems();
		return item;
	}

	public void ScrollListTo(float pos)
	{
		scrollPos = Mathf.Clamp01(pos);
	}

	public void RepositionItems()
	{
		float total = 0f;
		foreach (UIListItem item in items)
			total += item.width;
		float x = -scrollPos * total;
		foreach (UIListItem item in items)
		{
			item.transform.localPosition = new Vector3(x + item.width * 0.5f, 0f, 0f);
			x += item.width;
		}
	}

	public void Resetup()
	{
		ScrollListTo(0f);
		RepositionItems();
	}
}
