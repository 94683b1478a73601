/*
 * Describes one inventory item type and loads its prefabs on demand. Name and description fields
 * hold localization keys, and the getters return them translated through Localizator. Each prefab
 * getter loads from a Resources folder chosen by item kind and caches the result, so it loads
 * again only while the field is still empty. Two pricing helpers choose between Price1 and Price2,
 * and InventoryItem pairs a description with a prefab id and a count.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryObjectInfo
{
	public	string PrefabId{get; set;}
	public	string RoomId{get; set;}
	public	float Probability{get; set;}
	public	int Rank{get; set;}
	public	RoomModeState RoomMode{get; set;}
	public	InventoryObjectType ObjectType{get; set;}
	/// <summary>
	/// A localization key rather than display text: getNameLoc translates it and getNameId returns
	/// it raw.
	/// </summary>
	private	string mName = string.Empty;

	public 	int npcRewardMoney;
	public 	int npcRewardExp;

	public	List<NPCRewardData> npcRewardList = new List<NPCRewardData>();

	public	string npcSpeech = string.Empty;
	public	string npcKillWeaponId = string.Empty;

	public	float weapProb;

	public	string	InventoryId{get; set;}

	private	string mBonusDescription = string.Empty;
	public	BonusType TypeOfBonus{get; set;}
	public	int BonusTime{get; set;}
	public	int Price1{get; set;}
	public	int Price2{get; set;}
	public	int BonusValue{get; set;}

	public	string CollectionId{get; set;}
	public	int CollectionPos{get; set;}

	private	string mConsumableDescription = string.Empty;
	public	int ConsumableCount{get; set;}
	public	int ConsumableValue{get; set;}
	public	ConsumableEffect ConsumableEffect{get; set;}

	private	string mToolsDescription = string.Empty;
	public	ToolsEffect ToolsEffect{get; set;}
	
	private string m_weapDescription = string.Empty;
	
	private	GameObject prefab;
	private	GameObject entryListItemPrefab;
	private	GameObject gameBonusPrefab;
	private	GameObject gamePrefab;

	private	GameObject toolsPrefab;
	private	GameObject toolsIphonePrefab;

	public	string getNameLoc()
	{
		return Localizator.getText(mName);
	}
	
	public	string getNameId()
	{
		return mName;
	}
	
	public	void setNameLoc(string pName)
	{
		mName = pName;
	}
	
	public	string getNPCSpeechLoc()
	{
		return Localizator.getText(npcSpeech);
	}

	public	string getConsumableDescriptionLoc()
	{
		return Localizator.getText(mConsumableDescription);
	}

	public	void setConsumableDescriptionLoc(string desc)
	{
		mConsumableDescription = desc;
	}
	
	public	string getToolDescriptionLoc()
	{
		return Localizator.getText(mToolsDescription);
	}
	
	public	void setToolDescriptionLoc(string desc)
	{
		mToolsDescription = desc;
	}
	
	public	string getWeaponDescriptionLoc()
	{
		return Localizator.getText(m_weapDescription);
	}
	
	public	void setWeaponDescriptionLoc(string desc)
	{
		m_weapDescription = desc;
	}
	
	public	string getBonusDescriptionLoc()
	{
		return Localizator.getText(mBonusDescription);
	}

	public	void setBonusDescriptionLoc(string desc)
	{
		mBonusDescription = desc;
	}

	/// <summary>
	/// The folder depends on ObjectType: collection items use the trimmed InventoryId, while
	/// bonuses and consumables use the trimmed PrefabId. Any other type loads nothing and leaves
	/// prefab null, so GetPrefab tries again on every call.
	/// </summary>
	public void LoadPrefab()
	{
		if (!prefab)
		{
			switch(this.ObjectType)
			{
				case InventoryObjectType.CollectionsItem:
					prefab = Resources.Load("CollectionItems/" + this.InventoryId.Trim(), typeof(GameObject)) as GameObject;
					break;
					
				case InventoryObjectType.Bonuses:
					prefab = Resources.Load("Bonuses/" + this.PrefabId.Trim(), typeof(GameObject)) as GameObject;
					break;
					
				case InventoryObjectType.ConsumableItems:
					prefab = Resources.Load("Consumable/" + this.PrefabId.Trim(), typeof(GameObject)) as GameObject;
					break;
			}
		}
	}
		
	public GameObject GetPrefab()
	{
		if (!prefab)
		{
			LoadPrefab();
		}

		return prefab;
	}
	
	public GameObject GetInventoryPrefab()
	{
		return GetPrefab();
	}
	
	/// <summary>
	/// Only collection items have a list-entry prefab, loaded from COLLECTION_ITEM_LIST_ITEM_PATH
	/// with the untrimmed PrefabId; every other type gets null.
	/// </summary>
	public GameObject GetListItemPrefab()
	{
		if (!entryListItemPrefab)
		{
			switch(this.ObjectType)
			{
			case InventoryObjectType.CollectionsItem:
				entryListItemPrefab = Resources.Load(GS.COLLECTION_ITEM_LIST_ITEM_PATH + this.PrefabId, typeof(GameObject)) as GameObject;
				break;
			}
		}
	
		return entryListItemPrefab;
	}
	
	/// <summary>
	/// Loads from the same Items folder and PrefabId as GetGamePrefab but caches the result in its
	/// own field.
	/// </summary>
	public GameObject GetBonusGamePrefab()
	{
		if (!gameBonusPrefab)
		{
			gameBonusPrefab = Resources.Load("Items/" + PrefabId, typeof(GameObject)) as GameObject;
		}

		return gameBonusPrefab;
	}
		
	public GameObject GetGamePrefab()
	{
		if (!gamePrefab)
		{
			gamePrefab = Resources.Load("Items/" + PrefabId, typeof(GameObject)) as GameObject;
		}

		return gamePrefab;
	}
	
	public override string ToString ()
	{
		return string.Format ("[InventoryObjectInfo: PrefabId={0}, Name={1}, RoomId={2}, Probability={3}, Rank={4}, RoomMode={5}, ObjectType={6}]", 
			PrefabId, getNameLoc(), RoomId, Probability, Rank, RoomMode, ObjectType);
	}

	public enum ConsumableMoneyType {Money1, Money2};
	
	public string GetConsumableItemsString()
	{
		return string.Format("Id: {0}, Name: {1}, Count: {2}, Effect: {3}, Description: {4}, Money1: {5}, Money2: {6}",
			PrefabId, getNameLoc(), ConsumableCount, ConsumableEffect, getConsumableDescriptionLoc(), Price1, Price2);
	}
	
	/// <summary>
	/// The currency is decided only when exactly one price is non-zero; when both are zero or both
	/// are set, the result is Money1. Price1 10 with Price2 0 gives Money1, and Price1 0 with
	/// Price2 5 gives Money2.
	/// </summary>
	public ConsumableMoneyType GetMoneyType()
	{
		if (Price1 != 0 && Price2 == 0)
		{
			return ConsumableMoneyType.Money1;
		}
		else if (Price1 == 0 && Price2 != 0)
		{
			return ConsumableMoneyType.Money2;
		}

		return ConsumableMoneyType.Money1;
	}
	
	/// <summary>
	/// Returns the single non-zero price, matching GetMoneyType; when both are zero or both are set
	/// it returns 0, so Money1 can come with a price of 0.
	/// </summary>
	public	int GetPrice()
	{
		if (Price1 != 0 && Price2 == 0)
		{
			return Price1;
		}
		else if (Price1 == 0 && Price2 != 0)
		{
			return Price2;
		}

		return 0;
	}
	
	public GameObject GetToolsPrefab()
	{
		if (!toolsPrefab)
		{
			toolsPrefab = Resources.Load("Tools/" + PrefabId, typeof(GameObject)) as GameObject;
		}

		return toolsPrefab;
	}
	
	public GameObject GetToolsIphonePrefab()
	{
		if (!toolsIphonePrefab)
		{
			toolsIphonePrefab = Resources.Load("Tools/iphone/" + PrefabId, typeof(GameObject)) as GameObject;
		}

		return toolsIphonePrefab;
	}
}


/// <summary>
/// One stack of an item kind: its description, prefab id and count.
/// </summary>
public class InventoryItem
{
	public InventoryObjectInfo objectInfo;
	public string PrefabId;	
	public int Count;
}
