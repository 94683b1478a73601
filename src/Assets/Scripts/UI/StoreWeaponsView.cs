/*
 * Shows one weapon in a store slot: its localized name, an instance of its game prefab, and a
 * silver or gold buy button labelled with the price. Setup clears the previous weapon through
 * ResetWeapon, then builds the view and button and wires two handlers. The buy handler checks the
 * player's balance and either asks to confirm and records the purchase, or offers to go to the
 * bank. Tapping the slot shows a description hint above it.
 */
using UnityEngine;

public class StoreWeaponsView : MonoBehaviour
{
	#region Inspector
	public SpriteText nameText;
	#endregion
	
	#region Fields
	GameObject view;
	
	/// <summary>
	/// Local offsets under this slot: the buy button sits 68 units below the weapon view, and both
	/// use z -0.2.
	/// </summary>
	Vector3 localViewPosition = new Vector3(0.0f, 0.0f, -0.2f);
	
	Vector3 localBuyButtonPosition = new Vector3(0.0f, -68.0f, -0.2f);
	
	InventoryObjectInfo objectInfo;
	
	UIButton buyButton;
	#endregion
	
	#region Methods
	/// <summary>
	/// Each call instantiates a new view parented to this slot. The caller keeps it in view, and
	/// ResetWeapon destroys it.
	/// </summary>
	GameObject GetView()
	{
		if (objectInfo == null)
		{
			return null;
		}
		GameObject prefab = objectInfo.GetGamePrefab();
		GameObject view = Instantiate(prefab) as GameObject;
		view.transform.parent = transform;
		view.transform.localPosition = localViewPosition;
		view.transform.localScale = Vector3.one;

		return view;
	}
	
	UIButton GetBuyButton()
	{
		if (objectInfo == null)
		{
			return null;
		}
		
		GameObject prefab = null;
		GameObject buttonObject = null;
		
		// Money1 prices use the silver button prefab, and any other money type gets the gold one.
		if (objectInfo.GetMoneyType() == InventoryObjectInfo.ConsumableMoneyType.Money1)
		{
			prefab = (GameObject) Resources.Load("UniversalSilverButtonWithText", typeof(GameObject));
		}
		else
		{
			prefab = (GameObject) Resources.Load("UniversalGoldButtonWithText", typeof(GameObject));
		}
		
		if (prefab)
		{
			buttonObject = Utility.CreateObject(prefab);
			buttonObject.transform.parent = transform;
			buttonObject.transform.localPosition = localBuyButtonPosition;
			buttonObject.transform.localScale = Vector3.one;
			
			buttonObject.GetComponent<UIButton>().Text = objectInfo.GetPrice().ToString();
		}
		
		return buttonObject.GetComponent<UIButton>();
	}
	
	public void ResetWeapon()
	{
		if (nameText)
		{
			nameText.Text = string.Empty;
		}
		
		if (view)
		{
			Destroy(view);
			view = null;
		}
		
		if (buyButton)
		{
			Destroy(buyButton.gameObject);
			buyButton = null;
		}
		
		// Clearing the tap action and objectInfo leaves an empty slot with no working handlers,
		// since both handlers check objectInfo.
		GetComponent<TapReceiver>().tapAction = null;
		
		objectInfo = null;
	}
	
	public void Setup(InventoryObjectInfo info)
	{
		// Clears any previous weapon first, so repeated Setup calls don't stack views or buttons.
		ResetWeapon();
		objectInfo = info;
		
		nameText.Text = objectInfo.getNameLoc();
		
		view = GetView();
		
		buyButton = GetBuyButton();
		
		// The handler reads objectInfo at click time and does nothing while a modal dialog is
		// open.
		buyButton.SetValueChangedDelegate(delegate(IUIObject bb) 
		{
			if (objectInfo != null && !Utility.ExistModalDialog)
			{
				if (SoundController.Instance)
				{
					SoundController.Instance.BuyItem();
				}
				
				if (objectInfo.GetMoneyType() == InventoryObjectInfo.ConsumableMoneyType.Money1)
				{
					// With enough silver, a confirm dialog shows the item. Confirming adds it to
					// GS.Player, removes the silver and reports the price in the silver argument
					// together with the removed values.
					if (Game.getMonetaryManager().TotalSilver >= objectInfo.GetPrice())
					{
						GameObject item = Instantiate(objectInfo.GetGamePrefab()) as GameObject;
				
						Utility.ShowUniversalDialog(string.Empty, Localizator.getText("BuyAgree"), item, 
							delegate()
			            	{
								GS.Player.AddInventoryItem(objectInfo.PrefabId);
								int[] values = Game.getMonetaryManager().RemoveSilver(objectInfo.GetPrice());
				                SoundController.Instance.PlayButtonSound1();
								if (Singleton<StatisticController>.Instance)
								{
									Singleton<StatisticController>.Instance.PurchaseRequest(objectInfo.PrefabId, objectInfo.GetPrice(), 0, values);
								}
							
							},
							delegate()
							{	
							});	
					}
					else
					{
			                SoundController.Instance.PlayButtonSound1();
				
						// With too little silver, the dialog shows a silver sprite. Its confirm
						// callback hides the store panel and then opens the bank.
						GameObject silver = Utility.CreateObject("Items/SILVER_SPRITE");
						
						Utility.ShowUniversalDialog(string.Empty, Localizator.getText("NotEnoughGoldText"), silver, 
							delegate()
			            	{
								StoreInventoryController.Instance.HidePanel(
										delegate()
										{
											Singleton<BankController>.GetSingleton().ShowBank();
										}
								);
							},
							null
						);				
					}
				}
				else if (objectInfo.GetMoneyType() == InventoryObjectInfo.ConsumableMoneyType.Money2)
				{
					// Mirrors the silver path, except the item goes to GS.UserInfo with a trimmed
					// id and the price is reported in the gold argument.
					if (Game.getMonetaryManager().TotalGold >= objectInfo.GetPrice())
					{
						GameObject item = Instantiate(objectInfo.GetGamePrefab()) as GameObject;
				
						Utility.ShowUniversalDialog(string.Empty, Localizator.getText("BuyAgree"), item, 
							delegate()
			            	{
								GS.UserInfo.AddInventoryItem(objectInfo.PrefabId.Trim());
								int[] values = Game.getMonetaryManager().RemoveGold(objectInfo.GetPrice());
								SoundController.Instance.PlayButtonSound1();
								if (Singleton<StatisticController>.Instance)
								{
									Singleton<StatisticController>.Instance.PurchaseRequest(objectInfo.PrefabId, 0, objectInfo.GetPrice(), values);
								}
							},
							delegate()
							{	
							});	
					}
					else
					{
			                SoundController.Instance.PlayButtonSound1();
				
						GameObject gold = Utility.CreateObject("Items/GOLD4");
						
						Utility.ShowUniversalDialog(string.Empty, Localizator.getText("NotEnoughGoldText"), gold, 
							delegate()
			            	{
								StoreInventoryController.Instance.HidePanel(
										delegate()
										{
											Singleton<BankController>.GetSingleton().ShowBank();
										}
								);
							},
							null
						);				
					}
				}
			}
			
		});
		
		GetComponent<TapReceiver>().tapAction = delegate(Vector2 pos) 
		{
			// The hint shows only when the object under the tap position has this slot's name.
			if (Utility.MCObjName(pos) == name)
			{
				if (objectInfo != null && !Utility.ExistModalDialog)
				{
					float x = transform.position.x;
					// The hint starts half the sprite height plus 89 above the slot's position. A
					// sprite of height 200 puts it 189 above, at z -50.
					float y = transform.position.y + GetComponent<SpriteBase>().height * 0.5f + 89f;
					float z = -50f;
					
					Vector3 startPos = new Vector3(x, y, z);
		                
		            string text = objectInfo.getWeaponDescriptionLoc();
					
					HintWindow.Show(objectInfo.getNameLoc(), text, startPos);
				}
			}
		};
	}
	#endregion
}
