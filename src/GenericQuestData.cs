/*
 * Builds one randomly filled generic quest from a text template read from XML. getDataFromXmlNode
 * parses the minimum player level and the start, task and end text keys into a private
 * constructor. generate() then picks an item from every item tier the player's level unlocks, and
 * a room from the player's room manager. It puts their localized names into the localized texts
 * and stores the results in the gen* fields, which the getters return. Those fields stay unset
 * until a generate() call returns true, so callers must check its result before reading them.
 */
namespace Framework {
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using UnityEngine;
    
    public class GenericQuestData {
        /// <summary>
        /// Quests built from this template start only when the player's level is at least this
        /// value; generate() wraps it in a PlayerLevelGECondition.
        /// </summary>
        private int minPlayerLevel;
        /// <summary>
        /// startText, taskText and endText hold text keys from the XML, not display text;
        /// generate() passes them through Localizator.getText before substituting placeholders.
        /// </summary>
        private string startText;
        private string taskText;
        private string endText;
        /// <summary>
        /// Rebuilt by createItemsList on every generate() call, so it always reflects the player's
        /// current level.
        /// </summary>
        private List<String> itemIds;
        private String genItemId;
        private String genStartText;
        private String genTaskText;
        private String genEndText;
        private List<Condition> genStartConditions;
        private List<Condition> genCompleteConditions;
        private String genItemPath;
        private String genOwner;
        private List<Reward> genRewards;

        private GenericQuestData(int minPlayerLevel, string startText, string taskText, string endText) {
            this.minPlayerLevel = minPlayerLevel;
            this.startText = startText;
            this.taskText = taskText;
            this.endText = endText;
        }

        public int getMinPlayerLevel() {
            return minPlayerLevel;
        }

        /// <summary>
        /// Returns false and leaves every gen* field unchanged when no item tier is unlocked. On
        /// success it overwrites all the gen* fields, so calling it again rerolls the whole quest.
        /// The room list must be non-empty, because the modulo on the room count would otherwise
        /// divide by zero.
        /// </summary>
        public bool generate() {
            createItemsList();
            if (itemIds.Count > 0) {
                // Picks an index by the remainder of the random value: with 3 item ids and Next()
                // returning 7, 7 % 3 = 1 selects the second id. An id listed in two unlocked tiers
                // appears twice in the list and is picked more often.
                String itemId = itemIds[GS.rndGen.Next() % itemIds.Count];
                List<String> rooms = GS.Player.getRoomManager().getRoomIds();
                String roomId = rooms[GS.rndGen.Next() % rooms.Count];
                
                InventoryObjectInfo invObjInfo = GS.resourceParser.GetObjectInfoForPrefabId(itemId);
                String itemName = invObjInfo.getNameLoc();
                
                RoomXmlDescription room = GS.resourceParser.GetRoomXmlDescription(roomId);
                String roomName = room.getNameLoc();
                
                // The placeholders %item% and %room% in the localized texts are replaced with the
                // localized item and room names.
                Dictionary<string, string> vars = new Dictionary<string, string>();
                vars.Add("%item%", itemName);
                vars.Add("%room%", roomName);
                
                String startText = replaceVars(Localizator.getText(this.startText), vars);
                String taskText = replaceVars(Localizator.getText(this.taskText), vars);
                String endText = replaceVars(Localizator.getText(this.endText), vars);
                
                this.genItemId = itemId;
                this.genStartText = startText;
                this.genTaskText = taskText;
                this.genEndText = endText;
                this.genStartConditions = new List<Condition>() {new PlayerLevelGECondition(minPlayerLevel)};
                // Completion is tied to the randomly chosen room id, while the reward list below
                // is tied to the chosen item id.
                this.genCompleteConditions = new List<Condition>() {new LastRoomIdCondition(roomId)};
                this.genItemPath = "Items/" + genItemId;
                this.genOwner = getRandomOwner();
                // Gives one of the chosen item, plus silver and experience amounts taken from
                // GamePlay for generic quests.
                this.genRewards = new List<Reward>() {new ItemReward(genItemId, 1), new SilverReward(GamePlay.getSilverRewardForGenericQuest()), new ExpReward(GamePlay.getExpRewardForGenericQuest())};

                return true;
            }
            return false;
        }

        /// <summary>
        /// Collects the items of every tier whose minimum level is at or below the player's current
        /// level, so higher levels see the lower tiers' items too. If no tier qualifies, the list
        /// is empty and generate() fails.
        /// </summary>
        private void createItemsList() {
            itemIds = new List<String>();
            foreach (GenericQuestItems items in GS.resourceParser.getGenericQuestItems()) {
                if (items.getMinPlayerLevel() <= GS.Player.GetLevel()) {
                    itemIds.AddRange(items.getItems());
                }
            }
        }

        /// <summary>
        /// Applies each replacement to the result of the previous one, so every occurrence of every
        /// key is replaced. For example, "Find %item% in %room%" with item "Sword" and room "Hall"
        /// becomes "Find Sword in Hall".
        /// </summary>
        private String replaceVars(string source, Dictionary<string, string> vars) {
            foreach(KeyValuePair<string, string> item in vars) {
                source = source.Replace(item.Key, item.Value);
            }

            return source;
        }

        private String getItemsForCurrentLevel() {
            return String.Empty;
        }

        public string getGenItemId() {
            return genItemId;
        }

        public string getGenStartText() {
            return genStartText;
        }

        public string getGenTaskText() {
            return genTaskText;
        }

        public string getGenEndText() {
            return genEndText;
        }

        public List<Condition> getGenStartConditions() {
            return genStartConditions;
        }

        public List<Condition> getGenCompleteConditions() {
            return genCompleteConditions;
        }

        public string getGenItemPath() {
            return genItemPath;
        }

        public string getGenOwner() {
            return genOwner;
        }

        public List<Reward> getGenRewards() {
            return genRewards;
        }

        /// <summary>
        /// int.Parse throws if min_player_level is missing or not an integer. A child whose name is
        /// start, task or end must carry a text attribute, or reading it throws. A text whose child
        /// is absent stays String.Empty. If a child name repeats, the last one wins.
        /// </summary>
        public static GenericQuestData getDataFromXmlNode(XmlNode stubNode) {
            int minPlayerLevel = int.Parse(stubNode.Attributes["min_player_level"].Value);
            String startText = String.Empty;
            String taskText = String.Empty;
            String endText = String.Empty;
            foreach (XmlNode node in stubNode.ChildNodes) {
                if (node.Name == "start") {
                    startText = node.Attributes["text"].Value;
                }
                if (node.Name == "task") {
                    taskText = node.Attributes["text"].Value;
                }
                if (node.Name == "end") {
                    endText = node.Attributes["text"].Value;
                }
            }

            return new GenericQuestData(minPlayerLevel, startText, taskText, endText);
        }

        /// <summary>
        /// Each call picks a fresh random owner from the fixed names by taking the remainder of the
        /// random value, as with the item and room choices.
        /// </summary>
        private String getRandomOwner() {
            String[] owners = {
                "Richard",
                "Emma",
                "LHildegard",
                "Hacklberry",
                "Librarian",
                "James"
            };
            return owners[GS.rndGen.Next() % owners.Length];
        }
    }
}
