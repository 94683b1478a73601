/*
 * Store counterpart of the inventory panel. On enable, the close button is wired to play a button
 * sound and then hide the panel through StoreInventoryController, and the switch button is wired
 * to open the inventory. ActivateTab maps a StoreTabType to one of five tabs.
 */
using UnityEngine;

/// <summary>
/// Panel that manages tabs in store
/// </summary>
public class MStore : Singleton<MStore>
{
    public UIButton closeButton;
    public UIButton switchToInventory;

	public UIPanelTab energyTab;
	public UIPanelTab bonusesTab;
	public UIPanelTab toolsTab;
	public UIPanelTab weaponsTab;
    public UIPanelTab stuffTab;

    bool initialized = false;
	//==========================================================================================
	public void OnEnable()
	{
        // The sound is played before the panel is hidden, inside the same click handler.
        closeButton.SetValueChangedDelegate(b => { SoundController.Instance.PlayButtonSound1(); StoreInventoryController.Instance.HidePanel(null); });
        // Outside GameMode.Common the click does nothing, so the store can only switch to the
        // inventory in that mode.
        switchToInventory.SetValueChangedDelegate(si => { if (Utility.gm == GameMode.Common) StoreInventoryController.Instance.ShowInventory(); });
        
	}

	public void Fix()
	{
        if (!initialized)
        {
            initialized = true;
        }
	}

    public void ActivateTab(StoreTabType pStoreTabType)
    {
        switch (pStoreTabType)
        {
            case StoreTabType.EnergyTab:
                energyTab.Value = true;
                break;
            case StoreTabType.BonusesTab:
                bonusesTab.Value = true;
                break;
            case StoreTabType.ToolsTab:
                toolsTab.Value = true;
                break;
            case StoreTabType.WeaponsTab:
                weaponsTab.Value = true;
                break;
            case StoreTabType.StuffTab:
                stuffTab.Value = true;
                break;
            // Any StoreTabType value outside the five listed cases falls back to the energy tab.
            default:
                energyTab.Value = true;
                break;
        }
    }
}
