using UnityEngine;

/// <summary>
/// The store tab types.
/// </summary>
public enum StoreTabType
{
	/// <summary>
	/// Same member order and values as InventoryTabType, EnergyTab 0 through StuffTab 4.
	/// </summary>
	EnergyTab = 0,
	BonusesTab,
	ToolsTab,
	WeaponsTab,
	StuffTab
}
