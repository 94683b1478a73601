/*
 * Turns player level, room level, room descriptions and active bonuses into gameplay numbers:
 * bonus additions and multipliers, generic quest limits and rewards, room energy cost and rewards,
 * candidate drops and portal item counts. Each bonus method checks two fixed bonus ids through
 * PlayerBonusAPI and reads the bonus's BonusValue as a percent. Room values come from
 * GS.resourceParser descriptions, adjusted by the player's room record from PlayerRoomsAPI.
 * updateRoomProgress is the only method here that writes to the player's records.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GamePlay
{
    //const
    const String EXP10_BONUS_ID = "B00001";
    const String EXP20_BONUS_ID = "B00002";
    const String ENERGY85_BONUS_ID = "B00008";
    const String ENERGY100_BONUS_ID = "B00009";
    const String COLLECTION_PROB25_BONUS_ID = "B00006";
    const String COLLECTION_PROB50_BONUS_ID = "B00007";
    const String SILVER10_BONUS_ID = "B00004";
    const String SILVER20_BONUS_ID = "B00005";

    public GamePlay()
    {
    }

    /// <summary>
    /// Each active bonus contributes val times BonusValue/100. The parts are summed as a float and
    /// truncated once at the end: with val 37 and values 10 and 20, 3.7 + 7.4 = 11.1, which returns
    /// 11. With neither bonus active the result is 0.
    /// </summary>
    public static int getBonusExpAddition(int val)
    {
        float addition = 0.0f;

        if (PlayerBonusAPI.hasActiveBonus(EXP10_BONUS_ID))
        {
            DBBonus bonus = PlayerBonusAPI.getActiveBonus(EXP10_BONUS_ID);
            int bonusValue = bonus.objectInfo.BonusValue;
            float f = val * ((float)bonusValue / 100.0f);
            addition += f;

            Debug.Log(string.Format("Addition from bonus {0} is {1}", EXP10_BONUS_ID, f));
        }

        if (PlayerBonusAPI.hasActiveBonus(EXP20_BONUS_ID))
        {
            DBBonus bonus = PlayerBonusAPI.getActiveBonus(EXP20_BONUS_ID);
            int bonusValue = bonus.objectInfo.BonusValue;
            float f = val * ((float)bonusValue / 100.0f);
            addition += f;

            Debug.Log(string.Format("Addition from bonus {0} is {1}", EXP20_BONUS_ID, f));
        }

        return (int)addition;
    }

    /// <summary>
    /// Uses the same percent-sum-and-truncate rule as getBonusExpAddition, applied to the two
    /// silver bonus ids. The result is the extra amount, not the new total.
    /// </summary>
    public static int getBonusSilverAddition(int val)
    {
        float addition = 0.0f;

        if (PlayerBonusAPI.hasActiveBonus(SILVER10_BONUS_ID))
        {
            DBBonus bonus = PlayerBonusAPI.getActiveBonus(SILVER10_BONUS_ID);
            int bonusValue = bonus.objectInfo.BonusValue;
            float f = val * ((float)bonusValue / 100.0f);
            addition += f;

            Debug.Log(string.Format("Addition from bonus {0} is {1}", SILVER10_BONUS_ID, f));
        }

        if (PlayerBonusAPI.hasActiveBonus(SILVER20_BONUS_ID))
        {
            DBBonus bonus = PlayerBonusAPI.getActiveBonus(SILVER20_BONUS_ID);
            int bonusValue = bonus.objectInfo.BonusValue;
            float f = val * ((float)bonusValue / 100.0f);
            addition += f;

            Debug.Log(string.Format("Addition from bonus {0} is {1}", SILVER20_BONUS_ID, f));
        }

        return (int)addition;
    }

    /// <summary>
    /// Each active bonus multiplies by 1 + BonusValue/100, and the reciprocal is returned. A value
    /// of 50 gives 1/1.5 ≈ 0.667, two such bonuses give 1/2.25 ≈ 0.444, and no bonus gives exactly
    /// 1. For non-negative values the result stays in (0, 1].
    /// </summary>
    public static float getBonusEnergyTimerMultiplier()
    {
        float multiplier = 1.0f;

        if (PlayerBonusAPI.hasActiveBonus(ENERGY85_BONUS_ID))
        {
            DBBonus bonus = PlayerBonusAPI.getActiveBonus(ENERGY85_BONUS_ID);
            int bonusValue = bonus.objectInfo.BonusValue;
            float f = 1.0f + ((float)bonusValue / 100.0f);
            multiplier *= f;

            Debug.Log(string.Format("Energy timer multiplier for bonus: {0} is {1} ", ENERGY85_BONUS_ID, f));
        }

        if (PlayerBonusAPI.hasActiveBonus(ENERGY100_BONUS_ID))
        {
            DBBonus bonus = PlayerBonusAPI.getActiveBonus(ENERGY100_BONUS_ID);
            int bonusValue = bonus.objectInfo.BonusValue;
            float f = 1.0f + ((float)bonusValue / 100.0f);
            multiplier *= f;

            Debug.Log(string.Format("Energy timer multiplier for bonus: {0} is {1} ", ENERGY100_BONUS_ID, f));
        }

        return 1.0f / multiplier;
    }

    /// <summary>
    /// Returns a fraction, not a percent: a BonusValue of 25 adds 0.25. Both bonuses add their
    /// fractions, and the sum is not capped at 1.
    /// </summary>
    public static float getBonusCollectionProbability()
    {
        float probab = 0.0f;

        if (PlayerBonusAPI.hasActiveBonus(COLLECTION_PROB25_BONUS_ID))
        {
            DBBonus bonus = PlayerBonusAPI.getActiveBonus(COLLECTION_PROB25_BONUS_ID);
            int bonusValue = bonus.objectInfo.BonusValue;
            float f = (float)bonusValue / 100.0f;
            probab += f;

            Debug.Log(string.Format("Addition for collection probability from bonus {0} is {1}", COLLECTION_PROB25_BONUS_ID, f));
        }

        if (PlayerBonusAPI.hasActiveBonus(COLLECTION_PROB50_BONUS_ID))
        {
            DBBonus bonus = PlayerBonusAPI.getActiveBonus(COLLECTION_PROB50_BONUS_ID);
            int bonusValue = bonus.objectInfo.BonusValue;
            float f = (float)bonusValue / 100.0f;
            probab += f;

            Debug.Log(string.Format("Addition for collection probability from bonus {0} is {1}", COLLECTION_PROB50_BONUS_ID, f));
        }

        return probab;
    }

    public static int getMaxNumberGenericQuests()
    {
        // Integer division raises the limit every five levels: levels 1–4 give 1, levels 5–9 give
        // 2, and level 10 gives 3.
        return 1 + GS.Player.GetLevel() / 5;
    }

    public static int getExpRewardForGenericQuest()
    {
        // Linear in level: level 5 gives 20 experience.
        return 10 + GS.Player.GetLevel() * 2;
    }

    public static int getSilverRewardForGenericQuest()
    {
        // Same slope as the experience reward but with a base of 60: level 5 gives 70.
        return 60 + GS.Player.GetLevel() * 2;
    }

    public static int getProbabilityForGenericquest()
    {
        // Falls by 4 per level, so level 1 gives 96, level 10 gives 60 and level 20 gives 20. It
        // stays at 20 above level 20, so the two branches meet.
        if (GS.Player.GetLevel() <= 20)
        {
            return 100 - GS.Player.GetLevel() * 4;

        }
        return 20;
    }

    public static int getRequiredRoomEnergy(string roomId)
    {
        // Level 1 adds nothing, and any higher level adds the level itself. A room needing 5
        // energy therefore costs 5 at level 1, 7 at level 2 and 15 at level 10.
        Func<int> addition = () =>
        {
            if (GS.Player.GetLevel() == 1)
                return 0;

            return GS.Player.GetLevel();
        };

        RoomXmlDescription roomDescription = GS.resourceParser.GetRoomXmlDescription(roomId);

        return roomDescription.RequiredEnergy + addition();
    }

    public static int getRewardRoomExp(string roomId)
    {
        RoomInfo roomInfo = PlayerRoomsAPI.getRoom(roomId);
        RoomXmlDescription roomDescription = GS.resourceParser.GetRoomXmlDescription(roomId);

        int addition = 0;

        // A room missing from the player's records gets only the base ResultExp. A recorded room
        // adds 0 for Beginner, rising by one per level step to 4 for Hunter.
        if (roomInfo != null)
        {
            if (roomInfo.getRoomLevel() == RoomLevel.Beginner)
                addition = 0;
            else if (roomInfo.getRoomLevel() == RoomLevel.Advanced)
                addition = 1;
            else if (roomInfo.getRoomLevel() == RoomLevel.Detective)
                addition = 2;
            else if (roomInfo.getRoomLevel() == RoomLevel.Explorer)
                addition = 3;
            else if (roomInfo.getRoomLevel() == RoomLevel.Hunter)
                addition = 4;

            return roomDescription.ResultExp + addition;
        }
        return roomDescription.ResultExp;
    }

    public static int getRewardRoomSilver(string roomId)
    {
        RoomXmlDescription roomDescription = GS.resourceParser.GetRoomXmlDescription(roomId);
        return roomDescription.ResultMoney;
    }

    public static List<InventoryObjectInfo> getDropObjectsForRoom(string roomId, RoomModeState roomModeState)
    {
        List<InventoryObjectInfo> dropList = new List<InventoryObjectInfo>();

        if (roomId != "r8")//if it is not a party room
        {
            RoomInfo roomInfo = PlayerRoomsAPI.getRoom(roomId);

            // A room missing from the player's records yields an empty list.
            if (roomInfo != null)
            {
                // An item qualifies when three tests pass: its mode is Any or the requested mode;
                // its RoomId is this room or "all", ignoring case and surrounding spaces; and its
                // Rank does not exceed the room level's numeric value.
                foreach (InventoryObjectInfo info in GS.resourceParser.CollectionsItems)
                {
                    if (info.RoomMode == RoomModeState.Any || info.RoomMode == roomModeState)
                    {
                        if (info.RoomId == roomId || info.RoomId.Trim().ToLower() == "all")
                        {
                            if (info.Rank <= (int)roomInfo.getRoomLevel())
                            {
                                dropList.Add(info);
                            }
                        }
                    }
                }

                // The result holds every qualifying item, shuffled so that only the order is
                // random.
                dropList = Utility.RandomizeList(dropList);
            }
        }
        else //if room is party room
        {
            // Makes three picks from all collection items, with no room, mode or rank filter and
            // no shuffle. Next's upper bound is exclusive and the picks are independent, so the
            // same item can appear more than once.
            for (int i = 0; i < 3; ++i)
            {
                int index = GS.rndGen.Next(0, GS.resourceParser.CollectionsItems.Count);
                dropList.Add(GS.resourceParser.CollectionsItems[index]);
            }
        }

        return dropList;
    }

    //day text, night text, day figure random picker
    public static RoomModeState getRandomRoomTimeMode()
    {
        // Next() is never negative, so the remainder is 0, 1 or 2, and each value maps to one
        // mode.
        int index = GS.rndGen.Next() % 3;

        if (index == 0)
            return RoomModeState.DayText;
        if (index == 1)
            return RoomModeState.NightText;
        if (index == 2)
            return RoomModeState.DayFigure;
        else
            return RoomModeState.DayText;
    }



    /// <summary>
    /// Returns a fixed count per stuff id: four ids need 1, one needs 10, and any other id needs 0.
    /// </summary>
    public static int getNeededStuffCountToOpenPortal(string stuffId)
    {
        if (stuffId == "S00002710")
            return 1;

        if (stuffId == "S00002711")
            return 1;

        if (stuffId == "S00002712")
            return 1;

        if (stuffId == "S00002713")
            return 1;

        if (stuffId == "S00002714")
            return 10;

        return 0;
    }

    public static int getMaxNumberDroppedObjectsForRoomLevel(RoomLevel lvl)
    {
        // Counts come from resource data keyed by room level. A missing level is logged as an
        // error and falls back to 3.
        if (GS.resourceParser.NumberGeneratedObjectsForLevel.ContainsKey(lvl))
            return GS.resourceParser.NumberGeneratedObjectsForLevel[lvl];

        Debug.LogError("not founded RoomLevel key in resources");
        return 3;
    }

    public static void updateRoomProgress()
	{
        // Experience per call shrinks as the room level rises: 25, 16, 7, 4 and 1 for Beginner
        // through Hunter. That means 4 calls for Beginner and 100 for Hunter.
        switch(PlayerRoomsAPI.getRoom(GS.GetLastRoom()).getRoomLevel())
        {
            case RoomLevel.Beginner:
                PlayerRoomsAPI.setRoomExp(GS.GetLastRoom(), PlayerRoomsAPI.getRoomExp(GS.GetLastRoom()) + 25);
                break;
            case RoomLevel.Advanced:
                PlayerRoomsAPI.setRoomExp(GS.GetLastRoom(), PlayerRoomsAPI.getRoomExp(GS.GetLastRoom()) + 16);
                break;
            case RoomLevel.Detective:
                PlayerRoomsAPI.setRoomExp(GS.GetLastRoom(), PlayerRoomsAPI.getRoomExp(GS.GetLastRoom()) + 7);
                break;
            case RoomLevel.Explorer:
                PlayerRoomsAPI.setRoomExp(GS.GetLastRoom(), PlayerRoomsAPI.getRoomExp(GS.GetLastRoom()) + 4);
                break;
            case RoomLevel.Hunter:
                PlayerRoomsAPI.setRoomExp(GS.GetLastRoom(), PlayerRoomsAPI.getRoomExp(GS.GetLastRoom()) + 1);
                break;
        }
        // On reaching 100 the experience resets to 0 and any excess is dropped: at Advanced, seven
        // calls give 112, which becomes 0 rather than 12. Room times are reset for every level
        // below Hunter, and the level is then raised in all cases.
        if(PlayerRoomsAPI.getRoomExp(GS.GetLastRoom()) >= 100)
        {
            PlayerRoomsAPI.setRoomExp(GS.GetLastRoom(), 0);
            if (PlayerRoomsAPI.getRoomLevel(GS.GetLastRoom()) != RoomLevel.Hunter)
            {
                PlayerRoomsAPI.resetRoomTime(GS.GetLastRoom());
            }
            PlayerRoomsAPI.increaseRoomLevel(GS.GetLastRoom());
        }

    }
}
