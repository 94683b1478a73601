/*
 * Stores the player state in PlayerPrefs and rebuilds it from there. save writes scalars under
 * separate keys and writes lists as strings of '|'-terminated entries whose fields are joined by
 * '='. Generic quests go in as an XML fragment, and the GameState fields are stored as well.
 * readPlayer reads the same keys back through entries and returns a new UserInfo, pushing the
 * saved GameState into GameState on the way. The key names and the field order inside each entry
 * must match between the two methods.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Framework;

public class LocalSaver : Singleton<LocalSaver>
{
	public static string GetPlayerId()
	{
		return FCBinding.GetUDID();
	}

	public bool isExistLocalSave()
	{
		// The default 0 makes a device that never saved read as having no save; setLocalSaveExist
		// sets the flag to 1.
		return PlayerPrefs.GetInt("player_saved", 0) == 1;
	}

	public void setLocalSaveExist()
	{
		PlayerPrefs.SetInt("player_saved", 1);
		PlayerPrefs.Save();
	}

	public void writeLastAccess()
	{
		// The epoch is stored as a string because PlayerPrefs has no long setter; readPlayer
		// parses it back with long.Parse, defaulting to "0". Energy is written here too, so it
		// stays current without a full save.
		PlayerPrefs.SetString("player_last_access", Utility.GetCurrentEpoch().ToString());
		PlayerPrefs.SetInt("player_energy", GS.Player.GetEnergy());
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Does nothing while GS.Player is null. Otherwise every key is rewritten, and PlayerPrefs.Save
	/// at the end flushes them.
	/// </summary>
	public static void save()
	{
		UserInfo player = GS.Player;
		if (player == null)
			return;

		PlayerPrefs.SetString("player_db_id", player.getDbId());
		PlayerPrefs.SetString("player_fb_id", player.getFbId());
		PlayerPrefs.SetString("player_name", player.getName());
		PlayerPrefs.SetInt("player_level", player.GetLevel());
		PlayerPrefs.SetInt("player_exp", player.GetExp());
		PlayerPrefs.SetInt("player_energy", player.GetEnergy());
		PlayerPrefs.SetInt("player_real_silver", player.getMonetaryManager().getRealSilver());
		PlayerPrefs.SetInt("player_false_silver", player.getMonetaryManager().getFalseSilver());
		PlayerPrefs.SetInt("player_real_gold", player.getMonetaryManager().getRealGold());
		PlayerPrefs.SetInt("player_false_gold", player.getMonetaryManager().getFalseGold());
		PlayerPrefs.SetInt("player_number_days", player.NumberDays);
		PlayerPrefs.SetInt("player_first_time", player.FirstTime);

		string rooms = string.Empty;
		foreach (RoomInfo ri in player.getRoomManager().getRooms())
		{
			// The field order must match the RoomInfo constructor call in readPlayer: id, exp,
			// level (as an enum name, read back with Enum.Parse), then the three minimum times.
			// Each entry ends with '|'.
			rooms += ri.getRoomId() + "=" + ri.getRoomExp() + "=" + ri.getRoomLevel() + "=" + ri.getMinDayTime() + "=" + ri.getMinNightTime() + "=" + ri.getMinShadowTime() + "|";
		}
		PlayerPrefs.SetString("player_rooms", rooms);

		string stuff = string.Empty;
		foreach (PlayerStuffItem item in player.getStuffItemManager().getItems())
		{
			stuff += item.getId() + "=" + item.getCount() + "|";
		}
		PlayerPrefs.SetString("player_stuff", stuff);

		PlayerPrefs.SetString("player_inventory", player.GetInventoryString());
		PlayerPrefs.SetString("player_collections", player.GetCollectionsString());
		PlayerPrefs.SetString("player_wish_list", player.GetWishListString());
		PlayerPrefs.SetString("player_monsters", player.GetMonstersString());
		PlayerPrefs.SetString("player_quests", player.getPlayerQuestsObject().getDbString());
		PlayerPrefs.SetString("player_bonuses", PlayerBonusAPI.getBonusString());
		PlayerPrefs.SetString("player_killed_mobs", player.getKilledMobsObject().getMobsString());

		// Generic quests carry their full quest data, so they are stored as XML. The fragment has
		// a <quests> root with one child per quest and no XML declaration, and readPlayer reloads
		// it with LoadXml.
		StringBuilder genericQuests = new StringBuilder();
		XmlWriterSettings settings = new XmlWriterSettings();
		settings.OmitXmlDeclaration = true;
		XmlWriter writer = XmlWriter.Create(genericQuests, settings);
		writer.WriteStartElement("quests");
		foreach (PlayerQuests.PlayerQuestInfo info in player.getPlayerQuestsObject().getGenericQuests())
		{
			Quest.writeGenericQuestToXml(writer, info.getQuestData());
		}
		writer.WriteEndElement();
		writer.Close();
		PlayerPrefs.SetString("player_generic_quests", genericQuests.ToString());

		GameStateData state = GameState.getSerializationData();
		PlayerPrefs.SetString("player_last_room_id", state.LastRoomId);
		PlayerPrefs.SetString("player_last_unlocked_room_id", state.LastUnlockedRoomId);
		PlayerPrefs.SetString("player_last_charged_collection_id", state.LastChargedCollectionId);
		// Stored as the enum name; readPlayer parses it with Enum.Parse and falls back to Any when
		// the key is missing.
		PlayerPrefs.SetString("player_last_room_mode", state.LastRoomMode.ToString());

		PlayerPrefs.Save();
	}

	/// <summary>
	/// Builds a new UserInfo rather than filling GS.Player. Missing int keys read as 0 and missing
	/// string keys as empty, so a device that never saved gives a zeroed player. A malformed entry
	/// throws from int.Parse or Enum.Parse.
	/// </summary>
	public UserInfo readPlayer()
	{
		UserInfo player = new UserInfo();
		player.setDbId(PlayerPrefs.GetString("player_db_id"));
		player.setFbId(PlayerPrefs.GetString("player_fb_id"));
		player.setName(PlayerPrefs.GetString("player_name"));
		player.SetLevel(PlayerPrefs.GetInt("player_level"));
		player.SetExp(PlayerPrefs.GetInt("player_exp"));
		player.SetEnergy(PlayerPrefs.GetInt("player_energy"));
		player.getMonetaryManager().init(PlayerPrefs.GetInt("player_real_silver"), PlayerPrefs.GetInt("player_false_silver"),
			PlayerPrefs.GetInt("player_real_gold"), PlayerPrefs.GetInt("player_false_gold"));
		player.LastAccess = long.Parse(PlayerPrefs.GetString("player_last_access", "0"));
		player.CurTime = Utility.GetCurrentEpoch();
		player.NumberDays = PlayerPrefs.GetInt("player_number_days");
		player.FirstTime = PlayerPrefs.GetInt("player_first_time");

		foreach (string[] f in entries("player_rooms"))
		{
			player.getRoomManager().addRoomInfo(new RoomInfo(f[0], int.Parse(f[1]), (RoomLevel)Enum.Parse(typeof(RoomLevel), f[2]),
				int.Parse(f[3]), int.Parse(f[4]), int.Parse(f[5])));
		}

		List<PlayerStuffItem> stuff = new List<PlayerStuffItem>();
		foreach (string[] f in entries("player_stuff"))
		{
			stuff.Add(new PlayerStuffItem(f[0], int.Parse(f[1])));
		}
		player.getStuffItemManager().setItems(stuff);

		foreach (string[] f in entries("player_inventory"))
		{
			InventoryItem item = new InventoryItem();
			item.objectInfo = GS.resourceParser.GetObjectInfoForPrefabId(f[0]);
			item.PrefabId = f[0];
			item.Count = int.Parse(f[1]);
			player.InventoryItems.Add(item);
		}

		foreach (string[] f in entries("player_collections"))
		{
			Collection col = GS.resourceParser.GetCollection(f[0]);
			// Collections that resourceParser does not know are skipped without notice, and
			// bonuses whose ResourceAPI.GetBonus lookup returns null are skipped the same way.
			if (col != null)
			{
				col.Count = int.Parse(f[1]);
				player.userCollections.Add(col);
			}
		}

		List<string> wishes = new List<string>();
		foreach (string[] f in entries("player_wish_list"))
		{
			wishes.Add(f[0]);
		}
		player.SetWishList(wishes);

		foreach (string[] f in entries("player_monsters"))
		{
			player.Monsters.Add(new Monster { MonsterId = f[0], Count = int.Parse(f[1]), LastAccess = long.Parse(f[2]) });
		}

		Dictionary<string, Quest> genericQuests = new Dictionary<string, Quest>();
		XmlDocument doc = new XmlDocument();
		// The "<quests />" default gives an empty root when nothing was saved, because LoadXml
		// throws on an empty string.
		doc.LoadXml(PlayerPrefs.GetString("player_generic_quests", "<quests />"));
		foreach (XmlNode node in doc.DocumentElement.ChildNodes)
		{
			Quest quest = Quest.getFromXmlNode(node);
			genericQuests[quest.getId()] = quest;
		}
		PlayerQuests quests = player.getPlayerQuestsObject();
		// Each entry is id=state=rewarded-as-int. An id found among the generic quests is rebuilt
		// with its saved data and QuestType.generic; any other id gets its type from
		// resourceParser.
		foreach (string[] f in entries("player_quests"))
		{
			PlayerQuests.PlayerQuestState state = (PlayerQuests.PlayerQuestState)Enum.Parse(typeof(PlayerQuests.PlayerQuestState), f[1]);
			bool rewarded = Utility.IntToBool(int.Parse(f[2]));
			if (genericQuests.ContainsKey(f[0]))
			{
				quests.addGenericQuestInfo(new PlayerQuests.PlayerQuestInfo(f[0], state, QuestType.generic, rewarded, genericQuests[f[0]]));
			}
			else
			{
				quests.getQuests().Add(new PlayerQuests.PlayerQuestInfo(f[0], state, GS.resourceParser.getQuestType(f[0]), rewarded));
			}
		}

		List<DBBonus> bonuses = new List<DBBonus>();
		foreach (string[] f in entries("player_bonuses"))
		{
			InventoryObjectInfo bonusInfo = ResourceAPI.GetBonus(f[0]);
			if (bonusInfo != null)
			{
				// remainder is restored from the save instead of being reset to the bonus's full
				// time.
				bonuses.Add(new DBBonus { bonusId = f[0], activeBonusPrefab = bonusInfo.GetBonusGamePrefab(), remainder = int.Parse(f[1]), objectInfo = bonusInfo });
			}
		}
		player.getActiveBonusesObject().setBonuses(bonuses);

		List<KilledMonster> mobs = new List<KilledMonster>();
		foreach (string[] f in entries("player_killed_mobs"))
		{
			mobs.Add(new KilledMonster { MonsterId = f[0], Count = int.Parse(f[1]) });
		}
		player.getKilledMobsObject().setKilledMobs(mobs);

		GameState.setGameState(new GameStateData
		{
			LastRoomId = PlayerPrefs.GetString("player_last_room_id"),
			LastUnlockedRoomId = PlayerPrefs.GetString("player_last_unlocked_room_id"),
			LastChargedCollectionId = PlayerPrefs.GetString("player_last_charged_collection_id"),
			LastRoomMode = (RoomModeState)Enum.Parse(typeof(RoomModeState), PlayerPrefs.GetString("player_last_room_mode", "Any"))
		});

		return player;
	}

	/// <summary>
	/// Splits a stored list into entries and fields: "a=1|b=2|" gives [[a,1],[b,2]]. Empty pieces,
	/// including the one after the last '|', are removed, so a missing key yields an empty list.
	/// </summary>
	private static List<string[]> entries(string key)
	{
		List<string[]> result = new List<string[]>();
		foreach (string entry in PlayerPrefs.GetString(key).Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
		{
			result.Add(entry.Split('='));
		}
		return result;
	}
}
