/*
 * Dialog shown for the broken portal, where each StuffView shows one required item. The open
 * button is enabled only when every view reports at least one owned item. Buying all charges gold
 * for the missing items after a single confirmation. Opening consumes one of each item, grants
 * rubies, completes the portal and room quests, and saves. A dark background is created after the
 * bring-in transition and destroyed with the panel when the dismiss transition ends.
 */
using System;
using UnityEngine;

[AddComponentMenu("ZENLANIX/Portal/Portal Panel")]
public class PortalPanel : Singleton<PortalPanel>
{
    public StuffView[] stuffViews;

    public UIButton openPortalButton;

    public UIButton closeButton;

    public UIButton buyAllButton;

    private GameObject darkTexture;

    /// <summary>
    /// Returns true for an empty stuffViews array; otherwise it stops at the first view with no
    /// items.
    /// </summary>
    private bool isValidStuffs()
    {
        bool valid = true;
        foreach (StuffView stuffView in this.stuffViews)
        {
            if (!stuffView.isValidStuff())
            {
                valid = false;
                break;
            }
        }
        return valid;
    }

    public void show()
    {
        Utility.SetActiveDialogWithoutDark();
        // The dark background is added only after the transition finishes, through a one-time
        // transition delegate.
        base.GetComponent<UIPanel>().AddTempTransitionDelegate(delegate
        {
            this.createDarkTexture();
        });
        base.GetComponent<UIPanel>().StartTransition("Bring In Forward");
        this.updatePortalPanelView();
        this.closeButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.onClose));
    }

    /// <summary>
    /// StuffView calls this again after single purchases and buy-all does too, so both branches
    /// reset the button state fully. Validity means owning at least one of each item, not the
    /// needed count shown.
    /// </summary>
    public void updatePortalPanelView()
    {
        if (this.isValidStuffs())
        {
            this.buyAllButton.gameObject.SetActiveRecursively(false);
            this.openPortalButton.controlIsEnabled = true;
            Color textColor = this.openPortalButton.spriteText.Color;
            this.openPortalButton.spriteText.SetColor(new Color(textColor.r, textColor.g, textColor.b, 1f));
            this.openPortalButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.onOpenPortal));
        }
        else
        {
            this.buyAllButton.gameObject.SetActiveRecursively(true);
            this.buyAllButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.onBuyAll));
            Color textColor = this.openPortalButton.spriteText.Color;
            // Half alpha on the label marks the disabled open button.
            this.openPortalButton.spriteText.SetColor(new Color(textColor.r, textColor.g, textColor.b, 0.5f));
            this.openPortalButton.controlIsEnabled = false;
        }
    }

    private void createDarkTexture()
    {
        GameObject darkTexturePrefab = PrefabsHolder.getDarkTexturePrefab();
        GameObject dark = (GameObject)UnityEngine.Object.Instantiate(darkTexturePrefab);
        dark.transform.parent = base.transform;
        // Parented to the panel while shown; the reference is kept so close can remove it.
        dark.transform.localPosition = new Vector3(0f, 0f, 0.1f);
        this.darkTexture = dark;
    }

    public void close()
    {
        if (this.darkTexture)
        {
            // Unparenting detaches the background from the panel's transform before the dismiss
            // transition starts. Both are destroyed when that transition ends.
            this.darkTexture.transform.parent = null;
        }
        Utility.DisableActiveDialogWithoutDark();
        base.GetComponent<UIPanel>().AddTempTransitionDelegate(delegate
        {
            if (this.darkTexture)
            {
                UnityEngine.Object.Destroy(this.darkTexture);
            }
            UnityEngine.Object.Destroy(base.gameObject);
        });
        base.GetComponent<UIPanel>().StartTransition("Dismiss Forward");
    }

    private void onOpenPortal(IUIObject btn)
    {
        // Removes one unit per view regardless of the needed count, so three views take one item
        // each. It then adds the ruby reward, completes quests, unlocks room r8 and saves, before
        // the congratulations dialog and close.
        Singleton<MapPortal>.GetSingleton().setPortalState(MapPortal.PortalState.opened);
        foreach (StuffView stuffView in this.stuffViews)
        {
            PlayerStuffAPI.addItem(stuffView.stuffId, -1);
        }
        PlayerStuffAPI.addItem(Singleton<PortalRoomController>.GetSingleton().getRubyStuffId(), Singleton<PortalRoomController>.GetSingleton().getEnterRubyCount());
        PlayerQuestAPI.setOpenPortalQuestsToComplete();
        GameState.setLastUnlockedRoomId("r8");
        PlayerQuestAPI.setOpenRoomQuestsToComplete();
        LocalSaver.save();
        Singleton<CoroutineController>.GetSingleton().showOpenPortalCongrDialog(new Vector3(0f, 0f, -40f), 0.5f);
        this.close();
    }

    private void onBuyAll(IUIObject btn)
    {
        // Only views with zero items are bought. totalPrice is fixed before the dialog opens and
        // captured by the confirm delegate.
        System.Collections.Generic.List<StuffView> notValidStuffs = this.getNotValidStuffViewsList();
        System.Collections.Generic.List<GameObject> stuffPrefabs = new System.Collections.Generic.List<GameObject>();
        foreach (StuffView stuffView in notValidStuffs)
        {
            GameObject stuffPrefab = (GameObject)Resources.Load("Items/" + stuffView.stuffId, typeof(GameObject));
            stuffPrefabs.Add(stuffPrefab);
        }
        int totalPrice = this.getTotalStuffPrice(notValidStuffs);
        string message = TextUtils.replaceVars(Localizator.getText("static_buy_all_stuffs"), "%count%", totalPrice.ToString());
        ActionDialog.show(new Vector3(0f, 0f, -40f), message, stuffPrefabs, delegate
        {
            // With too little gold nothing is charged or added, and the bank opens instead.
            if (Game.getMonetaryManager().TotalGold >= totalPrice)
            {
                int[] spent = Game.getMonetaryManager().RemoveGold(totalPrice);
                if (Singleton<StatisticController>.Instance != null)
                {
                    Singleton<StatisticController>.Instance.PurchaseRequest("Not_available_stuffs", 0, totalPrice, spent);
                }
                foreach (StuffView stuffView in notValidStuffs)
                {
                    // Adds the missing amount, needed minus owned, which for these zero-count
                    // views equals the needed count.
                    PlayerStuffAPI.addItem(stuffView.stuffId, stuffView.getNotAvailableStuffsCount());
                }
                LocalSaver.save();
                this.updatePortalPanelView();
                foreach (StuffView stuffView in this.stuffViews)
                {
                    stuffView.updateView();
                }
            }
            else
            {
                Singleton<BankController>.GetSingleton().ShowBank();
            }
        }, null);
    }

    private System.Collections.Generic.List<StuffView> getNotValidStuffViewsList()
    {
        System.Collections.Generic.List<StuffView> notValidStuffs = new System.Collections.Generic.List<StuffView>();
        foreach (StuffView stuffView in this.stuffViews)
        {
            if (!stuffView.isValidStuff())
            {
                notValidStuffs.Add(stuffView);
            }
        }
        return notValidStuffs;
    }

    /// <summary>
    /// Sums product price times missing count per view; a view priced 10 with 3 needed and none
    /// owned adds 30.
    /// </summary>
    private int getTotalStuffPrice(System.Collections.Generic.List<StuffView> notValidStuffs)
    {
        int totalPrice = 0;
        foreach (StuffView stuffView in notValidStuffs)
        {
            totalPrice += stuffView.getStuffProduct().getPrice() * stuffView.getNotAvailableStuffsCount();
        }
        return totalPrice;
    }

    private void onClose(IUIObject btn)
    {
        this.close();
    }
}
