/*
 * Holds a collection's id, effect, page place and count; its name is kept as a key and localized
 * on each read, and its prefab is loaded from "Items/" plus the trimmed id, then kept.
 */
using UnityEngine;

public class Collection
{
	public	string Id{get; set;}
	public	CollectionEffect Effect{get; set;}
	public	int Page{get; set;}
	public	int PagePos{get; set;}
	public	int Count{get; set;}
	private	string mName = string.Empty;
	private	GameObject prefab;

	public	string getNameLoc()
	{
		return Localizator.getText(mName);
	}

	public	void setNameLoc(string pName)
	{
		mName = pName;
	}

	public GameObject GetPrefab()
	{
		if (!prefab)
		{
			prefab = Resources.Load("Items/" + Id.Trim(), typeof(GameObject)) as GameObject;
		}

		return prefab;
	}
}
