/*
 * Shows one bank product row: count, price, a coin icon for the money type and a buy button.
 * SetupView first clears whatever an earlier setup added, then fills the row and, while a
 * promotion is valid, adds a red frame for stock products during a double-money stock or, for a
 * bonus stock, an offer badge found by offer_id, shifting the icon and texts right to make room.
 * Pressing buy on Android starts a purchase for a fixed set of product ids.
 */
using System.Collections.Generic;
using UnityEngine;

public class BankViewv2 : MonoBehaviour {
	
	#region Editor Properties
	public SpriteText forText;
	public SpriteText countText;
	public SpriteText priceText;
    private GameObject coinIcon;
	public UIButton buyButton;
    InventoryObjectInfo.ConsumableMoneyType mMoneyType;
    BankProduct mBankProduct;
    /// <summary>
    /// Set per row; it selects this row's bonus offer and is passed along with the purchase.
    /// </summary>
    public string offer_id;


    /// <summary>
    /// Rightward shifts applied when an offer badge is added; ResetView subtracts the count and
    /// for-text shifts again so repeated setups do not drift.
    /// </summary>
    private float coinRightOffset = 60;
    private float forTextOffset = 15;
    private float countRightOffset = 30 ;
    private Vector3 localPositionOfCoinView = new Vector3(-220,-7, -0.6f);
    private Vector3 LOCAL_POSITION_OF_STOCK_FOR_TEXT = new Vector3(20,-7,-0.2f);
    private Vector3 LOCAL_POSITION_OF_STOCK_RED_FRAME = new Vector3(-144.2f, 0, 0);
    private Vector3 localOfferViewPosition = new Vector3(-78,4.5f, -0.2f);
	#endregion

	#region Private fields
	private List<BankProduct> mBankProducts;
	private int mCount;
	private float mPrice;
	private bool mIsStockProduct;
	private GameObject mStockFrameInstance;
	private GameObject mOfferInstance;
	#endregion
	#region Methods
	
    /// <summary>
    /// Editor markers for where the coin icon and the stock frame are placed.
    /// </summary>
    void OnDrawGizmos() {
        Gizmos.color = Color.red;
        Vector3 temp =  transform.TransformPoint(localPositionOfCoinView);
        Gizmos.DrawSphere(temp, 5);

        Gizmos.color = Color.blue;
        temp = transform.TransformPoint(LOCAL_POSITION_OF_STOCK_RED_FRAME);
        Gizmos.DrawSphere(temp, 5);
    }

    /// <summary>
    /// The text shifts are undone only when an offer badge existed, matching the one case in which
    /// they were applied; the coin icon needs no undo because it is destroyed and rebuilt.
    /// </summary>
    private void ResetView() {
        countText.Text = string.Empty;
        priceText.Text = string.Empty;
        if(coinIcon) {
            GameObject.Destroy(coinIcon);
            coinIcon = null;
        }
        if(mStockFrameInstance) {
            Destroy(mStockFrameInstance);
            mStockFrameInstance = null;
        }
        if(mOfferInstance) {
            Destroy(mOfferInstance);
            mOfferInstance = null;
            countText.transform.localPosition -= (Vector3.right * countRightOffset);
            forText.transform.localPosition -= (Vector3.right * forTextOffset);
        }
        // Null clears the buy handler, so a row reset without a product does not react to presses.
        buyButton.SetValueChangedDelegate(null);
    }

	/// <summary>
	/// A null product leaves the row empty with no buy handler.
	/// </summary>
	public void SetupView(BankProduct pBankProduct) {
        ResetView();

        mBankProduct = pBankProduct;
        if(mBankProduct != null) {
            mCount = mBankProduct.Count;
            mPrice = mBankProduct.Price;
            mMoneyType = mBankProduct.ProductType;

            CreateCoinsIcon();
            buyButton.SetValueChangedDelegate(OnBuyButton);

            countText.Text = mCount.ToString();
            // Price with two decimals and a dollar sign, e.g. 4.99 shows as 4.99$ and 5 as 5.00$.
            priceText.Text = string.Format("{0:F2}$",mPrice);

            mIsStockProduct = mBankProduct.IsStock;
            UpdateForStockView(mIsStockProduct);
        }		
	}

	private void SetupView(int pCount, float pPrice, InventoryObjectInfo.ConsumableMoneyType pMoneyType, bool pIsStockProduct) {
		ResetView();

		mCount = pCount;
		mPrice = pPrice;
		mMoneyType = pMoneyType;

		CreateCoinsIcon();
		buyButton.SetValueChangedDelegate(OnBuyButton);

		countText.Text = mCount.ToString();
		priceText.Text = string.Format("{0:F2}$", mPrice);

		mIsStockProduct = pIsStockProduct;
		UpdateForStockView(mIsStockProduct);
	}

    /// <summary>
    /// The frame branch requires a DoubleMoney stock and the badge branch a Bonus stock.
    /// </summary>
    private void UpdateForStockView(bool isStock) {
        if(isStock && Singleton<BankStockController>.GetSingleton(false).IsActionValid() && Singleton<BankStockController>.GetSingleton().GetActiveStockType() == BankStockController.StockType.DoubleMoney) {
            Vector3 pos = LOCAL_POSITION_OF_STOCK_RED_FRAME;
            GameObject prefab= Resources.Load("StockProductFrame", typeof(GameObject)) as GameObject;
            mStockFrameInstance = Instantiate(prefab) as GameObject;
            mStockFrameInstance.transform.parent = this.transform;
            mStockFrameInstance.transform.localPosition = pos;
            // Sets the for-text to a fixed position rather than shifting it.
            forText.transform.localPosition = LOCAL_POSITION_OF_STOCK_FOR_TEXT;
        }
        var stockController = Singleton<BankStockController>.GetSingleton();
        if(stockController.IsActionValid() && stockController.GetActiveStockType() ==BankStockController.StockType.Bonus && !string.IsNullOrEmpty(offer_id)) {
           Offer of = stockController.getOffer(offer_id);
            if(of != null) {
                // The badge prefab is chosen by the offer's id, such as offer_2.
                GameObject prefab = PrefabsHolder.GetOfferPrefab(of.getOfferId());
                GameObject instance = (GameObject) Instantiate(prefab);
                instance.transform.parent = this.transform;
                instance.transform.localPosition = localOfferViewPosition;
                instance.transform.localScale =Vector3.one;
                instance.GetComponent<BonusStockView>().initWithOffer(of);
                mOfferInstance = instance;

                // Makes room for the badge by moving the coin icon 60, the count 30 and the
                // for-text 15 units right.
                coinIcon.transform.localPosition += (Vector3.right * coinRightOffset);
                countText.transform.localPosition += (Vector3.right *countRightOffset);
                forText.transform.localPosition += (Vector3.right * forTextOffset);
            }
        }
    }

	private void CreateCoinsIcon() {
		GameObject icon = null;

		// Money1 shows silver coins and Money2 gold coins; any other type gets no icon.
		switch(mMoneyType) {
		case InventoryObjectInfo.ConsumableMoneyType.Money1:
			Utility.LoadPrefabIfNeeded(ref icon, "Items/SilverCoins");
			break;
		case InventoryObjectInfo.ConsumableMoneyType.Money2:
			Utility.LoadPrefabIfNeeded(ref icon, "Items/GoldCoins");
			break;
		}
		if(icon) {
            coinIcon = Instantiate(icon) as GameObject;
			coinIcon.transform.parent = this.transform;
            coinIcon.transform.localPosition = localPositionOfCoinView;
		}
	}

	private void OnBuyButton(IUIObject btn) {
		// Ignored while a modal dialog is open or no player exists.
		if(!Utility.ExistModalDialog && GS.Player != null) {
			

			if(SoundController.Instance) {
				SoundController.Instance.BuyItem();
			}

			// Only on Android and only for the five listed ids is a purchase started, through both
			// purchase calls with the same product id; the offer id goes only to the first.
			if (Application.platform == RuntimePlatform.Android){
				switch(mBankProduct.ProductId) {
				case "m1stery":
				case "m2stery":
				case "m3stery":
				case "m4stery":
				case "m5stery":
					Singleton<StoreKitHandler>.GetSingleton().Purchase(mBankProduct.ProductId, offer_id);
					AmazonIAP.initiatePurchaseRequest(mBankProduct.ProductId);
					break;
				}
			}
		}
	}
	#endregion
}
