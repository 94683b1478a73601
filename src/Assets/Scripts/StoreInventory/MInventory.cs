/*
 * Switches the inventory panel between its five category tabs and, each time the object is
 * enabled, wires its two buttons to StoreInventoryController. The close button hides the panel
 * through HidePanel(null), and the other button asks the controller to show the store. Callers
 * pick a tab through ActivateTab with an InventoryTabType.
 */
using UnityEngine;

/// <summary>
/// Panel that manages tabs in inventory
/// </summary>
public class MInventory : Singleton<MInventory>
{
    public UIButton closeButton;
    public UIButton switchToStore;

	public UIPanelTab energyTab;
	public UIPanelTab bonusesTab;
	public UIPanelTab toolsTab;
	public UIPanelTab weaponsTab;
    public UIPanelTab stuffTab;
	//==========================================================================================
	public void OnEnable()
	{
        closeButton.SetValueChangedDelegate(cb => { StoreInventoryController.Instance.HidePanel(null); });
        switchToStore.SetValueChangedDelegate(ss => { StoreInventoryController.Instance.ShowStore(); });
        
	}

    /// <summary>
    /// Only the chosen tab gets Value set to true; the other four tabs' Value fields are left as
    /// they are.
    /// </summary>
    public void ActivateTab(InventoryTabType pTabType)
    {
        switch (pTabType)
        {
            case InventoryTabType.EnergyTab:
                energyTab.Value = true;
                break;
            case InventoryTabType.BonusesTab:
                bonusesTab.Value = true;
                break;
            case InventoryTabType.ToolsTab:
                toolsTab.Value = true;
                break;
            case InventoryTabType.WeaponsTab:
                weaponsTab.Value = true;
                break;
            case InventoryTabType.StuffTab:
                stuffTab.Value = true;
                break;
            // Any InventoryTabType value outside the five listed cases falls back to the energy
            // tab.
            default:
                energyTab.Value = true;
                break;
        }
    }

}
