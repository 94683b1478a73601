/*
 * Defines game-state conditions that answer true or false through verify, each reading one piece
 * of state from GameState or a player API, plus ConditionFactory, which turns them into XML
 * condition elements and back. Writing picks a branch by the runtime class name and emits a
 * condition element whose type attribute names the kind, with its parameters; reading switches on
 * that type attribute and rebuilds the matching object. Both directions have to change together
 * when a kind or attribute is added, because a type string the reader does not know yields null
 * and a class the writer does not know writes nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml;

namespace Framework {
    /// <summary>
    /// Base for every condition; the subclasses here read current state on each verify call, so the
    /// result can change between calls.
    /// </summary>
    public abstract class Condition {
        public abstract bool verify();
    }

    public class LastRoomIdCondition : Condition
    {
        string room_id;

        public LastRoomIdCondition(string room_id) {
            this.room_id = room_id;
        }
        
        /// <summary>
        /// C# string == is an ordinal, case-sensitive comparison, so ids must match exactly.
        /// </summary>
        override public bool verify() {
            if (room_id ==  GameState.getLastRoomId()) { return true; }
            return false;
        }
        
        public string getRoomId() {
            return room_id;
        }
        
        override public string ToString() {
            return string.Format("last room id: {0}", room_id);
        }
    }

    public class QuestCompletedCondition : Condition
    {
        string quest_id;

        public QuestCompletedCondition(string quest_id) {
            this.quest_id = quest_id;
        }
        
        /// <summary>
        /// Delegates entirely to PlayerQuestAPI for the stored quest id at call time.
        /// </summary>
        override public bool verify() {
            return PlayerQuestAPI.questIsCompleted(quest_id); 
        }
        
        public string getQuestId() {
            return quest_id;
        }

        override public string ToString() {
            return string.Format("quest completed {0}", quest_id);
        }
    }

    public class LastRoomModeCondition : Condition
    {
        RoomModeState mode;

        public LastRoomModeCondition(RoomModeState mode) {
            this.mode = mode;
        }
        
        override public bool verify() {
            // Compares the enum value directly; the text/night/shadows strings matter only inside
            // ConditionFactory.
            if (GameState.getLastRoomMode() == mode) { return true; }
            return false;
        }

        public RoomModeState getMode() {
            return mode;
        }

        override public string ToString() {
            return string.Format("last room mode {0}", mode);
        }
    }
    
    public class LevelOfRoomGECondition : Condition
    {
        RoomLevel level;
        string room_id;

        public LevelOfRoomGECondition(string room_id, RoomLevel level) {
            this.room_id = room_id;
            this.level = level;
        }
        
        /// <summary>
        /// Passes the stored room id and level to PlayerRoomsAPI, where the greater-or-equal
        /// comparison itself happens.
        /// </summary>
        override public bool verify() {
            if (PlayerRoomsAPI.playerRoomLevelIsGreaterThanOrEqual(room_id, level)) { return true; }
            return false;
        }
        
        public RoomLevel getRoomLevel() {
            return level;
        }
        
        public string getRoomId() {
            return room_id;
        }
        
        override public string ToString() {
            return string.Format("level of room {0} >= {1}", room_id, level);
        }
    }
    
    public class MobKilledCountCondition : Condition
    {
        string mob_id;
        int count;

        public MobKilledCountCondition(string mob_id, int count) {
            this.mob_id = mob_id;
            this.count = count;
        }
        
        /// <summary>
        /// True when the kill count is a positive multiple of count, so it holds again and again:
        /// with count 5, kills 0 give false, 5 and 10 give true, 7 gives false. The zero check
        /// comes first because 0 % count is 0. count must be nonzero, since % by zero throws
        /// DivideByZeroException.
        /// </summary>
        override public bool verify() {
            if((PlayerMobsAPI.getNumberOfKilledMobs(mob_id) == 0)) { return false; }
            if(PlayerMobsAPI.getNumberOfKilledMobs(mob_id) % count == 0) { return true; }
            return false;
        }
        
        public string getMobId() {
            return mob_id;
        }
        
        public int getCount() {
            return count;
        }
        
        override public string ToString() {
            return string.Format("mobs {0} killed {1} times", mob_id, count);
        }

    }
    
    public class LastRoomAnyFromCondition : Condition
    {
        string[] roomIds;

        public LastRoomAnyFromCondition(string[] roomIds) {
            this.roomIds = roomIds;
        }
        
        /// <summary>
        /// Ordinal match against each listed id; an empty array gives false.
        /// </summary>
        override public bool verify() {
            string lastRoomId = GameState.getLastRoomId();
            foreach(var item in roomIds) {
                if (lastRoomId == item) { return true; }
            }
            return false;
        }
        
        public string[] getRoomIds() {
            return roomIds;
        }
        
        /// <summary>
        /// Each id is followed by a comma, so the text ends with one, as in "any from rooms: a,b,".
        /// </summary>
        override public string ToString() {
            string roomsStr = String.Empty;
            foreach(var item in roomIds) {
                roomsStr += item + ",";
            }
            return string.Format("any from rooms: {0}", roomsStr);
        }

    }
    
    public class LastChargedCollectionIdCondition : Condition
    {
        string collectionId;

        public LastChargedCollectionIdCondition(string collectionId) {
            this.collectionId = collectionId;
        }
        
        override public bool verify() {
            if (GameState.getLastChargedCollectionId() == collectionId) { return true; }
            return false;
        }
        
        public string getCollectionId() {
            return collectionId;
        }
        
        override public string ToString() {
            return string.Format("last charged collection: {0}", collectionId);
        }

    }
    
    public class LastUnlockedRoomCondition : Condition
    {
        string roomId;

        public LastUnlockedRoomCondition(string roomId) {
            this.roomId = roomId;
        }
        
        /// <summary>
        /// Also true when PlayerRoomsAPI.containRoom reports the room, so it stays true after
        /// another room becomes the last unlocked one.
        /// </summary>
        override public bool verify() {
            if (GameState.getLastUnlockedRoomId() == roomId) { return true; }
            if (PlayerRoomsAPI.containRoom(roomId)) { return true; }
            return false;
        }
        
        public string getRoomId() {
            return roomId;
        }
        
        override public string ToString() {
            return string.Format("last unlocked room {0}", roomId);
        }
    }
    
    public class PlayerLevelGECondition : Condition
    {
        int playerLevel;

        public PlayerLevelGECondition(int level) {
            this.playerLevel = level;
        }
        
        /// <summary>
        /// Inclusive bound: with playerLevel 10, a GS.Player.GetLevel() result of 9 gives false and
        /// 10 gives true.
        /// </summary>
        override public bool verify() {
            if(GS.Player.GetLevel() >= playerLevel) { return true; }
            return false;
        }
        
        public int getPlayerLevel() {
            return playerLevel;
        }
        
        override public string ToString() {
            return string.Format("player level >= {0}", playerLevel);
        }
    }
    
    public class PortalIsOpenedCondition : Condition
    {
        bool isOpened;

        public PortalIsOpenedCondition(bool opened) {
            isOpened = opened;
        }
        
        /// <summary>
        /// Matches the expected state rather than openness alone, so a condition built with false
        /// verifies only while the portal is closed.
        /// </summary>
        override public bool verify() {
            if (GameState.getPortalOpened() == isOpened) { return true; }
            return false;
        }
        
        override public string ToString() {
            return string.Format("portal opened: {0}", isOpened);
        }
        
        public bool getOpened() {
            return isOpened;
        }
    }
    
    
    /// <summary>
    /// Converts conditions to and from XML condition elements; the type strings used here are the
    /// format that writer and reader share.
    /// </summary>
    public class ConditionFactory
    {
        public static void writeConditionToXml(XmlWriter writer, Condition condition) {
            // Dispatch uses the simple runtime class name, so a subclass of any condition below
            // has a different name, matches no branch and is only logged.
            string condClassName = condition.GetType().Name;
            
            // Writes, for example, a condition element with type "mob_killed_count", a mob_id and
            // count "5"; every branch closes its element and returns, so one element is written
            // per call.
            if (condClassName == "MobKilledCountCondition") {
                MobKilledCountCondition cond = (MobKilledCountCondition)condition;
                
                writer.WriteStartElement("condition");
                writer.WriteAttributeString("type", "mob_killed_count");
                writer.WriteAttributeString("mob_id", cond.getMobId());
                writer.WriteAttributeString("count", cond.getCount().ToString());
                writer.WriteEndElement();
                return;
            }
            
            if (condClassName == "QuestCompletedCondition") {
                QuestCompletedCondition cond = (QuestCompletedCondition)condition;

                writer.WriteStartElement("condition");
                writer.WriteAttributeString("type", "quest_completed");
                writer.WriteAttributeString("quest_id", cond.getQuestId());
                writer.WriteEndElement();
                return;
            }
            
            if (condClassName == "LevelOfRoomGECondition") {
                LevelOfRoomGECondition cond = (LevelOfRoomGECondition)condition;

                writer.WriteStartElement("condition");
                writer.WriteAttributeString("type", "level_of_room_ge");
                writer.WriteAttributeString("room_id", cond.getRoomId());
                // The enum name from ToString is what Enum.Parse in the reader turns back into the
                // same value.
                writer.WriteAttributeString("level", cond.getRoomLevel().ToString());
                writer.WriteEndElement();
                return;
            }
            
            if (condClassName == "LastRoomIdCondition") {
                LastRoomIdCondition cond = (LastRoomIdCondition)condition;

                writer.WriteStartElement("condition");
                writer.WriteAttributeString("type", "last_room_id");
                writer.WriteAttributeString("room_id", cond.getRoomId());
                writer.WriteEndElement();
                return;
            }
            
            if (condClassName == "LastRoomModeCondition") {
                LastRoomModeCondition cond = (LastRoomModeCondition)condition;
                
                writer.WriteStartElement("condition");
                writer.WriteAttributeString("type", "last_room_mode");
                // The mode is written through the text/night/shadows mapping rather than as the
                // enum name.
                writer.WriteAttributeString("mode", getStringFromRoomModeState(cond.getMode()));
                writer.WriteEndElement();
                return;
            }
            
            if (condClassName == "LastRoomAnyFromCondition") {
                LastRoomAnyFromCondition cond = (LastRoomAnyFromCondition)condition;
                
                writer.WriteStartElement("condition");
                writer.WriteAttributeString("type", "last_room_any_from");
                // Room ids go into child room_id elements so any number of them can be stored; an
                // empty array writes an element with only the type attribute.
                foreach (var roomId in cond.getRoomIds()) {
                    writer.WriteElementString("room_id", roomId);
                }
                writer.WriteEndElement();
                return;
            }
            
            if (condClassName == "LastChargedCollectionIdCondition") {
                LastChargedCollectionIdCondition cond = (LastChargedCollectionIdCondition)condition;

                writer.WriteStartElement("condition");
                writer.WriteAttributeString("type", "last_charged_collection");
                writer.WriteAttributeString("collection_id", cond.getCollectionId());
                writer.WriteEndElement();
                return;
            }
            
            if (condClassName == "LastUnlockedRoomCondition") {
                LastUnlockedRoomCondition cond = (LastUnlockedRoomCondition)condition;

                writer.WriteStartElement("condition");
                writer.WriteAttributeString("type", "last_unlocked_room");
                writer.WriteAttributeString("room_id", cond.getRoomId());
                writer.WriteEndElement();
                return;
            }
            
            if (condClassName == "PlayerLevelGECondition") {
                PlayerLevelGECondition cond = (PlayerLevelGECondition)condition;
                writer.WriteStartElement("condition");
                writer.WriteAttributeString("type", "player_level_ge");
                writer.WriteAttributeString("level", cond.getPlayerLevel().ToString());
                writer.WriteEndElement();
                
                return;
            }
            
            if (condClassName == "PortalIsOpenedCondition") {
                PortalIsOpenedCondition cond = (PortalIsOpenedCondition)condition;
                
                writer.WriteStartElement("condition");
                writer.WriteAttributeString("type", "portal_is_opened");
                // bool.ToString gives "True" or "False", and Boolean.Parse in the reader accepts
                // either case, so the value round-trips.
                writer.WriteAttributeString("value", cond.getOpened().ToString());
                writer.WriteEndElement();
                return;
            }

            // Reached only for a class without a branch above; nothing is written to the writer in
            // that case.
            Debug.LogError("Not found condition with name: " + condClassName);
        }
        
        public static Condition getConditionFromXmlNode(XmlNode conditionNode) {
            // Indexing a missing attribute gives null, so an absent type or parameter attribute
            // throws NullReferenceException on .Value instead of reaching the error log at the
            // end.
            string type = conditionNode.Attributes["type"].Value;
            
            if (type == "mob_killed_count") {
                string mobId = conditionNode.Attributes["mob_id"].Value;
                // Int32.Parse throws FormatException for non-numeric text and OverflowException
                // outside the int range.
                int count = Int32.Parse(conditionNode.Attributes["count"].Value);
                return new MobKilledCountCondition(mobId, count);
            }
            
            if (type == "quest_completed") {
                string quest_id = conditionNode.Attributes["quest_id"].Value;
                return new QuestCompletedCondition(quest_id);
            }
            
            if (type == "level_of_room_ge") {
                string room_id = conditionNode.Attributes["room_id"].Value;
                // Enum.Parse here is case-sensitive and throws ArgumentException for a name that
                // is not a RoomLevel member.
                RoomLevel level = (RoomLevel)Enum.Parse(typeof(RoomLevel), 
                    conditionNode.Attributes["level"].Value);
                return new LevelOfRoomGECondition(room_id, level);
            }
            
            if (type == "last_room_id") {
                string room_id = conditionNode.Attributes["room_id"].Value;
                return new LastRoomIdCondition(room_id);
            }
            
            if (type == "last_room_mode") {
                string modeStr = conditionNode.Attributes["mode"].Value;
                return new LastRoomModeCondition(getRoomModeStateFromString(modeStr));
            }
            
            if (type == "last_room_any_from") {
                List<string> roomIds = new List<string>();
                // Only direct children named room_id are collected, trimmed of surrounding
                // whitespace; other children are ignored, and no matching children give an empty
                // array.
                foreach (XmlNode childNode in conditionNode.ChildNodes) {
                    if (childNode.Name == "room_id") {
                        roomIds.Add(childNode.InnerText.Trim());
                    }
                }
                return new LastRoomAnyFromCondition(roomIds.ToArray());
            }
            
            if (type == "last_charged_collection") {
                string collection_id = conditionNode.Attributes["collection_id"].Value;
                return new LastChargedCollectionIdCondition(collection_id);
            }
            
            if (type == "last_unlocked_room") {
                string room_id = conditionNode.Attributes["room_id"].Value;
                return new LastUnlockedRoomCondition(room_id);
            }
            
            if (type == "player_level_ge") {
                int lvl = Int32.Parse(conditionNode.Attributes["level"].Value);
                return new PlayerLevelGECondition(lvl);
            }
            
            if (type == "portal_is_opened") {
                bool isOpened = Boolean.Parse(conditionNode.Attributes["value"].Value);
                return new PortalIsOpenedCondition(isOpened);
            }
            
            // Unknown type strings are logged and return null, so callers must check the result
            // before calling verify.
            Debug.LogError(string.Format("Condition with type: {0} not founded", type));
            return null;
        }

        /// <summary>
        /// Inverse of getStringFromRoomModeState: "text" maps to DayText, "night" to NightText and
        /// "shadows" to DayFigure, with exact, case-sensitive comparison.
        /// </summary>
        private static RoomModeState getRoomModeStateFromString(string modeStr) {
            if (modeStr == "text"  ) {
                return RoomModeState.DayText;
            }

            if (modeStr == "night" ) {
                return RoomModeState.NightText;
            }

            if (modeStr == "shadows" ) {
                return RoomModeState.DayFigure;
            }

            // Invalid strings are logged and fall back to DayText, so loading continues with a
            // default mode.
            Debug.LogError(string.Format("Room mode string {0} invalid", modeStr));
            return RoomModeState.DayText;
        }
        
        /// <summary>
        /// Any RoomModeState without a case falls through to "text" without logging, and would read
        /// back as DayText.
        /// </summary>
        private static  string getStringFromRoomModeState(RoomModeState state) {
            switch(state) {
                case RoomModeState.DayText: {
                    return "text";
                }
                case RoomModeState.NightText : {
                    return "night";
                }
                case RoomModeState.DayFigure: {
                    return "shadows";
                }
            }
            return "text";
        }
        
        
    }
}
