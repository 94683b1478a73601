/*
 * Reward kinds that quests hand out once their completion conditions pass. Each subclass sets
 * rewardType in its constructor, and that value is what Quest's count lookups use to pick rewards
 * before casting. process() plays the reward in the scene: silver and experience start particle
 * effects, while item and stuff rewards create objects that the player then picks up.
 */
using System;
using UnityEngine;

namespace Framework {
	public abstract class Reward {
		/// <summary>
		/// Set by each subclass constructor; the base class never assigns it.
		/// </summary>
		protected RewardType rewardType;

		abstract public void process();

		protected Reward(){}

		public RewardType getRewardType() {
			return rewardType;
		}

	}

	public class SilverReward : Reward {
		private int count;
		public SilverReward(int count) {
			this.count = count;
			this.rewardType = RewardType.Silver;
		}
		public override void process ()
		{
			// The effect starts at a fixed point in front of the scene, gets the amount as count,
			// and is passed 5 as its last argument.
			EffectsController.GetSingleton().EmitMoney(new Vector3(0f, 0f, -50f), this.count, 5f);
		}

		public int getCount() {
			return this.count;
		}
		public override string ToString ()
		{
			return string.Format("silver reward: {0}", this.count);
		}
	}

	public class ExpReward : Reward {
		private int count;
		public ExpReward(int count) {
			this.count = count;
			this.rewardType = RewardType.Exp;
		}
		public override void process ()
		{
			EffectsController.GetSingleton().EmitExp(new Vector3(0f, 0f, -50f), this.count, 5f);
		}

		public int getCount() {
			return this.count;
		}
		public override string ToString ()
		{
			return string.Format("exp reward {0}", this.count);
		}
	}

	public class ItemReward : Reward {
		private string itemId;
	    private int count;

		public ItemReward(string itemId, int count) {
			this.itemId = itemId;
			this.count = count;
			rewardType = RewardType.Item;
		}

		public string getItemId() {
			return this.itemId;
		}
	    public int getCount() {
	        return this.count;
	    }
		/// <summary>
		/// Loads the item prefab from Resources/Items using the trimmed id and adds a GUID to the
		/// clone's name so each drop is unique. It makes sure the clone has the collection,
		/// collider and tap components, then sends it along an arc. When the animation ends, the
		/// CollectionObject is started with the item's object info.
		/// </summary>
		public override void process ()
		{
			GameObject itemObject = (GameObject)Resources.Load("Items/" + this.itemId.Trim(), typeof(GameObject));
			GameObject itemGo = GameObject.Instantiate(itemObject, new Vector3(0f, 0f, -50f), Quaternion.identity) as GameObject;
			itemGo.name += System.Guid.NewGuid().ToString();
			CollectionObject co = itemGo.GetComponent<CollectionObject>();
			if(!co) {
				co = itemGo.AddComponent<CollectionObject>();
			}
			SpriteBase sb = itemGo.GetComponent<SpriteBase>();
			BoxCollider collider = itemGo.GetComponent<BoxCollider>();
			if(!collider) {
				collider = itemGo.AddComponent<BoxCollider>();
				// The collider is twice the sprite's width and height, which needs a SpriteBase on
				// the prefab.
				collider.size = new Vector3(sb.width * 2, sb.height * 2, 0f);
			}
			TapReceiver tap = itemGo.GetComponent<TapReceiver>();
			if(!tap) {
				tap = itemGo.AddComponent<TapReceiver>();
			}
			// Landing spot is a random offset from Utility.GetRandomInRange2d(-300, 300), with a
			// further -100..100 offset added in GenerateAnimPositionsForGeneratedItems.
			Vector3 finalPos = Utility.GetRandomInRange2d(-300, 300);
			Vector3 finalPosWithDepth = new Vector3(finalPos.x, finalPos.y, -2);
			Vector3[] positions = GenerateAnimPositionsForGeneratedItems(itemGo.transform.position, finalPosWithDepth);
			Vector3[] scales = GenerateAnimScalesForGeneratedItems();
			float[] times = GenerateAnimTimesForGeneratedItems();
	        AnimationController.Instance.MoveAndScaleBySequence(itemGo.transform, positions, scales, times, delegate() {
		        co.StartObject( GS.resourceParser.GetObjectInfoForPrefabId(itemId.Trim()));
	        });
		}
		
		/// <summary>
		/// Builds a three-point arc. The middle point is halfway between start and end and raised
		/// by 200: from (0,0,-50) to (100,40) it is (50,220). Both later points take the start
		/// depth, so the -2 set on endPos does not survive into the path.
		/// </summary>
		private Vector3[] GenerateAnimPositionsForGeneratedItems(Vector3 startPos, Vector3 endPos) {
			endPos+= Utility.GetRandomInRange2d(-100, 100);
			endPos = new Vector3(endPos.x, endPos.y, -2);
			Vector3 middlePoint = 0.5f * (startPos + endPos) + 200 * Vector3.up;
			middlePoint = new Vector3(middlePoint.x, middlePoint.y, startPos.z);
			Vector3 endPoint = new Vector3(endPos.x, endPos.y, startPos.z);
			return new Vector3[]{startPos, middlePoint, endPoint };
		}
		
		/// <summary>
		/// Scale swells to 1.6 at the top of the arc and returns to 1 on landing.
		/// </summary>
		private Vector3[] GenerateAnimScalesForGeneratedItems() {
			Vector3 startScale = Vector3.one;
			Vector3 middleScale = new Vector3(1.6f, 1.6f, 1.0f);
			Vector3 endScale = Vector3.one;
			return new Vector3[]{startScale, middleScale, endScale};
		}
		
		/// <summary>
		/// Keyframe times for the three points: start, peak at 0.6, landing at 0.9.
		/// </summary>
		private float[] GenerateAnimTimesForGeneratedItems () {
			return new float[]{0f, 0.6f, 0.9f};
		}
		public override string ToString ()
		{
			return string.Format("item reward {0}", this.itemId);
		}
	}

	public class StuffReward : Reward {
		private string stuffId;
		public StuffReward(string sid) {
			this.stuffId = sid;
			this.rewardType = RewardType.StuffItem;
		}
		public string getId() {
			return this.stuffId;
		}
		/// <summary>
		/// Does nothing if the stuff id is unknown or its icon prefab does not load; otherwise a
		/// StuffDropObject on a new icon instance handles the drop.
		/// </summary>
		public override void process ()
		{
			StuffData data = GS.resourceParser.getStuffData(stuffId);
			if(data != null) {
				GameObject iconPrefab = data.getIconPrefab();
				if(iconPrefab) {
					GameObject stuffGo = GameObject.Instantiate(iconPrefab, new Vector3(0f, 0f, -15f), Quaternion.identity) as GameObject;
					StuffDropObject sd = stuffGo.AddComponent<StuffDropObject>();
					sd.startObject(stuffId);
				}
			}
		}
		public override string ToString ()
		{
			return string.Format("stuff reward {0}", this.stuffId);
		}
	}
}
