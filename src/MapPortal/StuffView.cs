/*
 * One required-item slot of the portal panel. Start builds the icon, count text and name, and
 * shows a buy button priced for one unit when none is owned. updateView refreshes the same parts
 * and relies on Start having created the icon. A purchase adds one unit, charges gold or silver by
 * the product's money type, refreshes this slot and the PortalPanel singleton, and saves.
 * PortalPanel reads validity, missing count and the needed-count product from it.
 */
using Framework;
using System;
using UnityEngine;

[AddComponentMenu("ZENLANIX/Portal/Portal View")]
public class StuffView : MonoBehaviour
{
    public string stuffId;

    public UIButton buyStuffButton;

    public SpriteText stuffCountText;

    public SpriteText stuffNameText;

    private GameObject stuffInstance;

    /// <summary>
    /// True when at least one is owned, even if that is fewer than the needed count.
    /// </summary>
    public bool isValidStuff()
    {
        return PlayerStuffAPI.getItemCount(this.stuffId) > 0;
    }

    private void OnEnable()
    {
    }

    private void Start()
    {
        if (PlayerStuffAPI.getItemCount(this.stuffId) > 0)
        {
            this.buyStuffButton.gameObject.SetActiveRecursively(false);
            this.createStuffView(true);
        }
        else
        {
            this.buyStuffButton.gameObject.SetActiveRecursively(true);
            // The price shown is for a single unit, matching what onBuyItem charges.
            this.buyStuffButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.onBuyItem));
            Framework.StuffProduct stuffProduct = GS.resourceParser.getStuffProduct(this.stuffId, 1);
            this.buyStuffButton.Text = stuffProduct.getPrice().ToString();
            this.createStuffView(false);
        }
        this.setCountText();
        this.stuffNameText.Text = GS.resourceParser.getStuffData(this.stuffId).getName();
    }

    /// <summary>
    /// Same branches as Start, but it recolours the existing icon instead of creating one, so it
    /// must not run before Start.
    /// </summary>
    public void updateView()
    {
        if (PlayerStuffAPI.getItemCount(this.stuffId) > 0)
        {
            this.buyStuffButton.gameObject.SetActiveRecursively(false);
            this.updateStuffView(true);
        }
        else
        {
            this.buyStuffButton.gameObject.SetActiveRecursively(true);
            this.buyStuffButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.onBuyItem));
            Framework.StuffProduct stuffProduct = GS.resourceParser.getStuffProduct(this.stuffId, 1);
            this.buyStuffButton.Text = stuffProduct.getPrice().ToString();
            this.updateStuffView(false);
        }
        this.setCountText();
        this.stuffNameText.Text = GS.resourceParser.getStuffData(this.stuffId).getName();
    }

    /// <summary>
    /// Only the owned count takes the colour. One owned of three needed gives
    /// "[#FF0000]1[#000000]/3", and three or more owned show all black.
    /// </summary>
    private void setCountText()
    {
        int itemCount = PlayerStuffAPI.getItemCount(this.stuffId);
        int neededStuffCountToOpenPortal = GamePlay.getNeededStuffCountToOpenPortal(this.stuffId);
        string countColor = string.Empty;
        string blackColor = "[#000000]";
        if (itemCount < neededStuffCountToOpenPortal)
        {
            countColor = "[#FF0000]";
        }
        else
        {
            countColor = blackColor;
        }
        this.stuffCountText.Text = countColor + itemCount.ToString() + blackColor + "/" + neededStuffCountToOpenPortal.ToString();
    }

    /// <summary>
    /// Owned items show the icon fully opaque and missing ones at alpha 0.6, both with the same
    /// grey tint.
    /// </summary>
    private void updateStuffView(bool has)
    {
        if (has)
        {
            this.stuffInstance.renderer.material.SetColor("_Color", new Color(0.59f, 0.59f, 0.59f, 1f));
        }
        else
        {
            this.stuffInstance.renderer.material.SetColor("_Color", new Color(0.59f, 0.59f, 0.59f, 0.6f));
        }
    }

    private void createStuffView(bool has)
    {
        Framework.StuffData stuffData = GS.resourceParser.getStuffData(this.stuffId);
        GameObject iconPrefab = stuffData.getIconPrefab();
        this.stuffInstance = (GameObject)UnityEngine.Object.Instantiate(iconPrefab);
        this.stuffInstance.transform.parent = base.transform;
        // Placed at local z -0.2 relative to the slot, and capped to size 100 after the tint is
        // set.
        this.stuffInstance.transform.localPosition = new Vector3(0f, 0f, -0.2f);
        this.stuffInstance.transform.localScale = Vector3.one;
        this.updateStuffView(has);
        this.stuffInstance.GetComponent<SpriteBase>().setMaxSize(100f);
    }

    /// <summary>
    /// Draws a red sphere of radius 3 at the slot in the editor scene view.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(base.transform.position, 3f);
    }

    private void onBuyItem(IUIObject btn)
    {
        Framework.StuffData data = GS.resourceParser.getStuffData(this.stuffId);
        GameObject iconPrefab = data.getIconPrefab();
        // This icon is only for the confirmation dialog, sized to 70.
        GameObject icon = Utility.CreateObject(iconPrefab);
        icon.GetComponent<SpriteBase>().setMaxSize(70f);
        Utility.ShowUniversalDialog(string.Empty, Localizator.getText("BuyAgree"), icon, delegate
        {
            // The product for one unit decides both the currency and the price; a money type other
            // than gold or silver does nothing.
            Framework.StuffProduct stuffProduct = GS.resourceParser.getStuffProfuctForIdAndCount(data.getId(), 1);
            if (stuffProduct.getMoneyType() == ProductMoneyType.gold)
            {
                if (Game.getMonetaryManager().TotalGold >= stuffProduct.getPrice())
                {
                    // The item is added before the currency is removed. The statistics call puts a
                    // gold price in its third argument and 0 in its second, while silver purchases
                    // swap them.
                    PlayerStuffAPI.addItem(data.getId(), 1);
                    int[] spent = Game.getMonetaryManager().RemoveGold(stuffProduct.getPrice());
                    if (Singleton<StatisticController>.Instance != null)
                    {
                        Singleton<StatisticController>.Instance.PurchaseRequest(data.getId(), 0, stuffProduct.getPrice(), spent);
                    }
                    this.updateView();
                    Singleton<PortalPanel>.GetSingleton().updatePortalPanelView();
                    LocalSaver.save();
                }
                else
                {
                    // Short of gold, nothing is bought and the bank opens; the silver branch does
                    // the same.
                    Singleton<BankController>.GetSingleton().ShowBank();
                }
            }
            else if (stuffProduct.getMoneyType() == ProductMoneyType.silver)
            {
                if (Game.getMonetaryManager().TotalSilver >= stuffProduct.getPrice())
                {
                    PlayerStuffAPI.addItem(data.getId(), 1);
                    int[] spent = Game.getMonetaryManager().RemoveSilver(stuffProduct.getPrice());
                    if (Singleton<StatisticController>.Instance != null)
                    {
                        Singleton<StatisticController>.Instance.PurchaseRequest(data.getId(), stuffProduct.getPrice(), 0, spent);
                    }
                    this.updateView();
                    Singleton<PortalPanel>.GetSingleton().updatePortalPanelView();
                    LocalSaver.save();
                }
                else
                {
                    Singleton<BankController>.GetSingleton().ShowBank();
                }
            }
        }, delegate
        {
        });
    }

    /// <summary>
    /// Needed minus owned, so 3 needed and 1 owned gives 2; the result turns negative when more
    /// than needed are owned.
    /// </summary>
    public int getNotAvailableStuffsCount()
    {
        return GamePlay.getNeededStuffCountToOpenPortal(this.stuffId) - PlayerStuffAPI.getItemCount(this.stuffId);
    }

    /// <summary>
    /// Product looked up for the full needed count; PortalPanel multiplies its price by the missing
    /// count.
    /// </summary>
    public Framework.StuffProduct getStuffProduct()
    {
        return GS.resourceParser.getStuffProduct(this.stuffId, GamePlay.getNeededStuffCountToOpenPortal(this.stuffId));
    }
}
