/*
 * Static lookups over the catalogs held by GS.resourceParser, covering collection items, bonuses,
 * weapons, objects and collections, plus helpers that pass collection item ids to
 * GS.Player.AddInventoryItem. Every search here is a linear scan that returns the first match.
 */
using System;
using System.Collections.Generic;

public class ResourceAPI
{
	/// <summary>
	/// Copies each collection item's PrefabId in catalog order, and returns an empty list when
	/// there are none.
	/// </summary>
	public static List<string> GetCollectionItemIds()
	{
		List<string> result = new List<string>();
		for (int i = 0; i < GS.resourceParser.CollectionsItems.Count; i++)
		{ 
			result.Add(GS.resourceParser.CollectionsItems[i].PrefabId);
		}
		return result;
	}

	public static void AddCollectionItem( string id )
	{
		GS.Player.AddInventoryItem( id );
	}

	/// <summary>
	/// Calls AddInventoryItem once for every catalog entry, duplicates included.
	/// </summary>
	public static void addCollectionItems()
	{
		for (int i = 0; i < GS.resourceParser.CollectionsItems.Count; i++)
		{ 	
			GS.Player.AddInventoryItem( GS.resourceParser.CollectionsItems[i].PrefabId );
		}
	}

	/// <summary>
	/// The id is trimmed and upper-cased before comparing, but stored ids are not, so " abc "
	/// matches only a stored "ABC". On a miss objectInfo stays null and the result is false.
	/// </summary>
	public static bool ExistBonusWithId(string id, out InventoryObjectInfo objectInfo)
	{
		objectInfo = null;
		for (int i = 0; i < GS.resourceParser.BonusesItems.Count; i++)
		{ 
			if (GS.resourceParser.BonusesItems[i].PrefabId == id.Trim().ToUpper())
			{
				objectInfo = GS.resourceParser.BonusesItems[i];
				return true;
			}
		}
		return false;
	}

	public static bool ExistWeaponWithId(string id, out InventoryObjectInfo objectInfo)
	{
		objectInfo = null;
		for (int i = 0; i < GS.resourceParser.Weapons.Count; i++)
		{ 
			if (GS.resourceParser.Weapons[i].PrefabId == id.Trim().ToUpper())
			{
				objectInfo = GS.resourceParser.Weapons[i];
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Uses an exact, case-sensitive comparison with no trimming, unlike ExistBonusWithId, and
	/// returns null when nothing matches.
	/// </summary>
	public static InventoryObjectInfo GetBonus( string id )
	{
		for (int i = 0; i < GS.resourceParser.BonusesItems.Count; i++)
		{ 
			if (GS.resourceParser.BonusesItems[i].PrefabId == id )
			{
				return GS.resourceParser.BonusesItems[i];
			}
		}
		return null;
	}

	public static InventoryObjectInfo GetWeapon( string id )
	{
		for (int i = 0; i < GS.resourceParser.Weapons.Count; i++)
		{ 
			if (GS.resourceParser.Weapons[i].PrefabId == id )
			{
				return GS.resourceParser.Weapons[i];
			}
		}
		return null;
	}

	public static InventoryObjectInfo getObject( string id ){
		return GS.resourceParser.GetObjectInfoForPrefabId( id );
	}

	public static Collection getCollection( string id){
		foreach(Collection collection in GS.resourceParser.Collections){
			if(collection.Id == id)
				return collection;
		}
		return null;
	}
}
