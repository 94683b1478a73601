using UnityEngine;

/// <summary>
/// Shows one tool item in a store slot and handles tapping and buying it. Init resets the slot,
/// sets the name label and creates the price button and then the item view as children. It wires
/// the button to Buy and the TapReceiver to Tap. Tap shows the tool description in a hint window
/// above the slot. Buy checks the silver or gold balance, then shows a confirmation that grants the
/// item, removes the price, records the purchase and saves, or a dialog leading to the bank.
/// </summary>
public class MStoreToolView : MonoBehaviour
{
	public SpriteText itemName;
	
	private UIButton buyButton;
	private GameObject view;

	InventoryObjectInfo objectInfo;
	
	Vector3 localViewPosition = new Vector3(0,0,-0.2f);
	Vector3 localBuyButtonPosition = new Vector3(0,-68,-0.2f);
	
	/// <summary>
	/// Detaches the Buy handler before destroying the button, because Destroy only takes effect
	/// after the current frame.
	/// </summary>
	public void ResetView()
	{
		itemName.Text = string.Empty;
		
		if(view){
			Object.Destroy(view);
			view = null;	
		}
		
		if (buyButton)
		{
			buyButton.SetValueChangedDelegate(null);
			Object.Destroy(buyButton.gameObject);
			buyButton = null;
		}
		objectInfo = null;
		// Requires a TapReceiver on the same GameObject.
		GetComponent<TapReceiver>().tapAction = null;
	}
	
	/// <summary>
	/// Reads objectInfo without a null check, so Init must set it first. Both button prefabs must
	/// load, because the button is only created when the load succeeds.
	/// </summary>
	public UIButton GetButton() {
		GameObject buyButtonPrefab = null;
		GameObject button = null;
		
		if(objectInfo.GetMoneyType() == InventoryObjectInfo.ConsumableMoneyType.Money1){
			buyButtonPrefab = (GameObject)Resources.Load("UniversalSilverButtonWithText", typeof(GameObject));
		}
		else{
			buyButtonPrefab = (GameObject)Resources.Load("UniversalGoldButtonWithText", typeof(GameObject));
		}
		
		if(buyButtonPrefab){			
			
			button = Utility.CreateObject(buyButtonPrefab);
			button.transform.parent = transform;
			button.transform.localPosition = localBuyButtonPosition;
			button.transform.localScale  = Vector3.one;
			button.GetComponent<UIButton>().Text = objectInfo.GetPrice().ToString();
		}
		return button.GetComponent<UIButton>();
	}
	
	/// <summary>
	/// Unlike the bonus and energy views, leaves the prefab's labels as they are.
	/// </summary>
	public GameObject GetView() {
		if (objectInfo == null)
			return null;
		GameObject view = Instantiate(objectInfo.GetGamePrefab()) as GameObject;
		view.transform.parent = transform;
		view.transform.localPosition = localViewPosition;
		view.transform.localScale = Vector3.one;
		return view;
	}
	
	public void Init(InventoryObjectInfo oInfo)
	{
		ResetView();
		objectInfo = oInfo;
		itemName.Text = objectInfo.getNameLoc();
		buyButton = GetButton();
		view = GetView();
		buyButton.SetValueChangedDelegate((bb) => { Buy(); });	
		GetComponent<TapReceiver>().tapAction = Tap;
	}

	void Tap (Vector2 pos) {
		if(Utility.MCObjName(pos) == name && objectInfo != null && !Utility.ExistModalDialog){
			var hintWindowSpawnX = transform.position.x;
			// Hint position is the slot centre plus half the sprite height plus 89, at z -50.
			var hintWindowSpawnY = transform.position.y + this.GetComponent<SpriteBase>().height * 0.5f +89;
			float hintWindowSpawnZ = -50f;
			
			var p = new Vector3(hintWindowSpawnX, hintWindowSpawnY, hintWindowSpawnZ);
			
			string text = objectInfo.getToolDescriptionLoc();
			
			HintWindow.Show(objectInfo.getNameLoc(), text, p);
		}
	}
	
	public void Buy() {
		if (objectInfo == null || Utility.ExistModalDialog)
			return;
		if (SoundController.Instance) {
			SoundController.Instance.BuyItem();
		}
		// Only Money1 and Money2 are handled, and any other money type makes Buy a no-op.
		if (objectInfo.GetMoneyType() == InventoryObjectInfo.ConsumableMoneyType.Money1) {			
			// The price is removed only in the confirm callback below, not when the balance is
			// checked.
			if (Game.getMonetaryManager().TotalSilver >=  objectInfo.GetPrice()) {
				GameObject prefab = Instantiate(objectInfo.GetGamePrefab()) as GameObject;
				Utility.ShowUniversalDialog(string.Empty, Localizator.getText("BuyAgree"), prefab, 
				() => { 
					GS.UserInfo.AddInventoryItem(objectInfo.PrefabId.Trim());
					int[] spent = Game.getMonetaryManager().RemoveSilver(objectInfo.GetPrice());
					SoundController.Instance.PlayButtonSound1();
					// The silver price goes in the first amount argument and 0 in the second. The
					// gold branch below swaps them.
					if (Singleton<StatisticController>.Instance) Singleton<StatisticController>.Instance.PurchaseRequest(objectInfo.PrefabId, objectInfo.GetPrice(), 0, spent);
					LocalSaver.save();
				}, 
				() => {
				});
				
			} else {
				// Confirm action of the not-enough dialog: hides the store panel and, once it is
				// hidden, opens the bank.
				System.Action func = () => {
					StoreInventoryController.Instance.HidePanel(() => {
						Singleton<BankController>.GetSingleton(false).ShowBank();
					});
				};
				
				SoundController.Instance.PlayButtonSound1();
				Utility.ShowUniversalDialog(string.Empty, Localizator.getText("NotEnoughGoldText"), Utility.CreateObject("Items/SILVER_SPRITE"), func, null);
			}
		} else if (objectInfo.GetMoneyType() == InventoryObjectInfo.ConsumableMoneyType.Money2) {
			// Mirrors the Money1 branch, using the gold balance, RemoveGold and the gold icon.
			if (Game.getMonetaryManager().TotalGold >= objectInfo.GetPrice()) {
				GameObject prefab = Instantiate(objectInfo.GetGamePrefab()) as GameObject;
				Utility.ShowUniversalDialog(string.Empty, Localizator.getText("BuyAgree"), prefab, 
				() => { 
					GS.UserInfo.AddInventoryItem(objectInfo.PrefabId.Trim());
					int[] spent = Game.getMonetaryManager().RemoveGold(objectInfo.GetPrice());
					SoundController.Instance.PlayButtonSound1();
					if (Singleton<StatisticController>.Instance) Singleton<StatisticController>.Instance.PurchaseRequest(objectInfo.PrefabId, 0, objectInfo.GetPrice(), spent);
					LocalSaver.save();
				}, 
				() => {
				});
				
			} else {
				System.Action func = () => {
					StoreInventoryController.Instance.HidePanel(() => {
						Singleton<BankController>.GetSingleton(false).ShowBank();
					});
				};
				
				SoundController.Instance.PlayButtonSound1();
				Utility.ShowUniversalDialog(string.Empty, Localizator.getText("NotEnoughGoldText"), Utility.CreateObject("Items/GOLD4"), func, null);
			}
		}	
	}
}
