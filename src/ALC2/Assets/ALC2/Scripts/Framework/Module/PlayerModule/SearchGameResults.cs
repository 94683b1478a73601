/// <summary>
/// The search object categories.
/// </summary>
public enum InventoryObjectType{
	/// <summary>
	/// Explicit zero anchors the numbering; later members count up by one, Monster being 7.
	/// </summary>
	CollectionsItem = 0,
	Bonuses,
	Items,
	ConsumableItems,
	Tools,
	QuestItem,
	Weapon,
	Monster
}
