/*
 * Loads the game's XML text assets from Unity Resources into in-memory lists and dictionaries,
 * then answers lookups against them. LoadAll, or ParseAll, which skips the hint file and the
 * notification, runs one parse method per asset. Each parse builds fresh collections instead of
 * appending, so a second call discards earlier data, including quests added at runtime. Lookups
 * scan their collection linearly and return the first match, or null, an empty value or a sentinel
 * when nothing matches; several of them throw if used before their list is parsed. GameSettings
 * supplies the scalar settings, the level thresholds and the room descriptions, which live in a
 * static list shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using Framework;
using UnityEngine;

public class ResourceParser
{
	public const string collectionItemsDescriptionResourcePath = "CollectionsItems";

	/// <summary>
	/// Filled only by parseHintObjects, which only LoadAll calls, so after ParseAll alone it stays
	/// null.
	/// </summary>
	private List<HintObject> hintObjects;
	/// <summary>
	/// Set from the GameVersion element of GameSettings and stays 0 until that element is parsed.
	/// </summary>
	private int mCurrentGameVersion;
	/// <summary>
	/// Built by parseQuests and then changed in place by addQuest and removeQuest; it is null until
	/// parsed, so the quest lookups below throw if called first.
	/// </summary>
	private List<Framework.Quest> quests;
	private List<Framework.GenericQuestItems> genericQuestItems;
	/// <summary>
	/// parseGenericQuestDatas refills both this list and genericQuestItems, loading the items file
	/// first.
	/// </summary>
	private List<Framework.GenericQuestData> genericQuestDatas;
	private List<Framework.StuffData> stuffDataList;
	/// <summary>
	/// Rebuilt by parseStuffProducts, which parseStuffData runs before it reads the stuff file.
	/// </summary>
	private List<Framework.StuffProduct> stuffProducts;

	/// <summary>
	/// Stays empty unless GameSettings has an UpdateLink element; the text is trimmed when read.
	/// </summary>
	private string mUpdateLink = string.Empty;

	public ResourceParser()
	{
	}

	/// <summary>
	/// Holds only the item elements of XMLCollectionItems, with trimmed ids; null until
	/// ParseCollectionItems runs, which the collection lookups check for.
	/// </summary>
	public List<InventoryObjectInfo> CollectionsItems { get; set; }

	public List<InventoryObjectInfo> BonusesItems { get; set; }

	public List<Collection> Collections { get; set; }

	public List<InventoryObjectInfo> ConsumableItems { get; set; }

	public List<InventoryObjectInfo> ToolsItems { get; set; }

	public List<InventoryObjectInfo> QuestItems { get; set; }

	public List<CollectionEffectsInfo> CollectionEffectsDescriptions { get; set; }

	/// <summary>
	/// NPCs and Weapons become empty lists when their asset is missing, but remain null before
	/// ParseNPCs or ParseWeapons runs.
	/// </summary>
	public List<InventoryObjectInfo> NPCs { get; set; }
	public List<InventoryObjectInfo> Weapons { get; set; }

	/// <summary>
	/// Keyed by the raw element name of each child of the TEXTS section, so a repeated name makes
	/// Dictionary.Add throw.
	/// </summary>
	private Dictionary<string, string> Texts { get; set; }

	/// <summary>
	/// Maps a level number to the experience that level requires, read from the Number and Exp
	/// attributes under PLAYERLEVEL; both experience methods below read it.
	/// </summary>
	public Dictionary<int, int> PlayerLevels { get; set; }

	/// <summary>
	/// Read from the PlayerNumber element under DEBUG.
	/// </summary>
	public int DebugPlayerLevel { get; set; }
	public DebugInfo DebugInfo { get; set; }

	/// <summary>
	/// Created only when GameSettings has a NumberGeneratedObjectsForRoom section, so otherwise it
	/// stays null or keeps the contents of an earlier parse.
	/// </summary>
	public Dictionary<RoomLevel, int> NumberGeneratedObjectsForLevel { get; set; }

	/// <summary>
	/// Maps a player level to its energy cap; like the map above, it is replaced only when its
	/// section exists.
	/// </summary>
	public Dictionary<int, int> MaxEnergy { get; set; }

	public int NumberGoldForLevel { get; set; }

	public int SocialAvatarWidth { get; set; }

	public int SocialAvatarHeight { get; set; }

	public int WishlistAvatarWidth { get; set; }

	public int WishlistAvatarHeight { get; set; }

	public int GiftAvatarWidth { get; set; }

	public int GiftAvatarHeight { get; set; }

	public int GetCurrentGameVersion()
	{
		return mCurrentGameVersion;
	}

	public string GetUpdateLink()
	{
		return mUpdateLink;
	}

	/// <summary>
	/// Keeps only hint elements directly under a top-level hints element. Each one needs both text
	/// and image attributes, since a missing attribute gives a null entry and reading its Value
	/// throws.
	/// </summary>
	private void parseHintObjects()
	{
		TextAsset loader = Resources.Load("hints", typeof(TextAsset)) as TextAsset;
		hintObjects = new List<HintObject>();
		XmlDocument document = new XmlDocument();
		document.LoadXml(loader.text);
		foreach (XmlNode node in document.ChildNodes)
		{
			if (node.Name == "hints")
			{
				foreach (XmlNode hint in node.ChildNodes)
				{
					if (hint.Name == "hint")
					{
						string text = hint.Attributes["text"].Value;
						string image = hint.Attributes["image"].Value;
						HintObject o = new HintObject(text, image);
						hintObjects.Add(o);
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns null when hints were never parsed or the file had none. Otherwise the index is the
	/// generator's value modulo the count, so 17 with 5 hints gives index 2.
	/// </summary>
	public HintObject getRandomHintObject()
	{
		if (hintObjects == null || hintObjects.Count == 0)
		{
			return null;
		}
		int index = GS.rndGen.Next() % hintObjects.Count;
		return hintObjects[index];
	}

	/// <summary>
	/// Runs R.LoadResources first, then every parser, including the hints that only this path
	/// reads. sendMessageToHandlers comes last so that each handler's OnResourcesParsed runs after
	/// all collections are filled.
	/// </summary>
	public void LoadAll()
	{
		R.LoadResources();
		ParseCollectionItems();
		ParseBonuses();
		parseQuests();
		parseGenericQuestDatas();
		ParseCollections();
		ParseConsumableItems();
		ParseToolsItems();
		ParseQuestItems();
		ParseRoomXmlDescriptions();
		ParseCollectionEffectsDescriptions();
		ParseNPCs();
		ParseWeapons();
		parseHintObjects();
		parseStuffData();
		sendMessageToHandlers();
	}

	private void sendMessageToHandlers()
	{
		// FindObjectsOfType returns only active loaded objects, so a handler that is inactive or
		// created later gets no call.
		ResourcesParsedHandler[] scripts = UnityEngine.Object.FindObjectsOfType<ResourcesParsedHandler>();
		for (int i = 0; i < scripts.Length; i++)
		{
			scripts[i].OnResourcesParsed();
		}
	}

	/// <summary>
	/// Compares ids exactly, without the trimming GetObjectInfoForPrefabId does, and throws if NPCs
	/// has not been parsed.
	/// </summary>
	public InventoryObjectInfo GetNPC(string pNPCId)
	{
		foreach (InventoryObjectInfo npc in NPCs)
		{
			if (npc.PrefabId == pNPCId)
			{
				return npc;
			}
		}
		return null;
	}

	/// <summary>
	/// Runs the same parse sequence as LoadAll, but without R.LoadResources, the hints and the
	/// handler notification.
	/// </summary>
	public void ParseAll()
	{
		ParseCollectionItems();
		ParseBonuses();
		parseQuests();
		parseGenericQuestDatas();
		ParseCollections();
		ParseConsumableItems();
		ParseToolsItems();
		ParseQuestItems();
		ParseRoomXmlDescriptions();
		ParseCollectionEffectsDescriptions();
		ParseNPCs();
		ParseWeapons();
		parseStuffData();
	}

	/// <summary>
	/// Returns int.MaxValue for an unparsed table or an unknown level, so an experience check
	/// against it is in practice never met.
	/// </summary>
	public int GetExpForLevel(int pLevel)
	{
		if (PlayerLevels == null)
		{
			return int.MaxValue;
		}
		if (PlayerLevels.ContainsKey(pLevel))
		{
			return PlayerLevels[pLevel];
		}
		return int.MaxValue;
	}

	/// <summary>
	/// Scans levels 1 to 50 for the band from PlayerLevels[level] up to but not including
	/// PlayerLevels[level + 1] that holds pExp, and returns the upper level. With thresholds 1:0,
	/// 2:100 and 3:250 and pExp 150, level 1 fails because 150 is not below 100, level 2 matches,
	/// and 3 is returned. It returns 51 when the table is missing, a needed level is absent, pExp
	/// is below level 1's threshold, or pExp has reached level 51's threshold.
	/// </summary>
	public int GetCeilLevelForExp(int pExp)
	{
		if (PlayerLevels == null)
		{
			return 51;
		}
		for (int level = 1; level < 51; level++)
		{
			if (PlayerLevels.ContainsKey(level) && PlayerLevels.ContainsKey(level + 1) && pExp >= PlayerLevels[level] && pExp < PlayerLevels[level + 1])
			{
				return level + 1;
			}
		}
		return 51;
	}

	/// <summary>
	/// Uses an exact, case-sensitive comparison against the ids trimmed at parse time, so an
	/// argument with surrounding spaces is not found.
	/// </summary>
	public bool IsCollectionObject(string objId)
	{
		if (CollectionsItems == null)
		{
			return false;
		}
		foreach (InventoryObjectInfo objInfo in CollectionsItems)
		{
			if (objId == objInfo.PrefabId)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns an empty list, never null, unlike GetCollectionItems, which returns null while the
	/// items are unparsed; ids come back in file order.
	/// </summary>
	public List<string> GetObjectsForCollection(string collectionId)
	{
		if (CollectionsItems == null)
		{
			return new List<string>();
		}
		List<string> objects = new List<string>();
		foreach (InventoryObjectInfo objInfo in CollectionsItems)
		{
			if (objInfo.CollectionId == collectionId)
			{
				objects.Add(objInfo.PrefabId);
			}
		}
		return objects;
	}

	public AvatarSize AvatarSizeVar { get; set; }

	public FacebookApplicationInfo ApplicationInfo { get; set; }

	/// <summary>
	/// Static, so every ResourceParser shares one room list and the last parse from any instance
	/// wins.
	/// </summary>
	public static List<RoomXmlDescription> RoomXmlDescriptinos { get; set; }

	/// <summary>
	/// Resets Texts, PlayerLevels, DebugInfo and the shared room list, then walks the children of
	/// the document's first child node. The else-if chain hands each element to at most one section
	/// and skips names that match none. ROOMS, AVATAR, APPLICATION, TEXTS, PLAYERLEVEL and DEBUG
	/// are matched case-insensitively after trimming, while the later sections need exact case.
	/// </summary>
	public void ParseRoomXmlDescriptions()
	{
		Texts = new Dictionary<string, string>();
		PlayerLevels = new Dictionary<int, int>();
		DebugInfo = new DebugInfo();
		RoomXmlDescriptinos = new List<RoomXmlDescription>();
		XmlDocument document = new XmlDocument();
		TextAsset loader = Resources.Load("GameSettings", typeof(TextAsset)) as TextAsset;
		document.LoadXml(loader.text);
		XmlNode rootNode = document.ChildNodes[0];
		foreach (XmlNode node in rootNode.ChildNodes)
		{
			if (node.Name.Trim().ToUpper() == "ROOMS")
			{
				foreach (XmlNode child in node.ChildNodes)
				{
					// Every child of ROOMS is treated as a room, so each needs Id, Level, Price
					// and Money2Price attributes; a missing one makes Value throw.
					string id = child.Attributes["Id"].Value;
					int level = int.Parse(child.Attributes["Level"].Value);
					string name = string.Empty;
					string description = string.Empty;
					int resultMoney = 0;
					int resultExp = 0;
					int requiredEnergy = 0;
					int price = int.Parse(child.Attributes["Price"].Value);
					int money2Price = int.Parse(child.Attributes["Money2Price"].Value);
					// The name, the description and the three integers come from child elements in
					// any order. Absent ones keep the defaults set above, and a repeated element
					// overwrites the earlier value.
					foreach (XmlNode childElement in child.ChildNodes)
					{
						if (childElement.Name.Trim().ToUpper() == "NAME")
						{
							name = childElement.InnerText.Trim();
						}
						if (childElement.Name.Trim().ToUpper() == "DESCRIPTION")
						{
							description = childElement.InnerText.Trim();
						}
						if (childElement.Name.Trim().ToUpper() == "RESULTMONEY")
						{
							resultMoney = int.Parse(childElement.InnerText.Trim());
						}
						if (childElement.Name.Trim().ToUpper() == "RESULTEXP")
						{
							resultExp = int.Parse(childElement.InnerText.Trim());
						}
						if (childElement.Name.Trim().ToUpper() == "REQUIREDENERGY")
						{
							requiredEnergy = int.Parse(childElement.InnerText.Trim());
						}
					}
					RoomXmlDescription roomXmlD = new RoomXmlDescription
					{
						Id = id,
						MinLevel = level,
						Price = price,
						Money2Price = money2Price,
						ResultMoney = resultMoney,
						ResultExp = resultExp,
						RequiredEnergy = requiredEnergy
					};
					roomXmlD.setNameLoc(name);
					roomXmlD.setDescription(description);
					RoomXmlDescriptinos.Add(roomXmlD);
				}
			}
			else if (node.Name.Trim().ToUpper() == "AVATAR")
			{
				// Each AVATAR element overwrites AvatarSizeVar, so only the last one counts.
				AvatarSize size = new AvatarSize
				{
					Widht = int.Parse(node.Attributes["Width"].Value),
					Height = int.Parse(node.Attributes["Height"].Value)
				};
				AvatarSizeVar = size;
			}
			else if (node.Name.Trim().ToUpper() == "APPLICATION")
			{
				FacebookApplicationInfo info = new FacebookApplicationInfo
				{
					ApplicationId = node.Attributes["Id"].Value.Trim(),
					ApplicationSecret = node.Attributes["Secret"].Value.Trim(),
					RedirectURL = node.Attributes["RedirectURL"].Value.Trim()
				};
				ApplicationInfo = info;
			}
			else if (node.Name.Trim().ToUpper() == "TEXTS")
			{
				foreach (XmlNode textNode in node.ChildNodes)
				{
					// A repeated name makes Add throw, which ends the whole parse and leaves the
					// later sections unread.
					Texts.Add(textNode.Name, textNode.InnerText.Trim());
				}
			}
			else if (node.Name.Trim().ToUpper() == "PLAYERLEVEL")
			{
				foreach (XmlNode levelNode in node.ChildNodes)
				{
					// A duplicate Number throws in the same way. GetCeilLevelForExp only finds a
					// band where the next level's value is larger than the current one.
					PlayerLevels.Add(int.Parse(levelNode.Attributes["Number"].Value), int.Parse(levelNode.Attributes["Exp"].Value));
				}
			}
			else if (node.Name.Trim().ToUpper() == "DEBUG")
			{
				foreach (XmlNode debugNode in node.ChildNodes)
				{
					// Child names here are compared with exact case after trimming, unlike the
					// section name above.
					if (debugNode.Name.Trim() == "PlayerNumber")
					{
						DebugPlayerLevel = int.Parse(debugNode.InnerText);
					}
					if (debugNode.Name.Trim() == "IsDebug")
					{
						DebugInfo.IsDebug = bool.Parse(debugNode.InnerText.Trim());
					}
					if (debugNode.Name.Trim() == "LoadedGroup")
					{
						DebugInfo.GroupIndex = int.Parse(debugNode.InnerText.Trim());
					}
				}
			}
			else if (node.Name.Trim() == "NumberGeneratedObjectsForRoom")
			{
				NumberGeneratedObjectsForLevel = new Dictionary<RoomLevel, int>();
				foreach (XmlNode roomLevelNode in node.ChildNodes)
				{
					// Enum.Parse matches the trimmed Level text against RoomLevel member names
					// case-sensitively and throws on an unknown name; a repeated level throws on
					// Add.
					RoomLevel roomLevel = (RoomLevel)Enum.Parse(typeof(RoomLevel), roomLevelNode.Attributes["Level"].Value.Trim());
					int count = int.Parse(roomLevelNode.Attributes["Count"].Value);
					NumberGeneratedObjectsForLevel.Add(roomLevel, count);
				}
			}
			else if (node.Name.Trim() == "MaxEnergy")
			{
				MaxEnergy = new Dictionary<int, int>();
				foreach (XmlNode energyNode in node.ChildNodes)
				{
					int playerLevel = int.Parse(energyNode.Attributes["Number"].Value);
					int energy = int.Parse(energyNode.Attributes["Energy"].Value);
					MaxEnergy.Add(playerLevel, energy);
				}
			}
			else if (node.Name.Trim() == "NumberGoldForLevel")
			{
				NumberGoldForLevel = int.Parse(node.InnerText.Trim());
			}
			else if (node.Name.Trim() == "SocialTopAvatar")
			{
				SocialAvatarWidth = int.Parse(node.Attributes["Width"].Value);
				SocialAvatarHeight = int.Parse(node.Attributes["Height"].Value);
			}
			else if (node.Name.Trim() == "WishlistAvatar")
			{
				WishlistAvatarWidth = int.Parse(node.Attributes["Width"].Value);
				WishlistAvatarHeight = int.Parse(node.Attributes["Height"].Value);
			}
			else if (node.Name.Trim() == "GiftAvatar")
			{
				GiftAvatarWidth = int.Parse(node.Attributes["Width"].Value);
				GiftAvatarHeight = int.Parse(node.Attributes["Height"].Value);
			}
			else if (node.Name.Trim() == "GameVersion")
			{
				// Parsed from the untrimmed inner text, which is fine because int.Parse accepts
				// leading and trailing whitespace by default.
				mCurrentGameVersion = int.Parse(node.InnerText);
			}
			else if (node.Name.Trim() == "UpdateLink")
			{
				mUpdateLink = node.InnerText.Trim();
			}
		}
	}

	/// <summary>
	/// On first use, when the shared list is null, this parses GameSettings, which also resets
	/// Texts, PlayerLevels and DebugInfo. Ids are compared after trimming both sides, and null is
	/// returned when none matches.
	/// </summary>
	public RoomXmlDescription GetRoomXmlDescription(string roomId)
	{
		if (RoomXmlDescriptinos == null)
		{
			ParseRoomXmlDescriptions();
		}
		foreach (RoomXmlDescription info in RoomXmlDescriptinos)
		{
			if (info.Id.Trim() == roomId.Trim())
			{
				return info;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns null, not an empty list, when the items are unparsed; otherwise it returns a new
	/// list of the entries whose trimmed collection id matches, in file order.
	/// </summary>
	public List<InventoryObjectInfo> GetCollectionItems(string collectionId)
	{
		if (CollectionsItems == null)
		{
			return null;
		}
		return (from ci in CollectionsItems
			where (ci.CollectionId.Trim() == collectionId.Trim())
			select ci).ToList<InventoryObjectInfo>();
	}

	/// <summary>
	/// Parses XMLCollections on demand, then returns the first collection at that page and
	/// position, or null when that slot has no collection.
	/// </summary>
	public Collection GetCollection(int page, int pagePos)
	{
		if (Collections == null)
		{
			ParseCollections();
		}
		return (from c in Collections
			where c.Page == page && c.PagePos == pagePos
			select c).FirstOrDefault<Collection>();
	}

	/// <summary>
	/// Unlike the page lookup above, this does not parse on demand and returns null while
	/// Collections is unparsed.
	/// </summary>
	public Collection GetCollection(string id)
	{
		if (Collections == null)
		{
			return null;
		}
		foreach (Collection collection in Collections)
		{
			if (collection.Id.Trim() == id.Trim())
			{
				return collection;
			}
		}
		return null;
	}

	/// <summary>
	/// Searches collection items, bonuses, consumables, tools, quest items, NPCs and then weapons,
	/// and returns the first trimmed id match. An id present in two lists therefore resolves to the
	/// earlier list, and unparsed lists are skipped.
	/// </summary>
	public InventoryObjectInfo GetObjectInfoForPrefabId(string prefabId)
	{
		if (CollectionsItems != null)
		{
			foreach (InventoryObjectInfo ci in CollectionsItems)
			{
				if (ci.PrefabId.Trim() == prefabId.Trim())
				{
					return ci;
				}
			}
		}
		if (BonusesItems != null)
		{
			foreach (InventoryObjectInfo b in BonusesItems)
			{
				if (b.PrefabId.Trim() == prefabId.Trim())
				{
					return b;
				}
			}
		}
		if (ConsumableItems != null)
		{
			foreach (InventoryObjectInfo c in ConsumableItems)
			{
				if (c.PrefabId.Trim() == prefabId.Trim())
				{
					return c;
				}
			}
		}
		if (ToolsItems != null)
		{
			foreach (InventoryObjectInfo t in ToolsItems)
			{
				if (t.PrefabId.Trim() == prefabId.Trim())
				{
					return t;
				}
			}
		}
		if (QuestItems != null)
		{
			foreach (InventoryObjectInfo q in QuestItems)
			{
				if (q.PrefabId.Trim() == prefabId.Trim())
				{
					return q;
				}
			}
		}
		if (NPCs != null)
		{
			foreach (InventoryObjectInfo npc in NPCs)
			{
				if (npc.PrefabId.Trim() == prefabId.Trim())
				{
					return npc;
				}
			}
		}
		if (Weapons != null)
		{
			foreach (InventoryObjectInfo w in Weapons)
			{
				if (w.PrefabId.Trim() == prefabId.Trim())
				{
					return w;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Returns an empty string when no list holds the id; otherwise returns whatever getNameLoc
	/// gives for the found entry.
	/// </summary>
	public string GetObjectName(string prefabId)
	{
		InventoryObjectInfo o = GetObjectInfoForPrefabId(prefabId);
		if (o == null)
		{
			return string.Empty;
		}
		return o.getNameLoc();
	}

	/// <summary>
	/// Reads XMLCollections through Utility.loadTextAsset instead of Resources.Load. The list is
	/// assigned only after the loop, so a parse error leaves the previous Collections in place.
	/// </summary>
	public void ParseCollections()
	{
		List<Collection> list = new List<Collection>();
		TextAsset loader = Utility.loadTextAsset("XMLCollections");
		XmlDocument document = new XmlDocument();
		document.LoadXml(loader.text);
		foreach (XmlNode node in document.ChildNodes)
		{
			if (node.Name == "collections")
			{
				foreach (XmlNode childElement in node.ChildNodes)
				{
					if (childElement.Name == "collection")
					{
						Collection c = new Collection();
						c.Id = childElement.Attributes["id"].Value;
						// The effect attribute must name a CollectionEffect member exactly; an
						// unknown name throws.
						c.Effect = (CollectionEffect)Enum.Parse(typeof(CollectionEffect), childElement.Attributes["effect"].Value);
						c.Page = int.Parse(childElement.Attributes["page"].Value);
						c.PagePos = int.Parse(childElement.Attributes["pagepos"].Value);
						c.setNameLoc(childElement.Attributes["name"].Value);
						list.Add(c);
					}
				}
			}
		}
		Collections = list;
	}

	public void ParseCollectionItems()
	{
		CollectionsItems = GetXmlCollectionItems();
	}

	/// <summary>
	/// Visits every child of the document's first node but keeps only item elements, each of which
	/// needs all nine attributes read below.
	/// </summary>
	private List<InventoryObjectInfo> GetXmlCollectionItems()
	{
		List<InventoryObjectInfo> list = new List<InventoryObjectInfo>();
		TextAsset loader = Resources.Load("XMLCollectionItems", typeof(TextAsset)) as TextAsset;
		XmlDocument document = new XmlDocument();
		document.LoadXml(loader.text);
		XmlNode items = document.ChildNodes[0];
		foreach (XmlNode item in items.ChildNodes)
		{
			InventoryObjectInfo coInfo = new InventoryObjectInfo();
			if (item.Name == "item")
			{
				coInfo.PrefabId = item.Attributes["id"].Value.Trim();
				coInfo.setNameLoc(item.Attributes["name"].Value.Trim());
				coInfo.RoomId = item.Attributes["roomid"].Value.Trim();
				// Parsed with the invariant culture so that a value such as 0.25 reads the same
				// under any device locale; the integer fields use the current culture.
				coInfo.Probability = float.Parse(item.Attributes["probability"].Value.Trim(), CultureInfo.InvariantCulture);
				coInfo.Rank = int.Parse(item.Attributes["rank"].Value.Trim());
				coInfo.RoomMode = (RoomModeState)Enum.Parse(typeof(RoomModeState), item.Attributes["mode"].Value.Trim());
				coInfo.InventoryId = item.Attributes["inventoryid"].Value.Trim();
				coInfo.CollectionId = item.Attributes["collectionid"].Value.Trim();
				coInfo.CollectionPos = int.Parse(item.Attributes["collectionpos"].Value.Trim());
				coInfo.ObjectType = InventoryObjectType.CollectionsItem;
				list.Add(coInfo);
			}
		}
		return list;
	}

	/// <summary>
	/// Reads every child of the root as a bonus with no name check. The same trimmed Id fills both
	/// PrefabId and InventoryId, and the list replaces BonusesItems only after every child parses.
	/// </summary>
	public void ParseBonuses()
	{
		TextAsset loader = Resources.Load("Bonuses", typeof(TextAsset)) as TextAsset;
		XmlDocument document = new XmlDocument();
		document.LoadXml(loader.text);
		XmlNode rootNode = document.ChildNodes[0];
		List<InventoryObjectInfo> list = new List<InventoryObjectInfo>();
		foreach (XmlNode bonus in rootNode.ChildNodes)
		{
			InventoryObjectInfo inventoryObjectInfo = new InventoryObjectInfo();
			inventoryObjectInfo.ObjectType = InventoryObjectType.Bonuses;
			inventoryObjectInfo.PrefabId = inventoryObjectInfo.InventoryId = bonus.Attributes["Id"].Value.Trim();
			inventoryObjectInfo.setNameLoc(bonus.Attributes["Name"].Value.Trim());
			inventoryObjectInfo.TypeOfBonus = (BonusType)Enum.Parse(typeof(BonusType), bonus.Attributes["Type"].Value.Trim());
			inventoryObjectInfo.BonusTime = int.Parse(bonus.Attributes["Time"].Value.Trim());
			inventoryObjectInfo.Price1 = int.Parse(bonus.Attributes["Money1"].Value.Trim());
			inventoryObjectInfo.Price2 = int.Parse(bonus.Attributes["Money2"].Value.Trim());
			inventoryObjectInfo.BonusValue = int.Parse(bonus.Attributes["BonusValue"].Value.Trim());
			inventoryObjectInfo.setBonusDescriptionLoc(bonus.Attributes["Description"].Value.Trim());
			list.Add(inventoryObjectInfo);
		}
		BonusesItems = list;
	}

	/// <summary>
	/// Each child element of a consumable fills one field by its name. Unknown names fall through
	/// the switch and are ignored, and missing ones leave the field at its default.
	/// </summary>
	public void ParseConsumableItems()
	{
		TextAsset loader = Resources.Load("Consumable", typeof(TextAsset)) as TextAsset;
		XmlDocument document = new XmlDocument();
		document.LoadXml(loader.text);
		XmlNode rootNode = document.ChildNodes[0];
		List<InventoryObjectInfo> list = new List<InventoryObjectInfo>();
		foreach (XmlNode consumable in rootNode.ChildNodes)
		{
			InventoryObjectInfo info = new InventoryObjectInfo();
			info.ObjectType = InventoryObjectType.ConsumableItems;
			info.PrefabId = consumable.Attributes["Id"].Value.Trim();
			foreach (XmlNode child in consumable.ChildNodes)
			{
				switch (child.Name.Trim())
				{
				case "Name":
					info.setNameLoc(child.InnerText.Trim());
					continue;
				case "Count":
					info.ConsumableCount = int.Parse(child.InnerText.Trim());
					continue;
				case "Effect":
					info.ConsumableEffect = (ConsumableEffect)Enum.Parse(typeof(ConsumableEffect), child.InnerText.Trim());
					continue;
				case "Description":
					info.setConsumableDescriptionLoc(child.InnerText.Trim());
					continue;
				case "Money1":
					info.Price1 = int.Parse(child.InnerText.Trim());
					continue;
				case "Money2":
					info.Price2 = int.Parse(child.InnerText.Trim());
					continue;
				case "Value":
					info.ConsumableValue = int.Parse(child.InnerText.Trim());
					continue;
				}
			}
			list.Add(info);
		}
		ConsumableItems = list;
	}

	/// <summary>
	/// Follows the same layout as consumables, but without Count or Value.
	/// </summary>
	public void ParseToolsItems()
	{
		TextAsset loader = Resources.Load("Tools", typeof(TextAsset)) as TextAsset;
		XmlDocument document = new XmlDocument();
		document.LoadXml(loader.text);
		XmlNode rootNode = document.ChildNodes[0];
		List<InventoryObjectInfo> list = new List<InventoryObjectInfo>();
		foreach (XmlNode tool in rootNode.ChildNodes)
		{
			InventoryObjectInfo info = new InventoryObjectInfo();
			info.ObjectType = InventoryObjectType.Tools;
			info.PrefabId = tool.Attributes["Id"].Value.Trim();
			foreach (XmlNode child in tool.ChildNodes)
			{
				switch (child.Name.Trim())
				{
				case "Name":
					info.setNameLoc(child.InnerText.Trim());
					continue;
				case "Effect":
					info.ToolsEffect = (ToolsEffect)Enum.Parse(typeof(ToolsEffect), child.InnerText.Trim());
					continue;
				case "Description":
					info.setToolDescriptionLoc(child.InnerText.Trim());
					continue;
				case "Money1":
					info.Price1 = int.Parse(child.InnerText.Trim());
					continue;
				case "Money2":
					info.Price2 = int.Parse(child.InnerText.Trim());
					continue;
				}
			}
			list.Add(info);
		}
		ToolsItems = list;
	}

	/// <summary>
	/// Quest items carry only an id and a name, both read from attributes of every child of the
	/// root.
	/// </summary>
	public void ParseQuestItems()
	{
		TextAsset loader = Resources.Load("QuestItemsDescription", typeof(TextAsset)) as TextAsset;
		XmlDocument document = new XmlDocument();
		document.LoadXml(loader.text);
		XmlNode rootNode = document.ChildNodes[0];
		List<InventoryObjectInfo> list = new List<InventoryObjectInfo>();
		foreach (XmlNode questItem in rootNode.ChildNodes)
		{
			InventoryObjectInfo info = new InventoryObjectInfo();
			info.ObjectType = InventoryObjectType.QuestItem;
			info.PrefabId = questItem.Attributes["Id"].Value.Trim();
			info.setNameLoc(questItem.Attributes["Name"].Value.Trim());
			list.Add(info);
		}
		QuestItems = list;
	}

	/// <summary>
	/// Parses GameSettings first if the shared list is still null, then logs each room through its
	/// ToString.
	/// </summary>
	public void PrintRoomXmlDescriptions()
	{
		if (RoomXmlDescriptinos == null)
		{
			ParseRoomXmlDescriptions();
		}
		foreach (RoomXmlDescription desc in RoomXmlDescriptinos)
		{
			UnityEngine.Debug.Log(desc.ToString());
		}
	}

	/// <summary>
	/// Returns the parsed list and also stores it in CollectionEffectsDescriptions. When the asset
	/// is missing, it logs an error, stores an empty list and returns a separate empty instance.
	/// </summary>
	public List<CollectionEffectsInfo> ParseCollectionEffectsDescriptions()
	{
		TextAsset loader = Resources.Load("CollectionEffects", typeof(TextAsset)) as TextAsset;
		if (loader != null)
		{
			XmlDocument document = new XmlDocument();
			// The text is trimmed before loading because LoadXml rejects whitespace placed ahead
			// of an XML declaration.
			document.LoadXml(loader.text.Trim());
			XmlNode node = document.ChildNodes[0];
			List<CollectionEffectsInfo> infos = new List<CollectionEffectsInfo>();
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.Name.Trim() == "Collection")
				{
					string collectionId = child.Attributes["Id"].Value.Trim();
					List<string> effects = new List<string>();
					foreach (XmlNode effect in child.ChildNodes)
					{
						if (effect.Name.Trim() == "Effect")
						{
							effects.Add(effect.InnerText.Trim());
						}
					}
					CollectionEffectsInfo effectsInfo = new CollectionEffectsInfo(collectionId, effects);
					infos.Add(effectsInfo);
				}
			}
			CollectionEffectsDescriptions = infos;
			return infos;
		}
		UnityEngine.Debug.LogError("Not open CollectionEffects.xml file");
		CollectionEffectsDescriptions = new List<CollectionEffectsInfo>();
		return new List<CollectionEffectsInfo>();
	}

	/// <summary>
	/// A missing npcs asset yields an empty list. A present asset must have a top-level NPCS
	/// element, or NPCsNode stays null and the loop below throws.
	/// </summary>
	public void ParseNPCs()
	{
		TextAsset loader = Resources.Load("npcs", typeof(TextAsset)) as TextAsset;
		List<InventoryObjectInfo> list = new List<InventoryObjectInfo>();
		if (loader != null)
		{
			XmlDocument document = new XmlDocument();
			document.LoadXml(loader.text.Trim());
			XmlNode NPCsNode = null;
			foreach (XmlNode child in document.ChildNodes)
			{
				if (child.Name == "NPCS")
				{
					NPCsNode = child;
					break;
				}
			}
			foreach (XmlNode NPC in NPCsNode.ChildNodes)
			{
				if (NPC.Name == "NPC")
				{
					InventoryObjectInfo info = new InventoryObjectInfo();
					foreach (XmlNode field in NPC.ChildNodes)
					{
						if (field.Name == "Id")
						{
							info.PrefabId = field.InnerText.Trim();
						}
						if (field.Name == "Name")
						{
							info.setNameLoc(field.InnerText.Trim());
						}
						if (field.Name == "Weapon")
						{
							info.npcKillWeaponId = field.InnerText.Trim();
						}
						if (field.Name == "Silver")
						{
							info.npcRewardMoney = int.Parse(field.InnerText.Trim());
						}
						if (field.Name == "Exp")
						{
							info.npcRewardExp = int.Parse(field.InnerText.Trim());
						}
						if (field.Name == "Speech")
						{
							info.npcSpeech = field.InnerText.Trim();
						}
						// Each Reward element replaces npcRewardList, so when an NPC has two
						// Reward elements only the items of the last remain. Item ids are kept
						// untrimmed, and Prob is parsed with the invariant culture.
						if (field.Name == "Reward")
						{
							info.npcRewardList = new List<NPCRewardData>();
							foreach (XmlNode item in field.ChildNodes)
							{
								if (item.Name == "Item")
								{
									NPCRewardData reward = new NPCRewardData();
									reward.itemId = item.Attributes["Id"].Value;
									reward.prob = float.Parse(item.Attributes["Prob"].Value, CultureInfo.InvariantCulture);
									info.npcRewardList.Add(reward);
								}
							}
						}
					}
					// Set after the field loop, so every NPC entry is typed Monster whatever its
					// fields contain.
					info.ObjectType = InventoryObjectType.Monster;
					list.Add(info);
				}
			}
		}
		NPCs = list;
	}

	/// <summary>
	/// Mirrors ParseNPCs: a missing asset gives an empty list, and a present one needs a top-level
	/// WEAPONS element.
	/// </summary>
	public void ParseWeapons()
	{
		TextAsset loader = Resources.Load("weapons", typeof(TextAsset)) as TextAsset;
		List<InventoryObjectInfo> list = new List<InventoryObjectInfo>();
		if (loader != null)
		{
			XmlDocument document = new XmlDocument();
			document.LoadXml(loader.text.Trim());
			XmlNode wepsNode = null;
			foreach (XmlNode child in document.ChildNodes)
			{
				if (child.Name == "WEAPONS")
				{
					wepsNode = child;
					break;
				}
			}
			foreach (XmlNode wep in wepsNode.ChildNodes)
			{
				if (wep.Name == "WEAPON")
				{
					InventoryObjectInfo winfo = new InventoryObjectInfo();
					foreach (XmlNode field in wep.ChildNodes)
					{
						if (field.Name == "Id")
						{
							winfo.PrefabId = field.InnerText.Trim();
						}
						if (field.Name == "Name")
						{
							winfo.setNameLoc(field.InnerText.Trim());
						}
						if (field.Name == "Prob")
						{
							winfo.weapProb = float.Parse(field.InnerText.Trim(), CultureInfo.InvariantCulture);
						}
						if (field.Name == "Description")
						{
							winfo.setWeaponDescriptionLoc(field.InnerText.Trim());
						}
						// PriceGold fills Price2 and PriceSilver fills Price1, the same slots that
						// Money2 and Money1 fill for bonuses, consumables and tools.
						if (field.Name == "PriceGold")
						{
							winfo.Price2 = int.Parse(field.InnerText.Trim());
						}
						if (field.Name == "PriceSilver")
						{
							winfo.Price1 = int.Parse(field.InnerText.Trim());
						}
					}
					winfo.ObjectType = InventoryObjectType.Weapon;
					list.Add(winfo);
				}
			}
		}
		Weapons = list;
	}

	/// <summary>
	/// Logs an error and falls back to QuestType.search when no quest has the id; the quest list
	/// must already be parsed.
	/// </summary>
	public Framework.QuestType getQuestType(string questId)
	{
		foreach (Framework.Quest quest in quests)
		{
			if (quest.getId() == questId)
			{
				return quest.getQuestType();
			}
		}
		UnityEngine.Debug.LogError(string.Format("Quest with id {0} not founded", questId));
		return Framework.QuestType.search;
	}

	public Framework.Quest getQuest(string id)
	{
		foreach (Framework.Quest quest in quests)
		{
			if (quest.getId() == id)
			{
				return quest;
			}
		}
		return null;
	}

	public List<Framework.Quest> getQuests()
	{
		return quests;
	}

	/// <summary>
	/// Builds a fresh list, so quests added through addQuest before a reparse are lost;
	/// Quest.getFromXmlNode turns each quest element into an object.
	/// </summary>
	private void parseQuests()
	{
		TextAsset questsAsset = Resources.Load("quests", typeof(TextAsset)) as TextAsset;
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(questsAsset.text);
		quests = new List<Framework.Quest>();
		foreach (XmlNode node in doc.ChildNodes)
		{
			if (node.Name == "quests")
			{
				foreach (XmlNode childNode in node.ChildNodes)
				{
					if (childNode.Name == "quest")
					{
						Framework.Quest quest = Framework.Quest.getFromXmlNode(childNode);
						quests.Add(quest);
					}
				}
			}
		}
	}

	public List<Framework.GenericQuestItems> getGenericQuestItems()
	{
		return genericQuestItems;
	}

	private void parseGenericQuestItems()
	{
		TextAsset genericQuestItemsAsset = Resources.Load("generic_quest_items", typeof(TextAsset)) as TextAsset;
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(genericQuestItemsAsset.text);
		genericQuestItems = new List<Framework.GenericQuestItems>();
		foreach (XmlNode node in doc.ChildNodes)
		{
			if (node.Name == "entries")
			{
				foreach (XmlNode child in node.ChildNodes)
				{
					if (child.Name == "entry")
					{
						int min_level = int.Parse(child.Attributes["min_level"].Value);
						List<string> itemsId = new List<string>();
						foreach (XmlNode item in child.ChildNodes)
						{
							if (item.Name == "item")
							{
								string id = item.Attributes["id"].Value;
								itemsId.Add(id);
							}
						}
						Framework.GenericQuestItems itemsEntry = new Framework.GenericQuestItems(min_level, itemsId);
						genericQuestItems.Add(itemsEntry);
					}
				}
			}
		}
	}

	public List<Framework.GenericQuestData> getGenericQuestData()
	{
		return genericQuestDatas;
	}

	/// <summary>
	/// Loads generic_quest_items first, then hands every child of the stubs element, whatever its
	/// name, to GenericQuestData.getDataFromXmlNode.
	/// </summary>
	private void parseGenericQuestDatas()
	{
		parseGenericQuestItems();
		TextAsset genericQuestDatasAsset = Resources.Load("generic_quest_data", typeof(TextAsset)) as TextAsset;
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(genericQuestDatasAsset.text);
		genericQuestDatas = new List<Framework.GenericQuestData>();
		foreach (XmlNode node in doc.ChildNodes)
		{
			if (node.Name == "stubs")
			{
				foreach (XmlNode dataNode in node.ChildNodes)
				{
					Framework.GenericQuestData data = Framework.GenericQuestData.getDataFromXmlNode(dataNode);
					genericQuestDatas.Add(data);
				}
			}
		}
	}

	/// <summary>
	/// Collects the data whose minimum level is at or below the player's current level and picks
	/// one by the generator's value modulo the count, so 7 with 3 candidates picks index 1. At
	/// least one entry must qualify: with none, the count is zero and the modulo throws.
	/// </summary>
	public Framework.GenericQuestData getRandomGenericQuestDataForPlayerLevel()
	{
		List<Framework.GenericQuestData> foundedData = new List<Framework.GenericQuestData>();
		foreach (Framework.GenericQuestData data in genericQuestDatas)
		{
			if (data.getMinPlayerLevel() <= GS.Player.GetLevel())
			{
				foundedData.Add(data);
			}
		}
		return foundedData[GS.rndGen.Next() % foundedData.Count];
	}

	/// <summary>
	/// Appends without checking for an existing id, so with a duplicate id getQuest returns
	/// whichever quest comes first in the list.
	/// </summary>
	public void addQuest(Framework.Quest quest)
	{
		quests.Add(quest);
	}

	/// <summary>
	/// Gathers matches first and removes them in a second pass, because removing from a List while
	/// enumerating it throws; every quest with the id is removed.
	/// </summary>
	public void removeQuest(string qid)
	{
		List<Framework.Quest> forRemoving = new List<Framework.Quest>();
		foreach (Framework.Quest quest in quests)
		{
			if (quest.getId() == qid)
			{
				forRemoving.Add(quest);
			}
		}
		foreach (Framework.Quest quest in forRemoving)
		{
			quests.Remove(quest);
		}
	}

	/// <summary>
	/// Returns a new list of the quests whose type is generic, in list order.
	/// </summary>
	public List<Framework.Quest> getGenericQuests()
	{
		List<Framework.Quest> genericQuests = new List<Framework.Quest>();
		foreach (Framework.Quest quest in quests)
		{
			if (quest.getQuestType() == Framework.QuestType.generic)
			{
				genericQuests.Add(quest);
			}
		}
		return genericQuests;
	}

	/// <summary>
	/// Returns the first product that matches both the stuff id and the exact count, or null;
	/// getStuffProfuctForIdAndCount below does the same search.
	/// </summary>
	public Framework.StuffProduct getStuffProduct(string stuffId, int count)
	{
		foreach (Framework.StuffProduct s in stuffProducts)
		{
			if (s.getStuffId() == stuffId && s.getCount() == count)
			{
				return s;
			}
		}
		return null;
	}

	/// <summary>
	/// Needs a top-level stuff_products element holding stuff elements with id, count, money_type
	/// and price attributes; money_type must name a ProductMoneyType member.
	/// </summary>
	private void parseStuffProducts()
	{
		stuffProducts = new List<Framework.StuffProduct>();
		TextAsset stuffProductsAsset = Resources.Load("stuff_products", typeof(TextAsset)) as TextAsset;
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(stuffProductsAsset.text);
		foreach (XmlNode node in doc.ChildNodes)
		{
			if (node.Name == "stuff_products")
			{
				foreach (XmlNode child in node.ChildNodes)
				{
					if (child.Name == "stuff")
					{
						string id = child.Attributes["id"].Value;
						int count = int.Parse(child.Attributes["count"].Value);
						Framework.ProductMoneyType moneyType = (Framework.ProductMoneyType)Enum.Parse(typeof(Framework.ProductMoneyType), child.Attributes["money_type"].Value);
						int price = int.Parse(child.Attributes["price"].Value);
						stuffProducts.Add(new Framework.StuffProduct(id, count, price, moneyType));
					}
				}
			}
		}
	}

	public Framework.StuffProduct getStuffProfuctForIdAndCount(string stuffId, int count)
	{
		foreach (Framework.StuffProduct product in stuffProducts)
		{
			if (product.getStuffId() == stuffId && product.getCount() == count)
			{
				return product;
			}
		}
		return null;
	}

	public List<Framework.StuffProduct> getStuffProducts()
	{
		return stuffProducts;
	}

	/// <summary>
	/// Parses stuff_products first, then reads the five attributes of each stuff element; drop_prob
	/// is parsed as an integer, so a fractional value throws.
	/// </summary>
	private void parseStuffData()
	{
		parseStuffProducts();
		stuffDataList = new List<Framework.StuffData>();
		TextAsset stuffAsset = Resources.Load("stuff", typeof(TextAsset)) as TextAsset;
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(stuffAsset.text);
		foreach (XmlNode node in doc.ChildNodes)
		{
			if (node.Name == "stuffs")
			{
				foreach (XmlNode child in node.ChildNodes)
				{
					if (child.Name == "stuff")
					{
						string id = child.Attributes["id"].Value;
						string name = child.Attributes["name"].Value;
						string path = child.Attributes["icon_path"].Value;
						string description = child.Attributes["description"].Value;
						int dropProb = int.Parse(child.Attributes["drop_prob"].Value);
						Framework.StuffData stuffData = new Framework.StuffData(id, name, path, description, dropProb);
						stuffDataList.Add(stuffData);
					}
				}
			}
		}
	}

	/// <summary>
	/// Searches linearly by exact id and returns null when the id is absent; throws if the stuff
	/// data has not been parsed yet.
	/// </summary>
	public Framework.StuffData getStuffData(string id)
	{
		foreach (Framework.StuffData stuff in stuffDataList)
		{
			if (stuff.getId() == id)
			{
				return stuff;
			}
		}
		return null;
	}

	public List<Framework.StuffData> getStuffDataList()
	{
		return stuffDataList;
	}

	/// <summary>
	/// Holds the width and height read from the AVATAR element of GameSettings.
	/// </summary>
	public class AvatarSize
	{
		public AvatarSize()
		{
		}

		public int Widht { get; set; }

		public int Height { get; set; }
	}

	/// <summary>
	/// Holds the trimmed Id, Secret and RedirectURL attributes of the APPLICATION element of
	/// GameSettings.
	/// </summary>
	public class FacebookApplicationInfo
	{
		public FacebookApplicationInfo()
		{
		}

		public string ApplicationId { get; set; }

		public string ApplicationSecret { get; set; }

		public string RedirectURL { get; set; }
	}
}
