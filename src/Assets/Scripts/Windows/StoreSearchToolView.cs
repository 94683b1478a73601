/*
 * One cell of the store tool panel. SetupView fills the name and price, spawns a silver or gold
 * buy button and a copy of the item prefab as children, and hooks up the buy and tap handlers;
 * ResetView undoes all of this. Tapping the cell shows a hint with the item's localized
 * description. Buying asks for confirmation in a dialog, and on accept it adds the item, deducts
 * the currency, reports the purchase and saves. When funds are short, the dialog offers to close
 * the panel and open the bank.
 */
using UnityEngine;

public class StoreSearchToolView : MonoBehaviour
{
		InventoryObjectInfo mObjectInfo;

		GameObject mSilverButtonPrefab;
		GameObject mGoldButtonPrefab;
		
		public SpriteText toolName;
		public SpriteText toolPrice;
		
		/// <summary>
		/// Local positions for the spawned item copy and the buy button; the button sits 68 units
		/// below the item.
		/// </summary>
		private Vector3 mLocalViewPosition = new Vector3 (0f, 0f, -0.2f);
		private Vector3 mLocalBuyButtonPosition = new Vector3 (0f, -68f, -0.2f);
		
		private UIButton buyButton;
		private GameObject toolView;
		
		#region create/clear methods
	
		/// <summary>
		/// Also works on an empty cell, since each child is destroyed only if present. Clearing the
		/// delegates and mObjectInfo makes later taps and buy clicks do nothing.
		/// </summary>
		public void ResetView ()
		{
				toolName.Text = string.Empty;
				toolPrice.Text = string.Empty;
			
				if (toolView) {
						Destroy (toolView);
						toolView = null;
				}
		
				if (buyButton) {
						// The delegate is cleared before Destroy because Unity removes the object
						// only at the end of the frame.
						buyButton.SetValueChangedDelegate (null);
						Destroy (buyButton.gameObject);
						buyButton = null;
				}
		
				mObjectInfo = null;
			
				GetComponent<TapReceiver>().SetTapAction (null);
		}
	
		public void SetupView (InventoryObjectInfo pObjectInfo)
		{
				// Resets first so a reused cell never keeps the previous item's children.
				ResetView ();
				
				// Each button prefab is loaded from Resources once per view and then reused.
				if (!mSilverButtonPrefab) {
						mSilverButtonPrefab = Resources.Load ("SilverButton", typeof(GameObject)) as GameObject;
				}
		    	if (!mGoldButtonPrefab) {
						mGoldButtonPrefab = Resources.Load ("GoldButton", typeof(GameObject)) as GameObject;
				}
		
				mObjectInfo = pObjectInfo;
			
				toolName.Text = mObjectInfo.getNameLoc ();
				toolPrice.Text = mObjectInfo.GetPrice ().ToString ();		

				buyButton = CreateBuyButton ();
				toolView = CreateToolView ();
		
				buyButton.SetValueChangedDelegate (OnBuy);
		
				GetComponent<TapReceiver>().SetTapAction (OnTouch);
		}
	
		#endregion
	
		#region sprite create section
	
		private UIButton CreateBuyButton ()
		{
				// Money1 gets the silver button; every other money type, Money2 included, gets the
				// gold one.
				if (mObjectInfo.GetMoneyType () == InventoryObjectInfo.ConsumableMoneyType.Money1) {
						GameObject newCellButtonObject = Instantiate (mSilverButtonPrefab) as GameObject;
						newCellButtonObject.transform.parent = transform;
						newCellButtonObject.transform.localPosition = mLocalBuyButtonPosition;

						return newCellButtonObject.GetComponent<UIButton> ();
				} else {
						GameObject newCellButtonObject = Instantiate (mGoldButtonPrefab) as GameObject;
						newCellButtonObject.transform.parent = transform;
						newCellButtonObject.transform.localPosition = mLocalBuyButtonPosition;

						return newCellButtonObject.GetComponent<UIButton> ();
				}
		}
	
		private GameObject CreateToolView ()
		{
				if (mObjectInfo == null) {
						return null;
				}

				GameObject toolObj = Instantiate (mObjectInfo.GetGamePrefab ()) as GameObject;
				toolObj.transform.parent = transform;
				toolObj.transform.localPosition = mLocalViewPosition;
		
				return toolObj;
		}
		
		#endregion
		
		#region hint show section
		
		private void OnTouch (Vector2 position)
		{
				// Shows a hint only when U.MainCameraHitName returns this object's name, an item
				// is set and no modal dialog is open.
				if (U.MainCameraHitName (position) == name && mObjectInfo != null && !Utility.ExistModalDialog) {
						float posX = transform.position.x;
						// Puts the hint above the cell: for a cell height of 200, posY is (200 +
						// 178) * 0.5 = 189 above the cell's y.
						float posY = transform.position.y + (GetComponent<SpriteBase>().height + 178f) * 0.5f;
						float posZ = -50f;
						Vector3 hintPosition = new Vector3 (posX, posY, posZ);
						
						string hintDescription = mObjectInfo.getToolDescriptionLoc ();
						HintWindow.Show (mObjectInfo.getNameLoc (), hintDescription, hintPosition);
				}
		}
	
		#endregion
	
		#region buy section
	
		private void OnBuy (IUIObject btn)
		{
				if (mObjectInfo != null && !Utility.ExistModalDialog) {	
						// The buy sound plays on every accepted click, before funds are checked.
						if (SoundController.Instance) {
								SoundController.Instance.BuyItem ();
						}
			
						if (mObjectInfo.GetMoneyType () == InventoryObjectInfo.ConsumableMoneyType.Money1) {
								if (Game.getMonetaryManager ().TotalSilver >= mObjectInfo.GetPrice ()) {
										
										// A fresh copy of the item prefab is passed to the dialog
										// as its picture.
										GameObject confirmPrefab = Instantiate (mObjectInfo.GetGamePrefab ()) as GameObject;
			
										Utility.ShowUniversalDialog (string.Empty, Localizator.getText ("BuyAgree"), confirmPrefab, () => {
												// On confirm, the item is added and silver removed.
												// RemoveSilver's returned array goes to
												// PurchaseRequest with the price in the silver
												// argument and 0 for gold, and the game saves last.
												GS.Player.AddInventoryItem (mObjectInfo.PrefabId);
												int[] transactionParams = Game.getMonetaryManager ().RemoveSilver (mObjectInfo.GetPrice ());
												
												if (SoundController.Instance) {
														SoundController.Instance.PlayButtonSound1 ();
												}

												if (Singleton<StatisticController>.Instance) {
														Singleton<StatisticController>.Instance.PurchaseRequest(mObjectInfo.PrefabId, mObjectInfo.GetPrice(), 0, transactionParams);
												}
			
												LocalSaver.save ();
										}, () => {
										});
								} else {
										//not enough money
										if (SoundController.Instance) {
												SoundController.Instance.PlayButtonSound1 ();
										}

										// Accepting closes the store panel first; the bank then
										// opens from the panel's close callback.
										Utility.ShowUniversalDialog (string.Empty, Localizator.getText ("NotEnoughGoldText"), Utility.CreateObject ("Items/SILVER_SPRITE"), () => {
												if (Singleton<StoreSearchToolPanel>.GetSingleton(false)) {
														Singleton<StoreSearchToolPanel>.GetSingleton(false).CloseWithAction (() => {
																Singleton<BankController>.GetSingleton(false).ShowBank();
														});
												}
										}, null);
								}
						} else if (mObjectInfo.GetMoneyType () == InventoryObjectInfo.ConsumableMoneyType.Money2) {
								if (Game.getMonetaryManager ().TotalGold >= mObjectInfo.GetPrice ()) {
										GameObject confirmPrefab = Instantiate (mObjectInfo.GetGamePrefab ()) as GameObject;
			
										Utility.ShowUniversalDialog (string.Empty, Localizator.getText ("BuyAgree"), confirmPrefab, () => {
												GS.Player.AddInventoryItem (mObjectInfo.PrefabId);
												// Mirrors the silver branch, with the price passed
												// as the third PurchaseRequest argument and 0 as the
												// second.
												int[] transactionParams = Game.getMonetaryManager ().RemoveGold (mObjectInfo.GetPrice ());
												
												if (SoundController.Instance) {
														SoundController.Instance.PlayButtonSound1 ();
												}

												if (Singleton<StatisticController>.Instance) {
														Singleton<StatisticController>.Instance.PurchaseRequest(mObjectInfo.PrefabId, 0, mObjectInfo.GetPrice(), transactionParams);
												}
			
												LocalSaver.save ();
										}, () => {
										});
								} else {
										//not enough money
										if (SoundController.Instance) {
												SoundController.Instance.PlayButtonSound1 ();
										}

										Utility.ShowUniversalDialog (string.Empty, Localizator.getText ("NotEnoughGoldText"), Utility.CreateObject ("Items/GOLD4"), () => {
												Singleton<StoreSearchToolPanel>.GetSingleton(false).CloseWithAction (() => {
														Singleton<BankController>.GetSingleton(false).ShowBank();
												});
										}, null);
								}
						}
				}
		}
	
		#endregion
}
