/*
 * Applies the results of in-game purchases. Purchase records an optional offer id and shows a wait
 * overlay, and PurchaseSuccess or PurchaseFail removes that overlay. On success the product id is
 * looked up in the bank catalogue: catalogue products grant silver (Money1) or gold (Money2),
 * doubled or with a bonus offer when they are stock items and a stock action is valid, and each
 * grant is reported to StatisticController. Ids missing from the catalogue go to
 * paymentSaleObject, which handles a fixed set of bundle ids. Bonus offers hand out their items
 * through EffectsController and queue an after-message window for when no dialog is open.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

[AddComponentMenu("FC/Controllers/StoreKitHandler")]
[RequireComponent(typeof(StoreKitEventsHandler))]
public class StoreKitHandler : Singleton<StoreKitHandler>
{
	private StoreKitEventsHandler skHandler;
    /// <summary>
    /// Static, so it is shared by every StoreKitHandler: the first instance to reach Start sets it
    /// and survives scene loads, and later ones destroy themselves.
    /// </summary>
    static private bool mStarted = false;
    /// <summary>
    /// Set by Purchase and read by giveOffer when a Bonus stock action applies; it keeps the value
    /// from the last Purchase call.
    /// </summary>
    private string bonus_offer_id;
    
    private bool productsReceived = false;
    
    /// <summary>
    /// Runs in Start rather than Awake, so a duplicate exists until its first frame before it is
    /// destroyed.
    /// </summary>
    void Start () {
        if(!mStarted)
        {
            mStarted = true;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }  
    }
    
    /// <summary>
    /// Handles purchase ids absent from the bank catalogue: each known id adds a fixed gold amount,
    /// emits tool and consumable objects at (0,0,-20) and reports the payment with the last flag
    /// true. Any other id grants and reports nothing.
    /// </summary>
    public void paymentSaleObject(string productId) {
        
		if (productId == "m8stery") {
				Game.getMonetaryManager ().AddGold (3000,true);
				Singleton<EffectsController>.GetSingleton().emitToolObject("T0009", new Vector3(0,0,-20),10);
				Singleton<EffectsController>.GetSingleton().emitToolObject("T0008", new Vector3(0,0,-20),10);
				Singleton<EffectsController>.GetSingleton().emitConsumableObject("C00006", new Vector3(0,0,-20),10);
            
            	Singleton<StatisticController>.Instance.PaymentsRequest(1500, productId, 200, true);
            
        } else if (productId == "m7stery"){
				Game.getMonetaryManager ().AddGold (80,true);
				Singleton<EffectsController>.GetSingleton().emitToolObject("T0008", new Vector3(0,0,-20),1);
				Singleton<EffectsController>.GetSingleton().emitConsumableObject("C00002", new Vector3(0,0,-20),1);
            
            	Singleton<StatisticController>.Instance.PaymentsRequest(80, productId, 10, true);
        } else if (productId == "m6stery"){
				Game.getMonetaryManager ().AddGold (5,true);
				Singleton<EffectsController>.GetSingleton().emitToolObject("T0001", new Vector3(0,0,-20),1);
            
            	Singleton<StatisticController>.Instance.PaymentsRequest(5, productId, 1, true);
        }
    }

    private void giveOffer() {
        
        // Looks up the offer id saved by Purchase; a null result skips both the item grants and
        // the after-message.
        Offer myOffer = Singleton<BankStockController>.GetSingleton().getOffer(bonus_offer_id);
            
        if (myOffer != null) {
            foreach(KeyValuePair<string, int> item in myOffer.getBonusItemsArray()) {
                InventoryObjectInfo obj = null;
                // Each bonus entry is an item id with a quantity; it is emitted as a weapon if
                // ResourceAPI knows it as one, otherwise as a bonus, and ids matching neither are
                // skipped.
                if (ResourceAPI.ExistWeaponWithId(item.Key, out obj)) {
                    Singleton<EffectsController>.GetSingleton().emitWeaponContinously(item.Key, new Vector3(0,0,-20), item.Value, 20);
                } else if (ResourceAPI.ExistBonusWithId(item.Key, out obj)) {
                    Singleton<EffectsController>.GetSingleton().emitBonusContinously(item.Key, new Vector3(0,0,-20), item.Value, 20);
                }
            }
            StartCoroutine(c_showOfferAfterMessage(myOffer));
        }
        
    }
    
    /// <summary>
    /// Polls every 0.1 seconds until no active or modal dialog remains, then opens a TextInfoWindow
    /// at z -70 with the offer's after-message, so the message appears only once other dialogs are
    /// gone.
    /// </summary>
    private IEnumerator c_showOfferAfterMessage(Offer offer) {
        
        while (Utility.ExistActiveDialog || Utility.ExistModalDialog) {
            yield return new WaitForSeconds(0.1f);
        }
        
        GameObject prefab = PrefabsHolder.GetTextInfoWindowPrefab();
        GameObject instance = (GameObject)GameObject.Instantiate(prefab, new Vector3(0,0,-70), Quaternion.identity);
        instance.GetComponent<TextInfoWindow>().initWithText(offer.getAfterMessage());
    }
    
    private void RestoreAndValidateCompletedTransactions()
    {
       
    }

    public bool canMakePayments() {
        return true;
    }

    /// <summary>
    /// Stores the offer id and shows the "WaitPurchase" overlay at z -490; PurchaseSuccess or
    /// PurchaseFail later removes the overlay by that same name.
    /// </summary>
    public void Purchase(string pid, string offer_id)
	{
        bonus_offer_id = offer_id;
        WaitTexture.CreateTexture("WaitPurchase", new Vector3(0, 0, -490));
	}

    /// <summary>
    /// Resolves the product through DBGameInfoController using productId.ToString(). Price is
    /// reported rounded up, so 4.99 becomes 5, and the last PaymentsRequest argument is false on
    /// the silver branch and true on the gold branch.
    /// </summary>
    public void PurchaseSuccess(object productId)
    {
        BankProduct product = Singleton<DBGameInfoController>.GetSingleton().GetBankProduct(productId.ToString());
        if (product != null)
        {
            if (product.ProductType == InventoryObjectInfo.ConsumableMoneyType.Money1)
            {
                if (product.IsStock)
                {
                    // For stock items the grant depends on the active stock action: DoubleMoney
                    // and any type other than Bonus give Count × 2, Bonus gives Count plus
                    // giveOffer, and no valid action gives Count. Example: Count 100 under
                    // DoubleMoney adds 200 silver and reports 200.
                    if (Singleton<BankStockController>.GetSingleton().IsActionValid())
                    {
                        if (Singleton<BankStockController>.GetSingleton().GetActiveStockType() == BankStockController.StockType.DoubleMoney)
                        {
                            Game.getMonetaryManager().AddSilver(product.Count * 2, true, false);
                            Singleton<StatisticController>.Instance.PaymentsRequest(product.Count * 2, product.ProductId, (int)Math.Ceiling(product.Price), false);
                        }
                        else if (Singleton<BankStockController>.GetSingleton().GetActiveStockType() == BankStockController.StockType.Bonus) {
                            
                            Game.getMonetaryManager().AddSilver(product.Count, true, false);
                            Singleton<StatisticController>.Instance.PaymentsRequest(product.Count, product.ProductId, (int)Math.Ceiling(product.Price), false);
                            giveOffer();
                        }
                        else
                        {
                            Game.getMonetaryManager().AddSilver(product.Count * 2, true, false);
                            Singleton<StatisticController>.Instance.PaymentsRequest(product.Count * 2, product.ProductId, (int)Math.Ceiling(product.Price), false);
                        }

                    }
                    else
                    {
                        Game.getMonetaryManager().AddSilver(product.Count, true, false);
                        Singleton<StatisticController>.Instance.PaymentsRequest(product.Count, product.ProductId, (int)Math.Ceiling(product.Price), false);
                    }
                }
                else {
                    Game.getMonetaryManager().AddSilver(product.Count, true, false);
                    Singleton<StatisticController>.Instance.PaymentsRequest(product.Count, product.ProductId, (int)Math.Ceiling(product.Price), false);
                }
                
            }
            else if (product.ProductType == InventoryObjectInfo.ConsumableMoneyType.Money2)
            {
                // Same decision tree as the Money1 branch, but amounts are added with AddGold.
                if (product.IsStock)
                {
                    if (Singleton<BankStockController>.GetSingleton().IsActionValid())
                    {
                        if (Singleton<BankStockController>.GetSingleton().GetActiveStockType() == BankStockController.StockType.DoubleMoney)
                        {
                            Game.getMonetaryManager().AddGold(product.Count * 2, true);
                            Singleton<StatisticController>.Instance.PaymentsRequest(product.Count * 2, product.ProductId, (int)Math.Ceiling(product.Price), true);
                        }
                        else if (Singleton<BankStockController>.GetSingleton().GetActiveStockType() == BankStockController.StockType.Bonus) {
                            
                            Game.getMonetaryManager().AddGold(product.Count, true);
                            Singleton<StatisticController>.Instance.PaymentsRequest(product.Count, product.ProductId, (int)Math.Ceiling(product.Price), true);
                            giveOffer();
                        }
                        else
                        {
                            Game.getMonetaryManager().AddGold(product.Count * 2, true);
                            Singleton<StatisticController>.Instance.PaymentsRequest(product.Count * 2, product.ProductId, (int)Math.Ceiling(product.Price), true);
                        }
                    }
                    else
                    {
                        Game.getMonetaryManager().AddGold(product.Count, true);
                        Singleton<StatisticController>.Instance.PaymentsRequest(product.Count, product.ProductId, (int)Math.Ceiling(product.Price), true);
                    }
                } else {
                    Game.getMonetaryManager().AddGold(product.Count, true);
                    Singleton<StatisticController>.Instance.PaymentsRequest(product.Count, product.ProductId, (int)Math.Ceiling(product.Price), true);
                }
                
            }
        }
        else {
            // Catalogue miss: the raw id is handed to paymentSaleObject.
            paymentSaleObject(productId.ToString());
        }
        
        // Reached on each path through the method, so the overlay shown by Purchase is removed
        // after every success callback that returns normally.
        WaitTexture.DestroyTexture("WaitPurchase");
    }

    public void PurchaseFail(object error) 
    {
        WaitTexture.DestroyTexture("WaitPurchase");
    }
    
    /// <summary>
    /// Only prints the received product data to the Unity console.
    /// </summary>
    public void ProductsReceived(object products) {
        
        print(products.ToString());
    }
    
    void Update() {
        if (!productsReceived) {
            productsReceived = true;
        }
    }
}
