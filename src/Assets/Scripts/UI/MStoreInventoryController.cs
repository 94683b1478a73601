/*
 * Switches between the inventory and store panels and records which is shown in visible and
 * activeWindow. Each Show method deactivates the other panel first. The two buttons open a panel
 * only when no other dialog is open, marking a dialog active first. HidePanel clears that mark,
 * dismisses the shown panel and parks it at invisiblePosition. When a panel is shown, a transition
 * callback activates each tab in turn and then the wanted one. In search mode the store is pushed
 * onto and popped from the U window stack.
 */
using UnityEngine;

public class StoreInventoryController : MonoBehaviour
{
	#region Vars
	public enum ActiveWindow
	{
		Inventory,
		Store,
		None
	}
	
	public UIButton storeButton;
	public UIButton inventoryButton;
	
	public GameObject inventory;
	
	public GameObject store;
	
	bool visible = false;
	
	ActiveWindow activeWindow = ActiveWindow.None;
	
	/// <summary>
	/// Hidden panels are both moved to this point and deactivated.
	/// </summary>
	Vector3 invisiblePosition = new Vector3(5000.0f, 5000.0f, 100.0f);
	#endregion

	void OnEnable()
	{
		storeButton.SetValueChangedDelegate(OnStoreButton);
		inventoryButton.SetValueChangedDelegate(OnInventoryButton);
	}

	#region Method
	public void ShowInventory()
	{
		store.transform.position = invisiblePosition;
		store.SetActiveRecursively(false);
		
		inventory.SetActiveRecursively(true);
		
		// The callback is registered before StartTransition so it is in place for the bring-in
		// transition. It activates every tab once and then settles on the energy tab.
		inventory.GetComponent<UIPanel>().AddTempTransitionDelegate(
		delegate(UIPanelBase p, EZTransition t) {
			inventory.GetComponent<MInventory>().ActivateTab(InventoryTabType.EnergyTab);
			inventory.GetComponent<MInventory>().ActivateTab(InventoryTabType.BonusesTab);
			inventory.GetComponent<MInventory>().ActivateTab(InventoryTabType.ToolsTab);
			inventory.GetComponent<MInventory>().ActivateTab(InventoryTabType.WeaponsTab);
			inventory.GetComponent<MInventory>().ActivateTab(InventoryTabType.StuffTab);
			
			inventory.GetComponent<MInventory>().ActivateTab(InventoryTabType.EnergyTab);					
		});
		
		inventory.GetComponent<UIPanel>().StartTransition("Bring In Forward");
		
		visible = true;

		activeWindow = ActiveWindow.Inventory;
		// Only the inventory path broadcasts OnVisible, and no receiver is required.
		inventory.BroadcastMessage("OnVisible", SendMessageOptions.DontRequireReceiver);
	}
	
	public void ShowStore()
	{
		inventory.transform.position = invisiblePosition;
		inventory.SetActiveRecursively(false);
		
		store.gameObject.SetActiveRecursively(true);
		
		store.GetComponent<UIPanel>().AddTempTransitionDelegate(
		delegate(UIPanelBase p, EZTransition t) {
			store.GetComponent<MStore>().ActivateTab(StoreTabType.EnergyTab);
			store.GetComponent<MStore>().ActivateTab(StoreTabType.BonusesTab);
			store.GetComponent<MStore>().ActivateTab(StoreTabType.ToolsTab);
			store.GetComponent<MStore>().ActivateTab(StoreTabType.WeaponsTab);
			store.GetComponent<MStore>().ActivateTab(StoreTabType.StuffTab);
			
			store.GetComponent<MStore>().ActivateTab(StoreTabType.EnergyTab);
		});
		
		store.GetComponent<UIPanel>().StartTransition("Bring In Forward");
		
		visible = true;
		
		activeWindow = ActiveWindow.Store;

		// The store is pushed on the U window stack only in search mode. HideAll pops it under the
		// same condition, so the two checks must stay matched.
		if (Utility.gm == GameMode.Search)
			U.AddToStack(store.gameObject);
	}
	
	public void ShowStoreWithTab(StoreTabType pStoreTabType)
	{
		inventory.transform.position = invisiblePosition;
		inventory.SetActiveRecursively(false);
		
		store.SetActiveRecursively(true);
		
		store.GetComponent<UIPanel>().AddTempTransitionDelegate(
		delegate(UIPanelBase p, EZTransition t) {
			store.GetComponent<MStore>().ActivateTab(StoreTabType.EnergyTab);
			store.GetComponent<MStore>().ActivateTab(StoreTabType.BonusesTab);
			store.GetComponent<MStore>().ActivateTab(StoreTabType.ToolsTab);
			store.GetComponent<MStore>().ActivateTab(StoreTabType.WeaponsTab);
			store.GetComponent<MStore>().ActivateTab(StoreTabType.StuffTab);
			
			// Same as ShowStore, except the last tab activated is the one requested.
			store.GetComponent<MStore>().ActivateTab(pStoreTabType);
		});
		
		store.GetComponent<UIPanel>().StartTransition("Bring In Forward");
		
		visible = true;
									 
		activeWindow = ActiveWindow.Store;
		
		if (Utility.gm == GameMode.Search)
			U.AddToStack(store.gameObject);
	}
	
	GameObject mToolSearchPanelPrefab;
	public void ShowToolSearchPanel()
	{
		// The tool search panel opens only when the U window stack is empty. Each call then
		// instantiates a new panel and pushes it on the stack.
		if (U.WindowStackIsEmpty)
		{
			mToolSearchPanelPrefab =  PrefabsHolder.GetStoreSearchToolPanelPrefab();
			
	        GameObject toolSearchPanel = Instantiate(mToolSearchPanelPrefab, new Vector3(5000.0f, 5000.0f, (-25f)), Quaternion.identity) as GameObject;
			U.AddToStack(toolSearchPanel);
			toolSearchPanel.GetComponent<UIPanel>().StartTransition("Bring In Forward");
			toolSearchPanel.GetComponent<StoreSearchToolPanel>().SetupPanel();
		}
	}
	
	public void HideAll()
	{
		// The inactive panel is hidden at once. The active one is moved and deactivated only in
		// the callback of its dismiss transition.
		if (activeWindow == ActiveWindow.Inventory)
		{
			store.transform.position = invisiblePosition;
			store.SetActiveRecursively(false);
			inventory.GetComponent<UIPanel>().AddTempTransitionDelegate(
			delegate(UIPanelBase p, EZTransition t) {
				inventory.transform.position = invisiblePosition;
				inventory.SetActiveRecursively(false);
			});
			
			inventory.GetComponent<UIPanel>().StartTransition("Dismiss Forward");
		}
		else if (activeWindow == ActiveWindow.Store)
		{
			inventory.transform.position = invisiblePosition;
			inventory.SetActiveRecursively(false);
			
			store.GetComponent<UIPanel>().AddTempTransitionDelegate(
			delegate(UIPanelBase p, EZTransition t) {
				store.transform.position = invisiblePosition;
				store.SetActiveRecursively(false);
			});
			
			store.GetComponent<UIPanel>().StartTransition("Dismiss Forward");

			if (Utility.gm == GameMode.Search)
				U.RemoveFromStack();
		}
		else
		{
			// With no active window, both panels are hidden at once without a transition.
			inventory.transform.position = invisiblePosition;
			inventory.SetActiveRecursively(false);
			
			store.transform.position = invisiblePosition;
			store.SetActiveRecursively(false);
		}

		// The flags are cleared right away, while the dismissed panel may still be animating.
		visible = false;
		activeWindow = ActiveWindow.None;
	}
	#endregion
	
	#region Event handlers
	/// Показать окно магазина при нажатии на кнопку
	void OnStoreButton(IUIObject btn)
	{
		// The store opens only when nothing is visible and no active, modal or tools dialog is
		// shown. HidePanel clears the active-dialog mark set here.
		if (!visible && !Utility.ExistActiveDialog && !Utility.ExistModalDialog && !Utility.ToolsDialogVisible)
		{
			Utility.SetActiveDialog();
			store.GetComponent<MStore>().Fix();
			ShowStore();
		}
	}
	
	/// Показать окно инвентарь при нажатии на кнопку
	void OnInventoryButton(IUIObject btn)
	{
		// Same guards as the store button, and the inventory is also unavailable in search mode.
		if (!visible && !Utility.ExistActiveDialog && !Utility.ExistModalDialog && !Utility.ToolsDialogVisible 
			&& Utility.gm != GameMode.Search
			)
		{
			Utility.SetActiveDialog();
			store.GetComponent<MStore>().Fix();
			ShowInventory();
		}
	}

	public void HidePanel(System.Action action)
	{
		// While a modal or tools dialog is open nothing happens, and the callback does not run
		// either. Otherwise the callback runs after hiding has started.
		if (!Utility.ExistModalDialog && !Utility.ToolsDialogVisible)
		{
			Utility.DisableActiveDialog();
			HideAll();
			
			if (action != null)
				action();
		}		
	}
	#endregion
	
	#region Accesors
	public bool IsVisible
	{
		get
		{
			return visible;
		}
	}
	
	private static StoreInventoryController _inst;
	public static StoreInventoryController Instance
	{
		get
		{
			// Looked up through GS.FindObj on first use, and again whenever the cached instance is
			// missing or destroyed.
			if(!_inst)
			{
				_inst = GS.FindObj<StoreInventoryController>();
			}
			return _inst;
		}
	}
	
	public ActiveWindow GetActiveWindow()
	{
		return activeWindow;
	}
	
	public bool IsNoActiveWindow()
	{
		return activeWindow == ActiveWindow.None;
	}
	#endregion	
}
