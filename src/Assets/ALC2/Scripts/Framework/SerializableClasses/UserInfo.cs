/// <summary>
/// The inventory tab types.
/// </summary>
public enum InventoryTabType
{
	/// <summary>
	/// Same member order and values as StoreTabType, EnergyTab 0 through StuffTab 4.
	/// </summary>
	EnergyTab = 0,
	BonusesTab,
	ToolsTab,
	WeaponsTab,
	StuffTab
}
