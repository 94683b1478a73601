/*
 * Holds one quest's texts, owner, icon, appearance probability, start and complete conditions and
 * rewards. Quests are built from XML through getFromXmlNode, or from GenericQuestData, which also
 * gets a fresh GUID id; writeGenericQuestToXml writes the same element layout back out. During
 * play, verifyToStart and verifyToComplete check every condition, processRewards runs each reward,
 * and the owner name chooses which UI panel prefab to use. Text getters translate through
 * Localizator except for generic quests, whose texts are stored already written out.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Framework {
	public class Quest {
		private string id;
		private string name;
		private string start_text;
		private string task_text;
		private string end_text;
		private string icon_path;
		private QuestType quest_type;
		private string owner;
		/// <summary>
		/// Probability in the 0..1 range, taken from the percentage given to the constructor.
		/// </summary>
		private float prob;
		private List<Condition> start_conditions;
		private List<Condition> complete_conditions;
		private List<Reward> rewards;
		/// <summary>
		/// Cache filled on first call to getIconPrefab.
		/// </summary>
		private GameObject icon_prefab;
		public Quest(string id, string name, string start_text, string task_text, string end_text, string icon_path, QuestType quest_type, string owner, int iprob, List<Condition> start_conditions, List<Condition> complete_conditions, List<Reward> rewards) {
			this.id = id;
			this.name = name;
			this.start_text = start_text;
			this.end_text = end_text;
			this.task_text = task_text;
			this.icon_path = icon_path;
			this.quest_type = quest_type;
			this.owner = owner;
			// Turns a percentage into a fraction: 75 becomes 0.75 and 100 becomes 1.
			this.prob = (float)iprob / 100f;
			this.start_conditions = start_conditions;
			this.complete_conditions = complete_conditions;
			this.rewards = rewards;
		}
		public override string ToString() {
			System.Text.StringBuilder str = new System.Text.StringBuilder();
			str.AppendLine(string.Format("(id, name, icon_path, quest_type, owner, prob) = ({0}, {1}, {2}, {3}, {4}, {5})", this.id,
			                               this.name, this.icon_path, this.quest_type, this.owner, this.prob));
			str.AppendLine(string.Format("start: {0}", this.start_text));
			str.AppendLine(string.Format("task: {0}", this.task_text));
			str.AppendLine(string.Format("end: {0}", this.end_text));
			str.AppendLine("start conditions: ");
			foreach(Condition c in start_conditions) {
				str.AppendLine(string.Format("    =>{0}", c));
			}
			str.AppendLine("complete conditions: ");
			foreach(Condition c in complete_conditions) {
				str.AppendLine(string.Format("     =>{0}", c));
			}
			str.AppendLine("rewards: ");
			foreach(Reward rew in rewards) {
				str.AppendLine(string.Format("     =>{0}", rew));
			}
			return str.ToString();
		}
		/// <summary>
		/// Returns the part after the last '/': "Icons/quests/key" gives "key"; with no '/',
		/// LastIndexOf returns -1 and the whole path comes back.
		/// </summary>
		public string getIconName() {
			int pos = icon_path.LastIndexOf('/');
			return icon_path.Substring(pos + 1);
		}
		/// <summary>
		/// Each known owner name maps to its own panel prefab; any other owner is logged and gives
		/// null.
		/// </summary>
		public GameObject getInfoPanelPrefab() {
			if(owner == "Richard") {
				return PrefabsHolder.GetRichardPrefab();
			} else if(owner == "Emma") {
				return PrefabsHolder.GetEmmaPrefab();
			} else if( owner == "LHildegard") {
				return PrefabsHolder.GetLHildegardPrefab();
			} else if (owner == "Hacklberry") {
				return PrefabsHolder.GetHacklberryPrefab();
			} else if (owner == "Librarian") {
				return PrefabsHolder.GetLibrarianPrefab();
			} else if(owner == "James") {
				return PrefabsHolder.GetJamesPrefab();
			} else if (owner == "Sheila") {
				return PrefabsHolder.getSheilaPrefab ();
			}
			Debug.LogError(string.Format("Info prefab for owner {0} not founded", owner));
			return null;
		}
		/// <summary>
		/// Same owner mapping as getInfoPanelPrefab, but returns the prefabs for the reward panel.
		/// </summary>
		public GameObject getRewardPanelPrefab() {
			if(owner == "Richard") {
				return PrefabsHolder.GetRichardPrefabTaken();
			} else if(owner == "Emma") {
				return PrefabsHolder.GetEmmaPrefabTaken();
			} else if(owner == "LHildegard") {
				return PrefabsHolder.GetLHildegardPrefabTaken();
			} else if(owner == "Hacklberry") {
				return PrefabsHolder.GetHacklberryPrefabTaken();
			} else if (owner == "Librarian") {
				return PrefabsHolder.GetLibrarianPrefabTaken();
			} else if (owner == "James") {
				return PrefabsHolder.GetJamesPrefabTaken();
			} else if (owner == "Sheila") {
				return PrefabsHolder.getSheilaPrefabTaken ();
			}
			Debug.LogError(string.Format("Rewarded prefab for owner {0} not founded", owner));
			return null;
		}
		/// <summary>
		/// Places the icon in the scene and makes sure it has a BoxCollider and a QuestObject
		/// before animating it. The QuestObject is set up with the quest that PlayerQuestAPI
		/// returns for this id.
		/// </summary>
		public void emitQuestIcon(Vector3 position) {
			GameObject temp_prefab = getIconPrefab();
			if(temp_prefab) {
				GameObject go = GameObject.Instantiate(temp_prefab, position, Quaternion.identity) as GameObject;
				BoxCollider b	= go.GetComponent<BoxCollider>();
				if(!b) {
					go.AddComponent<BoxCollider>();
				}
				QuestObject qo = go.GetComponent<QuestObject>();
				if(!qo) {
					qo = go.AddComponent<QuestObject>();
				}
				if(qo) {
					qo.Setup(PlayerQuestAPI.getQuest(id));
				}
				AnimationController.Instance.animateQuestObject(go);
			} else {
				Debug.LogError(" Not founded object for quest is " + id);
			}
		}
		/// <summary>
		/// Only the first Silver reward is counted; a quest with no Silver reward gives 0.
		/// </summary>
		public int getSilverRewardCount() {
			foreach (Reward rew in rewards) {
				if(rew.getRewardType() == RewardType.Silver) {
					return ((SilverReward)rew).getCount();
				}
			}
			return 0;
		}
		/// <summary>
		/// As with silver, only the first Exp reward counts, and none gives 0.
		/// </summary>
		public int getExpRewardCount() {
			foreach (Reward rew in rewards) {
				if(rew.getRewardType() == RewardType.Exp) {
					return ((ExpReward)rew).getCount();
				}
			}
			return 0;
		}

		/// <summary>
		/// Resources.Load runs only while the cache is empty. If the load fails the field stays
		/// empty, so the next call tries again.
		/// </summary>
		public GameObject getIconPrefab() {
			if(!icon_prefab) {
				icon_prefab = (GameObject)Resources.Load(icon_path, typeof(GameObject));
			}
			return icon_prefab;
		}
		
		public float getProb() {
			return prob;
		}
		
		public string getId() {
			return id;
		}
		public QuestType getQuestType() {
			return quest_type;
		}
		public List<Condition> getCompleteConditions() {
			return complete_conditions;
		}
		
		/// <summary>
		/// Every start condition must pass, checking stops at the first failure, and an empty list
		/// passes.
		/// </summary>
		public bool verifyToStart() {
			bool res = true;
			foreach (Condition c in start_conditions) {
				if(!c.verify()) {
					res = false;
					break;
				}
			}
			return res;
		}

		/// <summary>
		/// Same rule as verifyToStart, applied to the completion conditions.
		/// </summary>
		public bool verifyToComplete() {
			bool res = true;
			foreach (Condition c in complete_conditions) {
				if(!c.verify()) {
					res = false;
					break;
				}
			}
			return res;
		}

		public void processRewards() {
			foreach(Reward rew in rewards) {
				rew.process();
			}
		}
		
		/// <summary>
		/// Non-generic quests store localization keys. Generic quests already hold the final name
		/// taken from the generated item.
		/// </summary>
		public string getName() {
			if(this.quest_type != QuestType.generic) {
				return Localizator.getText(name);
			}
			return name;
		}
		public string getStartText() {
			if(this.quest_type != QuestType.generic) {
				return Localizator.getText(start_text);
			}
			return start_text;
		}
		public string getTaskText() {
			if(this.quest_type != QuestType.generic) {
				return Localizator.getText(task_text);
			}
			return task_text;
		}
		public string getEndText() {
			if(this.quest_type != QuestType.generic) {
				return Localizator.getText(end_text);
			}
			return end_text;
		}

		/// <summary>
		/// Returns the first MobKilledCountCondition among the completion conditions, or null if
		/// there is none.
		/// </summary>
		public Framework.MobKilledCountCondition getModKilledCountCompleteCondition() {
			foreach(Condition c  in complete_conditions) {
				if(c is MobKilledCountCondition) {
					return (MobKilledCountCondition)c;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns null when data.generate() reports failure. Otherwise the id is a new GUID, the
		/// name is the localized name of the generated item, and the probability comes from
		/// GamePlay rather than from the data.
		/// </summary>
		public static Quest getQuestFromGenericData(GenericQuestData data) {
			if(data.generate()) {
				return new Quest(
					System.Guid.NewGuid().ToString(),
					GS.resourceParser.GetObjectInfoForPrefabId(data.getGenItemId()).getNameLoc(),
					data.getGenStartText(),
					data.getGenTaskText(),
					data.getGenEndText(),
					data.getGenItemPath(),
					QuestType.generic,
					data.getGenOwner(),
					GamePlay.getProbabilityForGenericquest(),
					data.getGenStartConditions(),
					data.getGenCompleteConditions(),
					data.getGenRewards()
				);
			}
			return null;
		}

		/// <summary>
		/// Writes the same layout that getFromXmlNode reads. The prob attribute is always the
		/// constant 100, so a quest read back from this XML has probability 1.
		/// </summary>
		public static void writeGenericQuestToXml(XmlWriter writer, Quest quest) {
			writer.WriteStartElement("quest");
			writer.WriteAttributeString("id", quest.id);
			writer.WriteAttributeString("type", quest.quest_type.ToString());
			writer.WriteAttributeString("icon_path", quest.icon_path);
			writer.WriteAttributeString("quest_owner", quest.owner);
			writer.WriteAttributeString("prob", 100.ToString());
			writer.WriteElementString("name", quest.name);
			writer.WriteElementString("start_text", quest.start_text);
			writer.WriteElementString("task_text", quest.task_text);
			writer.WriteElementString("end_text", quest.end_text);
			writer.WriteStartElement("start_conditions");
			foreach (Condition c in quest.start_conditions) {
				ConditionFactory.writeConditionToXml(writer, c);
			}
			writer.WriteEndElement();
			writer.WriteStartElement("complete_conditions");
			foreach (Condition c in quest.complete_conditions) {
				ConditionFactory.writeConditionToXml(writer, c);
			}
			writer.WriteEndElement();
			writer.WriteStartElement("rewards");
			foreach (Reward r in quest.rewards) {
				RewardFactory.writeRewardToXml(writer, r);
			}
			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		/// <summary>
		/// All four attributes plus prob are required: a missing one makes the indexer return null
		/// and .Value throws, and an unknown type makes Enum.Parse throw. Missing child elements
		/// leave empty texts or empty lists.
		/// </summary>
		public static Quest getFromXmlNode(XmlNode questNode) {
			string id = questNode.Attributes["id"].Value;
			QuestType type = (QuestType)Enum.Parse(typeof(QuestType), questNode.Attributes["type"].Value);
			string icon_path = questNode.Attributes["icon_path"].Value;
			string quest_owner = questNode.Attributes["quest_owner"].Value;
			int prob = Int32.Parse(questNode.Attributes["prob"].Value);
			string name = string.Empty;
			string start_text = string.Empty;
			string task_text = string.Empty;
			string end_text = string.Empty;
			List<Condition> start_conditions = new List<Condition>();
			List<Condition> comlete_conditions = new List<Condition>();	
			List<Reward> rewards = new List<Reward>();
			// Children are matched by name in any order; if a text element appears twice, the
			// later one wins.
			foreach(XmlNode childNode in questNode.ChildNodes) {
				if(childNode.Name == "name") {
					name = childNode.InnerText;
				}
				if(childNode.Name == "start_text") {
					start_text = childNode.InnerText;
				}
				if(childNode.Name == "task_text") {
					task_text = childNode.InnerText;
				}
				if (childNode.Name == "end_text") {
					end_text = childNode.InnerText;
				}

				if(childNode.Name == "start_conditions") {
					foreach (XmlNode cNode in childNode.ChildNodes) {
						// Only children named "condition" are read, and any other node inside the
						// section, such as a comment, is skipped.
						if(cNode.Name == "condition") {
							start_conditions.Add(ConditionFactory.getConditionFromXmlNode(cNode));
						}
					}
				}
				if(childNode.Name == "complete_conditions") {
					foreach (XmlNode cNode in childNode.ChildNodes) {
						if(cNode.Name == "condition") {
							comlete_conditions.Add(ConditionFactory.getConditionFromXmlNode(cNode));
						}
					}
				}
				if(childNode.Name == "rewards") {
					foreach (XmlNode rNode in childNode.ChildNodes) {
						if(rNode.Name == "reward") {
							rewards.Add(RewardFactory.getRewardFromXmlNode(rNode));
						}
					}
				}
			}
			Quest q = new Quest(id, name, start_text, task_text, end_text, icon_path, type, quest_owner, prob, start_conditions, comlete_conditions, rewards);
			return q;
		}




	}
}
