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

    private bool isValidStuffs()
    {
        bool valid = true;
        StuffView[] array = this.stuffViews;
        for (int i = 0; i < array.Length; i++)
        {
            StuffView stuffView = array[i];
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
        base.GetComponent<UIPanel>().AddTempTransitionDelegate(delegate
        {
            this.createDarkTexture();
        });
        base.GetComponent<UIPanel>().StartTransition("Bring In Forward");
        this.updatePortalPanelView();
        this.closeButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.onClose));
    }

    public void updatePortalPanelView()
    {
        if (this.isValidStuffs())
        {
            this.buyAllButton.gameObject.SetActiveRecursively(false);
            this.openPortalButton.controlIsEnabled = true;
            Color color = this.openPortalButton.spriteText.Color;
            this.openPortalButton.spriteText.SetColor(new Color(color.r, color.g, color.b, 1f));
            this.openPortalButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.onOpenPortal));
        }
        else
        {
            this.buyAllButton.gameObject.SetActiveRecursively(true);
            this.buyAllButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.onBuyAll));
            Color color2 = this.openPortalButton.spriteText.Color;
            this.openPortalButton.spriteText.SetColor(new Color(color2.r, color2.g, color2.b, 0.5f));
            this.openPortalButton.controlIsEnabled = false;
        }
    }

    private void createDarkTexture()
    {
        GameObject original = PrefabsHolder.getDarkTexturePrefab();
        GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(original);
        gameObject.transform.parent = base.transform;
        gameObject.transform.localPosition = new Vector3(0f, 0f, 0.1f);
        this.darkTexture = gameObject;
    }

    public void close()
    {
        if (this.darkTexture)
        {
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
        Singleton<MapPortal>.GetSingleton().setPortalState(MapPortal.PortalState.opened);
        StuffView[] array = this.stuffViews;
        for (int i = 0; i < array.Length; i++)
        {
            StuffView stuffView = array[i];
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
        System.Collections.Generic.List<StuffView> notValidStuffs = this.getNotValidStuffViewsList();
        System.Collections.Generic.List<GameObject> list = new System.Collections.Generic.List<GameObject>();
        foreach (StuffView current in notValidStuffs)
        {
            GameObject item = (GameObject)Resources.Load("Items/" + current.stuffId, typeof(GameObject));
            list.Add(item);
        }
        int totalPrice = this.getTotalStuffPrice(notValidStuffs);
        string message = TextUtils.replaceVars(Localizator.getText("static_buy_all_stuffs"), "%count%", totalPrice.ToString());
        ActionDialog.show(new Vector3(0f, 0f, -40f), message, list, delegate
        {
            if (Game.getMonetaryManager().TotalGold >= totalPrice)
            {
                int[] array = Game.getMonetaryManager().RemoveGold(totalPrice);
                if (Singleton<StatisticController>.Instance != null)
                {
                    Singleton<StatisticController>.Instance.PurchaseRequest("Not_available_stuffs", 0, totalPrice, array);
                }
                foreach (StuffView current2 in notValidStuffs)
                {
                    PlayerStuffAPI.addItem(current2.stuffId, current2.getNotAvailableStuffsCount());
                }
                LocalSaver.save();
                this.updatePortalPanelView();
                StuffView[] array2 = this.stuffViews;
                for (int i = 0; i < array2.Length; i++)
                {
                    StuffView stuffView = array2[i];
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
        System.Collections.Generic.List<StuffView> list = new System.Collections.Generic.List<StuffView>();
        StuffView[] array = this.stuffViews;
        for (int i = 0; i < array.Length; i++)
        {
            StuffView stuffView = array[i];
            if (!stuffView.isValidStuff())
            {
                list.Add(stuffView);
            }
        }
        return list;
    }

    private int getTotalStuffPrice(System.Collections.Generic.List<StuffView> notValidStuffs)
    {
        int num = 0;
        foreach (StuffView current in notValidStuffs)
        {
            num += current.getStuffProduct().getPrice() * current.getNotAvailableStuffsCount();
        }
        return num;
    }

    private void onClose(IUIObject btn)
    {
        this.close();
    }
}
