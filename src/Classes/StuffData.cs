/*
 * Stuff items: their static definitions, shop offers for them, and the counts the player owns.
 * StuffData holds localization keys for the name and description, loads the icon only when first
 * asked for it, and stores the drop chance as a percentage. PlayerStuffItem pairs a count with the
 * definition that GS.resourceParser returns at construction. PlayerStuffItemManager keeps those
 * entries and drops any whose count falls to zero or below after each change.
 */
using UnityEngine;
using System.Collections.Generic;
using Framework;

namespace Framework {
	/// <summary>
	/// Shop offer data: what is sold, how many, the price, and whether it is paid in gold or
	/// silver.
	/// </summary>
	public class StuffProduct {
		private string stuffId;
		private int count;
		private int price;
		private ProductMoneyType moneyType;

		public StuffProduct (string id, int count, int price, ProductMoneyType moneyType)
		{
			this.stuffId = id;
			this.count = count;
			this.price = price;
			this.moneyType = moneyType;
		}
		public string getStuffId(){
			return this.stuffId;
		}
		public int getCount() {
			return this.count;
		}
		public int getPrice() {
			return this.price;
		}
		public ProductMoneyType getMoneyType() {
			return this.moneyType;
		}
		public bool isGold() {
			return this.moneyType == ProductMoneyType.gold;
		}
		public bool isSilver() {
			return this.moneyType == ProductMoneyType.silver;
		}

	}
	public class StuffData
	{
		private string id;
		private string name;
		private string description;
		private int dropProb;
		private string iconPath;
		private GameObject iconPrefab;

		public StuffData(string sid, string sName, string sIconPath, string description, int drop_prob) {
			this.id = sid;
			this.name = sName;
			this.iconPath = sIconPath;
			this.description = description;
			this.dropProb = drop_prob;
		}

		public string getId() {
			return id;
		}
		public string getName() {
			return Localizator.getText(name);
		}
		public string getIconPath() {
			return iconPath;
		}
		/// <summary>
		/// Loads from Resources on first use and caches the result. A failed load leaves the field
		/// empty, so later calls try again.
		/// </summary>
		public GameObject getIconPrefab() {
			if(!iconPrefab) {
				iconPrefab = (GameObject)Resources.Load(iconPath, typeof(GameObject));
			}
			return iconPrefab;
		}
		public string getDescription() {
			return Localizator.getText(this.description);
		}
		/// <summary>
		/// Percentage to fraction: a stored 25 gives 0.25.
		/// </summary>
		public float getDropProbability() {
			return this.dropProb /100f;
		}
	}
	public class PlayerStuffItem
	{
		private int count;
		private StuffData data;
		/// <summary>
		/// The definition is looked up once, here, and getId reads the id through it, so getId
		/// needs that lookup to have found the item.
		/// </summary>
		public PlayerStuffItem (string id, int count)
		{
			this.data = GS.resourceParser.getStuffData(id);
			this.count = count;

		}
		public StuffData getData() {
			return data;
		}
		public void addCount(int val) {
			this.count += val;
		}
		public string getId() {
			return this.data.getId();
		}
		public int getCount() {
			return this.count;
		}
	}
	
	public class PlayerStuffItemManager {
		private List <PlayerStuffItem> items = new List<PlayerStuffItem>();
		public PlayerStuffItemManager () {

		}
		
		/// <summary>
		/// Keeps the caller's list itself, so later changes by either side affect both.
		/// </summary>
		public void setItems(List<PlayerStuffItem> its) {
			items = its;
		}
		public List<PlayerStuffItem> getItems() {
			return this.items;
		}

		public int getItemCount(string id) {
			foreach(PlayerStuffItem it in items) {
				if(it.getId() == id) {
					return it.getCount();
				}
			}
			return 0;
		}
		
		private bool hasItemEntry(string id) {
			foreach(PlayerStuffItem it in items) {
				if(it.getId() == id) {
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Adds count to every entry with a matching id, or appends a new entry. A negative count
		/// subtracts, so holding 3 and adding -3 gives 0 and the entry is removed.
		/// </summary>
		public void addItem(string id, int count) {
			if(this.hasItemEntry(id)) {
				foreach(PlayerStuffItem it in items) {
					if(it.getId() == id) {
						it.addCount(count);
					}
				}
			} else {
				this.items.Add(new PlayerStuffItem(id, count));
			}
			this.deleteUnusedItems();
		}
		/// <summary>
		/// Clears all owned stuff and saves at once through LocalSaver.
		/// </summary>
		public void removeStuffObjects() {
			this.items = new List<PlayerStuffItem> ();
			LocalSaver.save ();
		}
		/// <summary>
		/// Matches are gathered first and removed afterwards, because removing from a List while a
		/// foreach is running over it throws.
		/// </summary>
		private void deleteUnusedItems() {
			List <PlayerStuffItem> rm = new List<PlayerStuffItem>();
			foreach(PlayerStuffItem it in items) {
				if(it.getCount() <= 0) {
					rm.Add(it);
				}
			}
			foreach (PlayerStuffItem r in rm) {
				items.Remove(r);
			}
		}
	}
}
