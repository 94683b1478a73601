/*
 * Converts quest rewards to and from XML "reward" elements whose type attribute is one of exp,
 * silver, item or stuff_item. Reading and writing use the same attribute names, so a reward
 * written here reads back as the same kind with the same count or id.
 */
using UnityEngine;
using System.Xml;

namespace Framework {
	public class RewardFactory {
		public RewardFactory () {}

		/// <summary>
		/// Unknown type strings are logged and give null; a missing or non-numeric count throws
		/// from the attribute lookup or int.Parse.
		/// </summary>
		public static Reward getRewardFromXmlNode(XmlNode rewardNode) {
			string type = rewardNode.Attributes["type"].Value;
			if(type == "exp") {
				int count = int.Parse(rewardNode.Attributes["count"].Value);
				return new ExpReward(count);
			}
			if(type == "silver") {
				int count = int.Parse(rewardNode.Attributes["count"].Value);
				return new SilverReward(count);
			}
			if(type == "item") {
				string id = rewardNode.Attributes["id"].Value;
				int count = int.Parse(rewardNode.Attributes["count"].Value);
				return new ItemReward(id, count);
			}
			if(type == "stuff_item") {
				string id = rewardNode.Attributes["id"].Value;
				return new StuffReward(id);
			}
			Debug.LogError(string.Format("Reward of type {0} not founded", type));
			return null;
		}

		/// <summary>
		/// Picks the format by the reward's runtime class name. A Reward of any other class,
		/// including a subclass of these four, writes nothing.
		/// </summary>
		public static void writeRewardToXml(XmlWriter writer, Reward reward) {
			string type = reward.GetType().Name;
			if (type == "ExpReward") {
				ExpReward r = (ExpReward)reward;
				writer.WriteStartElement("reward");
				writer.WriteAttributeString("type", "exp");
				writer.WriteAttributeString("count", r.getCount().ToString());
				writer.WriteEndElement();
			}
			if (type == "SilverReward") {
				SilverReward r = (SilverReward)reward;
				writer.WriteStartElement("reward");
				writer.WriteAttributeString("type", "silver");
				writer.WriteAttributeString("count", r.getCount().ToString());
				writer.WriteEndElement();
			}
			if(type == "ItemReward") {
				ItemReward r = (ItemReward)reward;
				writer.WriteStartElement("reward");
				writer.WriteAttributeString("type", "item");
				writer.WriteAttributeString("id", r.getItemId());
				writer.WriteAttributeString("count", r.getCount().ToString());
				writer.WriteEndElement();
			}
			// Stuff rewards carry only an id, so no count attribute is written.
			if(type == "StuffReward") {
				StuffReward r = (StuffReward)reward;
				writer.WriteStartElement("reward");
				writer.WriteAttributeString("type", "stuff_item");
				writer.WriteAttributeString("id", r.getId());
				writer.WriteEndElement();
			}
		}
		
	}
}
