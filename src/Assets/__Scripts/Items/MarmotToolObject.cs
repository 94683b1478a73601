/*
 * A tool button that, when used, pauses the search-room timer for numberSeconds. Start gives the
 * object a unique name, hooks the click and inventory-count callbacks, and shows the current
 * count. A click is ignored while the tutorial or any dialog is active. With no player, the tool
 * runs for free. If the tool is in stock, one is spent. Otherwise the tool purchase panel opens
 * when the player can afford the price, or the bank opens when they cannot.
 */
using System;
using UnityEngine;

public class MarmotToolObject : BaseToolObject {
  public int numberSeconds = 10;

  void Start() {
    name += Guid.NewGuid().ToString();

    GetComponent<UIButton>().SetValueChangedDelegate(OnClick);
    GetComponent<PlayerToolsItemsCountChangedHandler>().RegisterAction(OnToolsCountChanged);

    if (GS.Player != null) {
      // The count label is set only when a player exists; otherwise it keeps whatever text the
      // prefab had.
      toolCountText.Text = GS.Player.GetItemsCount(toolId).ToString();
    }
  }

  public override void Execute() {
    // If the singleton lookup yields no timer, nothing happens, although OnClick has already spent
    // one stocked item before calling this.
    if (Singleton<SearchRoomTimer>.GetSingleton(false)) {
      Singleton<SearchRoomTimer>.GetSingleton(false).SetPause(numberSeconds);
    }
  }

  /// <summary>
  /// Touch input is not used here; clicks arrive through the UIButton delegate hooked in Start.
  /// </summary>
  public override void OnTouch(Vector2 pos) { }

  void OnClick(IUIObject btn) {
    if (!TutorialController.TutorialEnabled() &&
      !Utility.ExistActiveDialog && 
      !Utility.ExistModalDialog) {
      if (GS.Player != null) {
        if (GS.Player.ContainsInventoryItem(toolId)) {
          GS.Player.ModifyInventoryItemCount(toolId, -1);
          Execute();
        } else {
          InventoryObjectInfo objInfo = GS.resourceParser.GetObjectInfoForPrefabId(toolId);

          // Money1 is compared against silver and Money2 against gold; any other money type falls
          // through and does nothing. No currency is deducted in this method.
          switch (objInfo.GetMoneyType()) {
            case InventoryObjectInfo.ConsumableMoneyType.Money1:
              if (Game.getMonetaryManager().TotalSilver >= objInfo.GetPrice()) {
                if (!Utility.ExistActiveDialog &&
                  !Utility.ExistModalDialog &&
                  StoreInventoryController.Instance.IsNoActiveWindow()) {
                  StoreInventoryController.Instance.ShowToolSearchPanel();
                }
              } else {
                if (!Singleton<BankController>.GetSingleton(false).IsVisible) {                
                  Singleton<BankController>.GetSingleton(false).ShowBank();
                }
              }
              break;
            
            case InventoryObjectInfo.ConsumableMoneyType.Money2:
              if (Game.getMonetaryManager().TotalGold >= objInfo.GetPrice()) {
                if (!Utility.ExistActiveDialog &&
                  !Utility.ExistModalDialog &&
                  StoreInventoryController.Instance.IsNoActiveWindow()) {
                  StoreInventoryController.Instance.ShowToolSearchPanel();
                }
              } else {
                if (!Singleton<BankController>.GetSingleton(false).IsVisible) {                
                  Singleton<BankController>.GetSingleton(false).ShowBank();
                }
              }
              break;
          }
        }
      } else {
        Execute();
      }
    }
  }

  /// <summary>
  /// This receives count changes for every tool, so it filters on this tool's id before updating
  /// the label.
  /// </summary>
  void OnToolsCountChanged(string pToolId, int pCount) {
    if (pToolId == toolId) {
      toolCountText.Text = pCount.ToString();
    }
  }
}
