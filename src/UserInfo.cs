/*
 * Keeps one player's state: level, experience, energy, ids, name, avatar, inventory, collections,
 * wish list, gifts, monster lists and the manager objects it creates up front and hands out
 * through getters. Name, avatar, level, experience, energy and tool-count changes notify handler
 * components found in the scene; the level, experience and energy events go out only after
 * SetThisAsPlayer. Inventory entries are matched by the trimmed PrefabId of their objectInfo, and
 * many methods swap a null InventoryItems for an empty list first. The Get...String methods
 * flatten lists into 'key=value' entries joined by '|', and several mutators call LocalSaver.save.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Framework;
using System.Linq;
public class UserInfo
{
    private int _level;
    private int _exp;
    private int _energy;
    
    /// <summary>
    /// Epoch values: the PlayerData constructor takes _lastAccess from the saved data and _curTime
    /// from Utility.GetCurrentEpoch.
    /// </summary>
    private long _lastAccess;
    private long _curTime;
    /// <summary>
    /// Starts at 1 in the PlayerData constructor; exposed through NumberDays.
    /// </summary>
    private int _numberDays;
	
	private PlayerActiveBonuses playerActiveBonuses = new PlayerActiveBonuses();
	private PlayerQuests playerQuests = new PlayerQuests();
	private PlayerStuffItemManager stuffObjectManager = new PlayerStuffItemManager();
	private PlayerMonetaryManager monetaryManager = new PlayerMonetaryManager();
	
	/// <summary>
	/// Each entry's objectInfo supplies PrefabId and ObjectType for lookups, and Count is the
	/// amount held.
	/// </summary>
	public List<InventoryItem> InventoryItems = new List<InventoryItem>();
	/// <summary>
	/// Completed collections; AddCollection raises Count each time the same collection is completed
	/// again.
	/// </summary>
	public List<Collection> userCollections = new List<Collection>();

	/// <summary>
	/// AddWish caps this at five entries; the WishList getter replaces a null list with an empty
	/// one.
	/// </summary>
	private List<string> wishList = new List<string>();

	public List<FriendMonster> FriendsMonsters = new List<FriendMonster>();
	
	public List<Monster> Monsters = new List<Monster>();

	/// <summary>
	/// Replaced wholesale by SetGifts or the Gifts setter; the Gifts getter replaces null with an
	/// empty list.
	/// </summary>
	private List<GiftInfo> giftInfos = new List<GiftInfo>();
	
	private string m_fbid = string.Empty;

	private string m_dbid = string.Empty;

	private string m_name = string.Empty;
	

	private KilledMobsObject killedMobsObject = new KilledMobsObject();
    
	
	
	
	
	
	
	
    /// <summary>
    /// Set to 1 by the PlayerData constructor; read and written through FirstTime.
    /// </summary>
    private int firstTime;

    /// <summary>
    /// Gates the level, experience and energy change events; only SetThisAsPlayer sets it to true.
    /// </summary>
    private bool isPlayer;

	

	private PlayerFriendsManager playerFriendsManager = new PlayerFriendsManager();

	private PlayerRoomManager playerRoomManager = new PlayerRoomManager();

   
	/// <summary>
	/// getAvatarTex fills this with the default avatar when it is empty.
	/// </summary>
	private Texture2D mAvatarTexture;
    
    /// <summary>
    /// Leaves every field at its initializer, so no starting rooms are added here.
    /// </summary>
    public UserInfo()
    {
    }
    
    /// <summary>
    /// Copies ids, level, experience and the four silver and gold amounts straight into fields, so
    /// no change handlers fire. The access time comes from the data and the current time from the
    /// clock. Energy stays 0, and the player starts with rooms r1 and r2.
    /// </summary>
    public UserInfo(PlayerData playerData){
        m_dbid = playerData.getDbId();
        _level = playerData.getLevel();
        _exp = playerData.getExp();
       getMonetaryManager().init(playerData.getRealSilver(), playerData.getFalseSilver(), playerData.getRealGold(), playerData.getFalseGold());
		_lastAccess = playerData.getTime();
		_curTime = Utility.GetCurrentEpoch();
		_numberDays = 1;
		firstTime = 1;
		
        getRoomManager().addRoom("r1");
		getRoomManager().addRoom("r2");
        InventoryItems = new List<InventoryItem>();
    }




	public PlayerActiveBonuses getActiveBonusesObject() {
		
		return playerActiveBonuses;
	}
	
	public PlayerQuests getPlayerQuestsObject() {
		
		return playerQuests;

	}

	public PlayerStuffItemManager getStuffItemManager() {
		
		return stuffObjectManager;

	}

	public PlayerMonetaryManager getMonetaryManager() {
		
		return monetaryManager;

	}

	public string getDbId() {
		
		return m_dbid;
	}
	
	public void setDbId(string db_id) {
		
		m_dbid = db_id;
	}
	
	public string getFbId() {
		
		return m_fbid;
	}
	
	public void setFbId(string fb_id) {
		
		m_fbid = fb_id;

	}
	
	/// <summary>
	/// Unity's Object truth test means a null or destroyed texture is replaced by
	/// Utility.getDefaultAvatarTexture and kept.
	/// </summary>
	public Texture2D getAvatarTex() {
		
		if (!mAvatarTexture) {
			
			mAvatarTexture = Utility.getDefaultAvatarTexture();
		}
		
		return mAvatarTexture;
	}
	
	/// <summary>
	/// Stores the texture and pushes it to every active PlayerAvatarChangedHandler, even when the
	/// texture is the same one.
	/// </summary>
	public void setAvatarTex(Texture2D tex) {
		
		mAvatarTexture = tex;
		
		PlayerAvatarChangedHandler[] phs = GameObject.FindObjectsOfType<PlayerAvatarChangedHandler>();
		
		foreach (var v in phs) {
			
			v.OnPlayerAvatarChanged(tex);
		}
	}
	
	public string getName() {
		
		return m_name;
	}
	
	/// <summary>
	/// Captures the old name first so handlers receive both values; they are called even when the
	/// name doesn't change.
	/// </summary>
	public void setName(string p_name) {
		
		string oldName = m_name;
		
		m_name = p_name;
		
		PlayerNameChangedHandler[] pnchs = GameObject.FindObjectsOfType<PlayerNameChangedHandler>();
		
		foreach (var v in pnchs) {
			
			v.OnPlayerNameChanged(oldName, m_name);
		}
	}
	
	/// <summary>
	/// Builds a snapshot for saving: total silver and gold and their real and false parts come from
	/// the monetary manager, and a literal 0 fills the seventh argument.
	/// </summary>
	public PlayerData getPlayerData() {
		
		return new PlayerData(getDbId(), getFbId(), GetLevel(), GetExp(), getMonetaryManager().TotalSilver, getMonetaryManager().TotalGold, 0, getMonetaryManager().getRealSilver(), getMonetaryManager().getFalseSilver(), getMonetaryManager().getRealGold(), getMonetaryManager().getFalseGold());
	}
	
	public void SetThisAsPlayer() {
		
		isPlayer = true;
	}
	
	/// <summary>
	/// Max energy grows by 6 per level: level 1 gives (10 + 1) * 6 = 66, and level 5 gives 90.
	/// </summary>
	public static int GetMaxEnergy(int pLevel) {
		
		return (10 + pLevel) * 6;
	}

	public KilledMobsObject getKilledMobsObject() {
		
		return killedMobsObject;
	}

	public PlayerFriendsManager getFriendsManager() {
		
		return playerFriendsManager;
	}

	/// <summary>
	/// Rebuilds the room manager if the field was nulled, so this getter never returns null.
	/// </summary>
	public PlayerRoomManager getRoomManager() {
		if (playerRoomManager == null) {
			
			playerRoomManager = new PlayerRoomManager();
		}
		
		return playerRoomManager;
	}

	
    public int FirstTime
    {
        get { return firstTime; }
        set { firstTime = value; }
    }

    public int NumberDays
    {
        get { return _numberDays; }
        set { _numberDays = value; }
    }

    /// <summary>
    /// Builds a new list on every read, so changing the result leaves InventoryItems alone. Every
    /// entry must have a non-null objectInfo.
    /// </summary>
    public List<InventoryItem> ConsumableItems {
        get
        {
            if (InventoryItems == null)
                return new List<InventoryItem>();
            List<InventoryItem> result = new List<InventoryItem>();
            foreach(InventoryItem ii in InventoryItems)
            {
                if(ii.objectInfo.ObjectType == InventoryObjectType.ConsumableItems)
                {
                    result.Add(ii);
                }
            }
            return result;
        }
    }
    
	/// <summary>
	/// Same as ConsumableItems but for Bonuses, and with the same objectInfo requirement.
	/// </summary>
	public List<InventoryItem> BonusItems {
		
		get
		{
			if (InventoryItems == null)
				return new List<InventoryItem>();
			List<InventoryItem> result = new List<InventoryItem>();
			foreach(InventoryItem ii in InventoryItems)
			{
				if(ii.objectInfo.ObjectType == InventoryObjectType.Bonuses)
				{
					result.Add(ii);
				}
			}
			return result;
		}
	}

    /// <summary>
    /// First spends one of each item the parser lists for the collection by calling
    /// ModifyInventoryItemCount with -1; ids the player lacks are left as they are. It then raises
    /// the owned collection's Count, or adds the parser's Collection with Count 1.
    /// </summary>
    public void AddCollection(string collectionId)
    {
        List<InventoryObjectInfo> items = GS.resourceParser.GetCollectionItems(collectionId);
        foreach (InventoryObjectInfo ioi in items)
        {
            ModifyInventoryItemCount(ioi.PrefabId, -1);
        }
        if (ContainsCollection(collectionId))
        {
            Collection temp = GetCollection(collectionId);
            temp.Count++;
            
        }
        else
        {
            Collection temp = GS.resourceParser.GetCollection(collectionId);
            temp.Count = 1;
            userCollections.Add(temp);
        }
    }

    /// <summary>
    /// Removes every collection with the given effect. Matches are gathered first because removing
    /// from a list inside its own foreach throws.
    /// </summary>
    public void RemoveCollection(CollectionEffect ce)
    {
        if (userCollections == null)
            userCollections = new List<Collection>();
        List<Collection> toRemove = new List<Collection>();
        foreach(Collection col in userCollections)
        {
            if (col.Effect == ce)
                toRemove.Add(col);
        }
        foreach (Collection col in toRemove)
        {
            userCollections.Remove(col);
        }        
    }

    /// <summary>
    /// Compares trimmed ids, so whitespace around either id is ignored; returns the first match or
    /// null.
    /// </summary>
    public Collection GetCollection(string collectionId)
    {
        foreach (Collection col in userCollections)
        {
            if (col.Id.Trim() == collectionId.Trim())
                return col;
        }
        return null;
    }

    /// <summary>
    /// Uses the same trimmed match as GetCollection.
    /// </summary>
    public bool ContainsCollection(string collectionId)
    {
        foreach (Collection col in userCollections)
        {
            if (col.Id.Trim() == collectionId.Trim())
                return true;
        }
        return false;
    }

    /// <summary>
    /// Skips entries without objectInfo and returns the first entry whose trimmed PrefabId matches,
    /// or null.
    /// </summary>
    public InventoryItem GetInventoryItem(string objId)
    {
        foreach (InventoryItem ii in InventoryItems)
        {
            if (ii.objectInfo == null)
                continue;
            if (ii.objectInfo.PrefabId.Trim() == objId.Trim())
                return ii;
        }
        return null;
    }

    /// <summary>
    /// Uses the same match rule as GetInventoryItem, after swapping a null list for an empty one.
    /// </summary>
    public bool ContainsInventoryItem(string itemId)
    {
        if (InventoryItems == null)
            InventoryItems = new List<InventoryItem>();
        foreach (InventoryItem ii in InventoryItems)
        {
            if(ii.objectInfo == null)
            {
                continue;
            }
            if (ii.objectInfo.PrefabId.Trim() == itemId.Trim())
                return true;
        }
        return false;
    }
    
	/// <summary>
	/// Adds count to the first matching item; pass a negative count to subtract. A total at or
	/// below zero is clamped to 0, and the item is removed after the loop: 2 plus -3 gives 0 and
	/// removal. Tool items tell handlers the new count, including 0 just before removal. An unknown
	/// id changes nothing, and this method never creates an item.
	/// </summary>
	public void ModifyInventoryItemCount(string itemId, int count) {
		
		InventoryItem iiToRemove = null;
		
		if (InventoryItems == null) {

			InventoryItems = new List<InventoryItem>();
		}

        for(int i = 0; i < InventoryItems.Count; i++)
        {
            if (InventoryItems[i].objectInfo != null && itemId.Trim() == InventoryItems[i].objectInfo.PrefabId.Trim())
            {
                InventoryItems[i].Count += count;
                if(InventoryItems[i].Count <= 0)
                {
                    InventoryItems[i].Count = 0;
                    iiToRemove = InventoryItems[i];
                }
                if (InventoryItems[i].objectInfo.ObjectType == InventoryObjectType.Tools) {
                    
                    PlayerToolsItemsCountChangedHandler[] phs = GS.FindObjs<PlayerToolsItemsCountChangedHandler>();
                    
                    foreach (var v in phs) {

                        v.OnPlayerToolsItemsCountChanged(itemId, InventoryItems[i].Count);
                    }
                }
                // Only the first matching entry is changed.
                break;                
            }
        }
        if (iiToRemove != null)
        {
            Debug.Log("UserInfo: Remove element - " + iiToRemove.PrefabId);
            InventoryItems.Remove(iiToRemove);
        }
    }

    /// <summary>
    /// Removes entries whose objectInfo is null, which the lookups above skip. They are collected
    /// first and then removed.
    /// </summary>
    public void ClearNulledInventoryItems()
    {
        if (InventoryItems == null)
            InventoryItems = new List<InventoryItem>();
        List<InventoryItem> temp = new List<InventoryItem>();
        for (int i = 0; i < InventoryItems.Count; i++)
        {
            if (InventoryItems[i].objectInfo == null)
            {
                temp.Add(InventoryItems[i]);
            }            
        }
        for (int i = 0; i < temp.Count; i++)
        {
            InventoryItems.Remove(temp[i]);
        }        
    }

    /// <summary>
    /// Raises an owned item by exactly one, or adds a new entry with Count 1 built from the
    /// parser's info for the id. The new entry's PrefabId field is left unset; GetInventoryString
    /// copies it from objectInfo when it serializes. This method doesn't call LocalSaver.save.
    /// </summary>
    public void AddEnergyBottle(string itemId) {
        
        if (InventoryItems == null) {
            
            InventoryItems = new List<InventoryItem>();
        }
		
		if (ContainsInventoryItem(itemId)) //проверка
		{
			InventoryItem tmp = GetInventoryItem(itemId);
			tmp.Count++;
		}
		else
		{
			
			InventoryObjectInfo tmpInfo = GS.resourceParser.GetObjectInfoForPrefabId(itemId);
			InventoryItem tmp = new InventoryItem();
			tmp.objectInfo = tmpInfo;
			tmp.Count = 1;
			InventoryItems.Add(tmp);
		}
	}

    /// <summary>
    /// An owned consumable grows by its ConsumableCount, and any other owned type grows by 1
    /// through ModifyInventoryItemCount. A new id is looked up in the parser's collection, bonus,
    /// consumable, tool and weapon lists in that order. The first match is added with Count 1, or
    /// ConsumableCount for consumables, and then saved.
    /// </summary>
    public void AddInventoryItem(string itemId)
    {
        if (InventoryItems == null)
            InventoryItems = new List<InventoryItem>();
        if (ContainsInventoryItem(itemId))
        {
            InventoryItem tmp = GetInventoryItem(itemId);
            if (tmp.objectInfo.ObjectType == InventoryObjectType.ConsumableItems)
            {
                tmp.Count += tmp.objectInfo.ConsumableCount;
            }
            else
            {
                ModifyInventoryItemCount(itemId, 1);
            }
        }
        else
        {
            if (GS.resourceParser != null)
            {
                foreach (InventoryObjectInfo ioi in GS.resourceParser.CollectionsItems)
                {
                    if (ioi.PrefabId.Trim() == itemId.Trim())
                    {
                        InventoryItem tmp = new InventoryItem();
                        tmp.objectInfo = ioi;
                        tmp.PrefabId = ioi.PrefabId;
                        tmp.Count = 1;
                        InventoryItems.Add(tmp);
                        LocalSaver.save();
                        return;
                    }
                }
                foreach (InventoryObjectInfo ioi in GS.resourceParser.BonusesItems)
                {
                    if (ioi.PrefabId.Trim() == itemId.Trim())
                    {
                        InventoryItem tmp = new InventoryItem();
                        tmp.objectInfo = ioi;
                        tmp.PrefabId = ioi.PrefabId;
                        tmp.Count = 1;
                        InventoryItems.Add(tmp);
                        LocalSaver.save();
                        return;
                    }
                }
                foreach (InventoryObjectInfo ioi in GS.resourceParser.ConsumableItems)
                {
                    if (ioi.PrefabId.Trim() == itemId.Trim())
                    {
                        InventoryItem tmp = new InventoryItem();
                        tmp.objectInfo = ioi;
                        tmp.PrefabId = ioi.PrefabId;
                        tmp.Count = ioi.ConsumableCount;
                        InventoryItems.Add(tmp);
                        LocalSaver.save();
                        return;
                    }
                }
                foreach (InventoryObjectInfo ioi in GS.resourceParser.ToolsItems)
                {
                    if (ioi.PrefabId.Trim() == itemId.Trim())
                    {
                        InventoryItem tmp = new InventoryItem();
                        tmp.objectInfo = ioi;
                        tmp.PrefabId = ioi.PrefabId;
                        tmp.Count = 1;
                        InventoryItems.Add(tmp);
                        
                        // A new tool reports count 1 to handlers found through
                        // GameObject.FindObjectsOfType; ModifyInventoryItemCount uses GS.FindObjs
                        // for the same event.
                        PlayerToolsItemsCountChangedHandler[] phs = GameObject.FindObjectsOfType<PlayerToolsItemsCountChangedHandler>();
                        
                        foreach (var v in phs) {
                        	
                            v.OnPlayerToolsItemsCountChanged(itemId.Trim(), 1);
                        }
                        LocalSaver.save();
                        return;
                    }
                }
                foreach (InventoryObjectInfo ioi in GS.resourceParser.Weapons)
                {
                    if (ioi.PrefabId.Trim() == itemId.Trim())
                    {
                        InventoryItem tmp = new InventoryItem();
                        tmp.objectInfo = ioi;
                        tmp.PrefabId = ioi.PrefabId;
                        tmp.Count = 1;
                        InventoryItems.Add(tmp);
                        LocalSaver.save();
                        return;
                    }
                }                
            }
        }
		// Reached when the item was already owned, when the parser is null, or when no list has
		// the id; state is saved in every one of these cases.
		LocalSaver.save();
    }

    /// <summary>
    /// Writes 'id=count' pairs joined by '|', such as 'c1=2|c2=1', and cuts the trailing '|'. A
    /// null list becomes empty and gives an empty string.
    /// </summary>
    public string GetCollectionsString()
    {
        if (userCollections == null)
            userCollections = new List<Collection>();
        if(userCollections.Count == 0)
        {
            return string.Empty;
        }
        string result = string.Empty;
        foreach (Collection col in userCollections)
        {
            result += col.Id.Trim() + "=" + col.Count.ToString() + "|";
        }
        if (result.Length > 0)
            result = result.Substring(0, result.Length - 1);
        return result;
    }

    /// <summary>
    /// Returns the first matching entry's Count, or 0 when the list is null or nothing matches.
    /// </summary>
    public int GetItemsCount(string itemId)
    {
        if (InventoryItems == null)
            return 0;
        foreach (InventoryItem ii in InventoryItems)
        {
            if (ii.objectInfo != null && itemId.Trim() == ii.objectInfo.PrefabId.Trim())
            {
                return ii.Count;
            }
        }
        return 0;
    }
    
	/// <summary>
	/// Returns a new list of items of the given type; every entry must have objectInfo.
	/// </summary>
	public List<InventoryItem> GetItemsOfType(InventoryObjectType type) {
		
		if (InventoryItems == null) {

			return new List<InventoryItem>();
		}

		List<InventoryItem> result = new List<InventoryItem>();

		foreach (InventoryItem ii in InventoryItems) {
			
			if (ii.objectInfo.ObjectType == type) {
				
				result.Add(ii);
			}
		}

		return result;
	}

    /// <summary>
    /// Writes 'prefabId=count' pairs joined by '|'. An entry with a null PrefabId but an objectInfo
    /// gets PrefabId copied in, and a Count of 0 raised to 1, before it is written, so this call
    /// also changes items. Entries that have neither are logged and skipped.
    /// </summary>
    public string GetInventoryString()
    {
        if (InventoryItems == null)
            return string.Empty;
        string result = string.Empty;
        foreach (InventoryItem ii in InventoryItems)
        {
            if(ii != null && ii.PrefabId != null)
            {
                result += ii.PrefabId.Trim() + "=" + ii.Count.ToString() + "|";
            }
            else if (ii != null && ii.objectInfo != null && ii.PrefabId == null)
            {
                ii.PrefabId = ii.objectInfo.PrefabId;
                if (ii.Count == 0)
                    ii.Count = 1;
                result += ii.PrefabId.Trim() + "=" + ii.Count.ToString() + "|";
                Debug.LogError("Prefab id null for: " + ii.objectInfo.PrefabId);
            }
            else
            {                
                Debug.LogError("object info may be null");
            }
        }
        if(result.Length > 0)
            result = result.Substring(0, result.Length - 1);
        return result;
    }

    
    /// <summary>
    /// Stores the level and, for the player only, notifies level handlers and then max-energy
    /// handlers, since max energy follows from the level. Setting the same level sends nothing.
    /// </summary>
    public void SetLevel(int pLevel)
    {
    	
    	int oldLevel = _level;
    	
        Debug.Log("set lvl to " + pLevel);
    
        _level = pLevel;
        
        if (oldLevel != _level && isPlayer) {
            
            PlayerLevelChangedHandler[] phs = GS.FindObjs<PlayerLevelChangedHandler>();
            
            foreach (var v in phs) {
                
                v.OnPlayerLevelChanged(oldLevel, _level);
            }
            
            PlayerMaxEnergyChangedHandler[] phs2 = GS.FindObjs<PlayerMaxEnergyChangedHandler>();
            
            foreach (var v in phs2) {

                v.OnPlayerMaxEnergyChanged(this.GetMaxEnergy());
            }
        }
    }
    public int GetLevel()
    {
        return _level;
    }
    public int GetExp()
    {
        return _exp;
    }
    
    /// <summary>
    /// Sends old, new and difference: going from 40 to 55 sends (40, 55, 15). Nothing is sent if
    /// the value is unchanged or isUser isn't the player.
    /// </summary>
    public void SetExp(int pExp)
    {
    	
    	int oldExp = _exp;
    	
        _exp = pExp;
        
        if (oldExp != _exp && isPlayer) {
            
            PlayerExpChangedHandler[] phs = GS.FindObjs<PlayerExpChangedHandler>();
            
            foreach (var v in phs) {
                
                v.OnPlayerExpChanged(oldExp, _exp, (_exp - oldExp));
            }
            
        }
    }

    /// <summary>
    /// A non-negative gain is added, plus GamePlay.getBonusExpAddition of the base gain when
    /// applyBonuses is set. Then the next-level threshold is checked. Crossing it from below raises
    /// the level by one per call. If oldExp was already past it, the level becomes
    /// GS.resourceParser.GetCeilLevelForExp(oldExp) - 1. A negative amount is simply added. The
    /// result is clamped at 0 before handlers get old, new and difference.
    /// </summary>
    public void AddExp(int pExpAdded, bool applyBonuses)
    {
        int oldExp = _exp;
        if (pExpAdded >= 0)
        {
            _exp += pExpAdded;    
            if (applyBonuses)
            {
               _exp+=GamePlay.getBonusExpAddition(pExpAdded);
            }
            if (oldExp < GS.resourceParser.GetExpForLevel(_level + 1) && _exp >= GS.resourceParser.GetExpForLevel(_level + 1))
            {
                SetLevel(GetLevel() + 1);
            }
            else if (oldExp >= GS.resourceParser.GetExpForLevel(_level + 1) && _exp >= GS.resourceParser.GetExpForLevel(_level + 1))
            {
                int ceilLevel = GS.resourceParser.GetCeilLevelForExp(oldExp);
                SetLevel(ceilLevel - 1);
            }
        }
        else
        {
            _exp += pExpAdded;
        }
        //если результирующее ниже ноля делаем ноль    
        if (_exp < 0)
            _exp = 0;
        if (oldExp != _exp && isPlayer)
        {
            PlayerExpChangedHandler[] phs = GS.FindObjs<PlayerExpChangedHandler>();

            foreach (var v in phs)
            {
                v.OnPlayerExpChanged(oldExp, _exp, (_exp - oldExp));
            }
        }
    }
    
    public int GetEnergy()
    {
        return _energy;
    }
    
    /// <summary>
    /// Saves under LN_ENERGYINTERVAL the seconds needed to refill at 5 minutes per point: with a
    /// max of 66 and 60 held, that is 6 * 300 = 1800. Saves 0 when energy is full or over the max.
    /// </summary>
    private void WriteEnergyInterval() {
        
        int missingEnergy = GetMaxEnergy() - _energy;
        
		if (missingEnergy > 0) {
            
            PlayerPrefs.SetInt("LN_ENERGYINTERVAL", missingEnergy * (5 * 60));
            
		} else {
            
            PlayerPrefs.SetInt("LN_ENERGYINTERVAL", 0);
		}
    }
    
	/// <summary>
	/// Unlike AddEnergy, this doesn't clamp to 0 or GetMaxEnergy. It rewrites the refill interval
	/// before notifying.
	/// </summary>
	public void SetEnergy(int pEnergy)
    {
    	
    	int oldEner = _energy;
    	
        _energy = pEnergy;
        
        WriteEnergyInterval();
        
        if (oldEner != _energy && isPlayer) {
            
            PlayerEnergyChangedHandler[] phs = GS.FindObjs<PlayerEnergyChangedHandler>();
            
            foreach (var v in phs) {
                
                v.OnPlayerEnergyChanged(oldEner, _energy, (_energy - oldEner));
            }
        }
    }
    
    /// <summary>
    /// Clamps the sum into 0..GetMaxEnergy: with a max of 66 and 60 held, adding 10 gives 66, and
    /// handlers get a change of +6.
    /// </summary>
    public void AddEnergy(int pEnergyAdded)
    {
    	
    	int oldEnergy = _energy;
    	
        _energy += pEnergyAdded;
        
        if (_energy < 0) {
            _energy = 0;

        }
        
        if (_energy > GetMaxEnergy()) {
            _energy = GetMaxEnergy();
        }
        
        WriteEnergyInterval();
    	
    	if (_energy != oldEnergy && isPlayer) {
            
            PlayerEnergyChangedHandler[] phs = GS.FindObjs<PlayerEnergyChangedHandler>();
            
            foreach (var v in phs) {
                
                v.OnPlayerEnergyChanged(oldEnergy, _energy, (_energy - oldEnergy));
            }
    	}
    }
    
    /// <summary>
    /// Uses the same formula as the static GetMaxEnergy, with the current level.
    /// </summary>
    public int GetMaxEnergy()
    {
        return (10 + GetLevel()) * 6;
    }

    public long LastAccess
    {
        get { return _lastAccess; }
        set { _lastAccess = value; }
    }
    
    public long CurTime
    {
        get { return _curTime; }
        set { _curTime = value; }
    }

    /// <summary>
    /// Builds a sprite the size of the avatar texture, with a material that uses the Sprite/Vertex
    /// Colored shader. getAvatarTex puts in a default texture first, so null comes back only if
    /// that default is also missing.
    /// </summary>
    public Sprite getAvatarSprite(Vector3 position) {
        
        if (getAvatarTex() != null) {

            Sprite sprite = Sprite.Create("Avatar: " + getName(), position);
            
            Material mat = new Material(Shader.Find("Sprite/Vertex Colored"));
            
            mat.SetTexture("_MainTex", getAvatarTex());
            
            sprite.Setup(getAvatarTex().width, getAvatarTex().height,
            
                Vector2.zero, new Vector2(getAvatarTex().width, getAvatarTex().height), mat);
            
            return sprite;
        }
		
        return null;
    }
    
    /// <summary>
    /// Takes one from the first consumable that has the FullEnergyRestoration effect and a positive
    /// count. The entry is removed if that brings it to 0; otherwise the method returns at once.
    /// Every entry must have objectInfo.
    /// </summary>
    public void RemoveOneEnergyItem() {
		
        InventoryItem iiToRemove = null;
        
        foreach (InventoryItem ii in InventoryItems) {
            
            if (ii.objectInfo.ObjectType == InventoryObjectType.ConsumableItems && ii.objectInfo.ConsumableEffect == ConsumableEffect.FullEnergyRestoration && ii.Count > 0) {

                ii.Count--;
                
                if (ii.Count == 0) {
                    
                    iiToRemove = ii;
                    
                    break;
                }
                
                return;
            }
        }
        
        if (iiToRemove != null) {
            
            InventoryItems.Remove(iiToRemove);
        }
    }

    /// <summary>
    /// Uses the same filter as RemoveOneEnergyItem and returns a new list; InventoryItems must be
    /// non-null.
    /// </summary>
    public List<InventoryItem> GetEnergyItems()
    {
        return InventoryItems.Where(ii => (ii.objectInfo.ObjectType == InventoryObjectType.ConsumableItems && ii.objectInfo.ConsumableEffect == ConsumableEffect.FullEnergyRestoration)).ToList();
    }

    /// <summary>
    /// Returns a new list of Tools entries. Unlike GetBonusItems, it needs InventoryItems to be
    /// non-null already.
    /// </summary>
    public List<InventoryItem> GetTools()
    {
        return InventoryItems.Where(ii => ii.objectInfo.ObjectType == InventoryObjectType.Tools).ToList();        
    }

    public List<InventoryItem> GetBonusItems()
    {
        if(InventoryItems == null)
        {
            InventoryItems = new List<InventoryItem>();
        }
        return InventoryItems.Where(ii => ii.objectInfo.ObjectType == InventoryObjectType.Bonuses).ToList();        
    }

	/// <summary>
	/// Stores the given list itself; the Gifts getter later replaces a null with an empty list.
	/// </summary>
	public void SetGifts(List<GiftInfo> infos) {
		
		giftInfos = infos;
	}

	public List<GiftInfo> Gifts {
		
		get {
			
			if (giftInfos == null) {
				
				giftInfos = new List<GiftInfo>();
			}
			
			return giftInfos;
		}
		set {
			
			giftInfos = value;
		}
	}

    public List<string> WishList
    {
        get
        {
            if (wishList == null)
                wishList = new List<string>();
            return wishList;
        }
        set { wishList = value; }        
    }

    /// <summary>
    /// Uses an exact, untrimmed comparison, while RemoveWish trims the id before it searches.
    /// </summary>
    public bool ContainsWish(string id)
    {
        for (int i = 0; i < WishList.Count; i++)
            if (WishList[i] == id)
                return true;
        return false;
    }

    /// <summary>
    /// Adds the id only while fewer than 5 wishes are held and the id is new. Even when nothing is
    /// added, it syncs the list through the DbHandler singleton, if there is one, and saves
    /// locally.
    /// </summary>
    public void AddWish(string clsid)
    {
        if (WishList.Count < 5 && !ContainsWish(clsid))
        {
            WishList.Add(clsid);
        }
        if (Singleton<DbHandler>.GetSingleton())
        {
            Singleton<DbHandler>.GetSingleton().setWishList(GS.Player.getDbId(), WishList);
        }
        LocalSaver.save();
    }

    /// <summary>
    /// Trims the id and removes its first occurrence. Syncing and saving happen only when something
    /// was removed.
    /// </summary>
    public void RemoveWish(string clsid)
    {
        Debug.Log("try remove element: " + clsid);
        int i = WishList.IndexOf(clsid.Trim());
        Debug.Log("index of element: " + i);
        if (i >= 0)
        {
            WishList.RemoveAt(i);
            if (Singleton<DbHandler>.GetSingleton())
            {
                Singleton<DbHandler>.GetSingleton().setWishList(GS.Player.getDbId(), WishList);
            }
            LocalSaver.save();
        }                
    }

    /// <summary>
    /// Produces 'a|b|c' from trimmed ids with the last '|' dropped, so an empty list gives an empty
    /// string.
    /// </summary>
    public string GetWishListString()
    {
        string result = string.Empty;
        foreach (string id in WishList)
            result += id.Trim() + "|";
        if (result.Length > 0)
            result = result.Substring(0, result.Length - 1);
        return result;
    }

    /// <summary>
    /// Stores the given list as is; the WishList getter replaces a null with an empty list.
    /// </summary>
    public void SetWishList(List<string> wishList)
    {
        this.wishList = wishList;
    }

    /// <summary>
    /// Returns true at the first consumable it finds; every entry must have objectInfo.
    /// </summary>
    public bool UserContainsConsumableItem()
    {
        if(InventoryItems == null)
        {
            InventoryItems = new List<InventoryItem>();
        }
        foreach(InventoryItem ii in InventoryItems)
        {
            if (ii.objectInfo.ObjectType == InventoryObjectType.ConsumableItems)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Joins each FriendMonster.GetString with '|', such as 'f1=2=100|f2=0=50'; an empty list gives
    /// an empty string.
    /// </summary>
    public string GetFriendMonstersString()
    {
        string result = string.Empty;
        foreach (FriendMonster fm in FriendsMonsters)
        {
            result += fm.GetString() + "|";
        }
        if (result.Length > 0)
            result = result.Substring(0, result.Length - 1);
        return result;
    }

    /// <summary>
    /// Joins Monster.GetString results with '|', in the same form as the friend list.
    /// </summary>
    public string GetMonstersString()
    {
        string result = string.Empty;
        foreach (Monster m in Monsters)
        {
            result += m.GetString() + "|";
        }
        if (result.Length > 0)
            result = result.Substring(0, result.Length - 1);
        return result;
    }

    /// <summary>
    /// True only when the parser lists exactly four objects for the collection, the player holds
    /// every one of them, and the collection isn't owned yet. Any other number of objects gives
    /// false.
    /// </summary>
    public bool ContainsAllForCollectionAndNotContainsCollection(string collectionId)
    {
        List<string> data = GS.resourceParser.GetObjectsForCollection(collectionId);
        if (data.Count != 4)
            return false;
        bool result = true;
        foreach (string s in data)
        {
            if (!ContainsInventoryItem(s))
            {
                result = false;
                break;
            }
        }
        if (result && !ContainsCollection(collectionId))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Counts entries of type Weapon; a null list is replaced with an empty one and 0 is returned.
    /// </summary>
    public int GetWeaponsCount()
    {
        if (InventoryItems == null)
        {
            InventoryItems = new List<InventoryItem>();
            return 0;
        }
        if (InventoryItems.Count == 0)
            return 0;
        int count = 0;
        for (int i = 0; i < InventoryItems.Count; i++)
        {
            if (InventoryItems[i].objectInfo.ObjectType == InventoryObjectType.Weapon)
                count++;
        }
        return count;
    }

    /// <summary>
    /// Returns a new list of Weapon entries, empty when InventoryItems is null.
    /// </summary>
    public List<InventoryItem> GetWeapons()
    {
        List<InventoryItem> result = new List<InventoryItem>();
        if (InventoryItems == null)
            return result;
        for (int i = 0; i < InventoryItems.Count; i++)
        {
            if (InventoryItems[i].objectInfo.ObjectType == InventoryObjectType.Weapon)
                result.Add(InventoryItems[i]);
        }
        return result;
    }

    /// <summary>
    /// Puts in a new empty list instead of clearing the old one, so anyone holding the old list
    /// still sees its items.
    /// </summary>
    public void ClearInventory()
    {
        InventoryItems = new List<InventoryItem>();        
    }

    /// <summary>
    /// Pairs a prefab id with a count for a gift; ToString prints both fields.
    /// </summary>
    public class GiftInfo {
        
        public string prefabId;
        
        public int count;
        
        public GiftInfo() {
        }
        
        public override string ToString() {
            
            return string.Format("[GiftInfo]  prefab id = {0}, count = {1}", prefabId, count);
        }
    }
}

/// <summary>
/// Treats quests as equal when their trimmed ids match, and hashes the trimmed id so equal quests
/// also get equal hash codes, which hash-based sets and Distinct rely on.
/// </summary>
public class QuestEqualityComparer : IEqualityComparer<PlayerQuests.PlayerQuestInfo>
{

    public bool Equals(PlayerQuests.PlayerQuestInfo q1, PlayerQuests.PlayerQuestInfo q2)
    {
        if (q1.getId().Trim() == q2.getId().Trim())
        {
            return true;
        }
        return false;
    }
    
    public int GetHashCode(PlayerQuests.PlayerQuestInfo q)
    {
        return q.getId().Trim().GetHashCode();
    }
}
