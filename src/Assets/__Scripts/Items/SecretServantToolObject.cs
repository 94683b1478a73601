/*
 * A tappable world object that, when used, ends the current search with success. Taps go through
 * SetTapAction to OnTouch. A tap counts only when the camera hit test reports this object's name
 * and no dialog is open. Stock and price handling match MarmotToolObject: spend one if owned, free
 * with no player, otherwise open the store if affordable or the bank if not.
 */
using System;
using UnityEngine;

public class SecretServantToolObject : BaseToolObject {

  void Start() {
    // Appending a GUID gives each instance a distinct name, which is what the hit test in OnTouch
    // compares against.
    name += Guid.NewGuid().ToString();

    this.SetTapAction(OnTouch);
  }

  public override void Execute() {
    // When no SearchController is found, nothing happens, although a stocked item has already been
    // spent by OnTouch.
    if (Singleton<SearchController>.GetSingleton(false)) {
      Singleton<SearchController>.GetSingleton(false).ExitSearchWithSuccess();
    }
  }

  public override void OnTouch(Vector2 pos) {
    // Taps that land on any other object, or arrive while a dialog is up, are ignored.
    if (U.MainCameraHitName(pos) == name &&
      !Utility.ExistActiveDialog && 
      !Utility.ExistModalDialog) {
      if (GS.Player != null) {
        if (GS.Player.ContainsInventoryItem(toolId)) {
          GS.Player.ModifyInventoryItemCount(toolId, -1);
          Execute();
        } else {
          InventoryObjectInfo objInfo = GS.resourceParser.GetObjectInfoForPrefabId(toolId);

          switch (objInfo.GetMoneyType()) {
            case InventoryObjectInfo.ConsumableMoneyType.Money1:
              if (Game.getMonetaryManager().TotalSilver >= objInfo.GetPrice()) {
                if (!Utility.ExistActiveDialog &&
                  !Utility.ExistModalDialog &&
                  StoreInventoryController.Instance.IsNoActiveWindow()) {
                  // Unlike the marmot tool, this opens the general store rather than the tool
                  // search panel.
                  StoreInventoryController.Instance.ShowStore();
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
                  StoreInventoryController.Instance.ShowStore();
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
}
