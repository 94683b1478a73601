/*
 * Shows one bonus item in a store slot and handles tapping and buying it. Init calls ResetBonus to
 * clear the slot, then fills the name and duration labels. It spawns the item's prefab and a
 * silver or gold price button as children, and wires the button to Buy and the slot's TapReceiver
 * to Tap. Tap opens a hint window above the slot with the description and duration. Buy checks the
 * balance in the item's currency, then opens either a purchase confirmation or a dialog leading to
 * the bank. objectInfo is the shared state: null means an empty slot, and Tap and Buy then do
 * nothing.
 */
using UnityEngine;

public class MStoreBonusView : MonoBehaviour
{
	[HideInInspector]	public GameObject view;
	[HideInInspector] public UIButton buyButton;

	/// <summary>
	/// Item shown in this slot. Init sets it and ResetBonus clears it, and GetView, GetBuyButton,
	/// Tap and Buy read it.
	/// </summary>
	InventoryObjectInfo objectInfo;
	
	/// <summary>
	/// Local offsets of the spawned children. The button sits 68 units below the slot centre and
	/// the item view at the centre, both at z -0.2.
	/// </summary>
	[HideInInspector] Vector3 localBuyButtonPosition = new Vector3(0, -68, -0.2f);
	[HideInInspector] Vector3 localViewPosition = new Vector3(0, 0, -0.2f);
	
	public SpriteText itemName;
	public SpriteText itemDuration;
	
	/// <summary>
	/// Destroys the spawned view and button and drops the tap handler, so a reused slot does not
	/// pile up children. Object.Destroy takes effect only at the end of the current frame.
	/// </summary>
	public void ResetBonus()
	{
		itemName.Text = string.Empty;
		itemDuration.Text = string.Empty;
		
		if (view) {
			Object.Destroy(view);
			view = null;
		}
		
		if (buyButton) {
			Object.Destroy(buyButton.gameObject);
			buyButton = null;
		}
		
		objectInfo = null;
		// Requires a TapReceiver on the same GameObject.
		GetComponent<TapReceiver>().tapAction = null;
	}
	
	/// <summary>
	/// Instantiates a new copy on every call. Init keeps it in view so that ResetBonus can destroy
	/// it later.
	/// </summary>
	public GameObject GetView() {
		if (objectInfo == null)
			return null;
		GameObject view = Instantiate(objectInfo.GetGamePrefab()) as GameObject;
		view.transform.parent = transform;
		view.transform.localPosition = localViewPosition;
		// Blanks the first SpriteText in the prefab's hierarchy, so the prefab must contain one.
		view.GetComponentInChildren<SpriteText>().Text = string.Empty;
		view.transform.localScale  = Vector3.one;

		return view;
	}
		
	public UIButton GetBuyButton() {
		if (objectInfo == null)
			return null;
		// Money1 loads the silver button prefab and every other money type loads the gold one. The
		// two branches differ in nothing else.
		if (objectInfo.GetMoneyType() == InventoryObjectInfo.ConsumableMoneyType.Money1) {
			GameObject buyButtonPrefab = (GameObject)Resources.Load("UniversalSilverButtonWithText", typeof(GameObject));
			GameObject button = Utility.CreateObject(buyButtonPrefab);	
			button.transform.parent = transform;
			button.transform.localPosition = localBuyButtonPosition;
			button.transform.localScale  = Vector3.one;
			button.GetComponent<UIButton>().Text = objectInfo.GetPrice().ToString();
			return button.GetComponent<UIButton>();
		}
		else {
			GameObject buyButtonPrefab = (GameObject)Resources.Load("UniversalGoldButtonWithText", typeof(GameObject));
			GameObject button = Utility.CreateObject(buyButtonPrefab);	
			button.transform.parent = transform;
			button.transform.localPosition = localBuyButtonPosition;
			button.transform.localScale  = Vector3.one;
			button.GetComponent<UIButton>().Text = objectInfo.GetPrice().ToString();
			return button.GetComponent<UIButton>();
		}
	}
	
	/// <summary>
	/// Order matters: the reset runs first so old children are gone, and objectInfo must be set
	/// before GetView and GetBuyButton, which return null without it. info must not be null.
	/// </summary>
	public void Init(InventoryObjectInfo info) {
		ResetBonus();
		objectInfo = info;
		itemName.Text = objectInfo.getNameLoc();
		itemDuration.Text = objectInfo.BonusTime.ToString() + " " + Localizator.getText("min_text");
		view = GetView();
		buyButton = GetBuyButton();
		buyButton.SetValueChangedDelegate((btn) => {Buy();});
		GetComponent<TapReceiver>().tapAction = Tap;
	}
		
	public void Tap(Vector2 pos) {
		if(Utility.MCObjName(pos) == name &&
			objectInfo != null &&
			!Utility.ExistModalDialog){
			
			var hintWindowSpawnX = transform.position.x;
			// Hint position is the slot centre plus half the sprite height plus 89, at z -50. For
			// example, y 0 and height 100 gives y 139.
			var hintWindowSpawnY = transform.position.y + this.GetComponent<SpriteBase>().height * 0.5f +89;
			float hintWindowSpawnZ = -50f;
			
			var p = new Vector3(hintWindowSpawnX, hintWindowSpawnY, hintWindowSpawnZ);
			string text = objectInfo.getBonusDescriptionLoc() + "\n\n" + Localizator.getText("duration_text") + " " + objectInfo.BonusTime + " " + Localizator.getText("min_text");
			HintWindow.Show(objectInfo.getNameLoc(), text, p);
		}
	}
	
	public void Buy() {
		if (objectInfo == null || Utility.ExistModalDialog)
			return;
		
		if (SoundController.Instance) {
			SoundController.Instance.BuyItem();
		}
		
		switch (objectInfo.GetMoneyType()) {
			
				case InventoryObjectInfo.ConsumableMoneyType.Money1:
				
				// The balance is only checked here, and the price is removed only when the dialog
				// is confirmed. For example, with TotalSilver 50, a price of 40 opens the
				// confirmation and a price of 60 opens the not-enough dialog.
				if (Game.getMonetaryManager().TotalSilver >=  objectInfo.GetPrice()) {
					// A separate instance of the item prefab serves as the dialog's picture, with
					// its label blanked if it has one.
					GameObject prefab = Instantiate(objectInfo.GetGamePrefab()) as GameObject;
					SpriteText dcText = prefab.GetComponentInChildren<SpriteText>();
					if(dcText){
						dcText.Text = string.Empty;
					}
			
					Utility.ShowUniversalDialog(string.Empty, Localizator.getText("BuyAgree"), prefab, 
					() => { 
						GS.UserInfo.AddInventoryItem(objectInfo.PrefabId.Trim());
						int[] spent = Game.getMonetaryManager().RemoveSilver(objectInfo.GetPrice());
						SoundController.Instance.PlayButtonSound1();
						// The silver price goes in the first amount argument and 0 in the second.
						// The gold branch swaps them.
						if (Singleton<StatisticController>.Instance) Singleton<StatisticController>.Instance.PurchaseRequest(objectInfo.PrefabId, objectInfo.GetPrice(), 0, spent);
						LocalSaver.save();
					}, 
					() => {
					});
				}
				else {
					// Confirm action of the not-enough dialog: hides the store panel and, once it
					// is hidden, opens the bank.
					System.Action func = () => {
						StoreInventoryController.Instance.HidePanel(() => {
							Singleton<BankController>.GetSingleton(false).ShowBank();
						});
					};
					SoundController.Instance.PlayButtonSound1();
					Utility.ShowUniversalDialog(string.Empty, Localizator.getText("NotEnoughGoldText"), Utility.CreateObject("Items/SILVER_SPRITE"), func, null);
				}
			break;
			
			// Mirrors the Money1 case, using the gold balance, RemoveGold and the gold icon.
			case InventoryObjectInfo.ConsumableMoneyType.Money2:
				
				if (Game.getMonetaryManager().TotalGold >=  objectInfo.GetPrice()) {
					GameObject prefab = Instantiate(objectInfo.GetGamePrefab()) as GameObject;
					SpriteText dcText = prefab.GetComponentInChildren<SpriteText>();
					if(dcText){
						dcText.Text = string.Empty;
					}
			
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
				}
				else {
					System.Action func = () => {
						StoreInventoryController.Instance.HidePanel(() => {
							Singleton<BankController>.GetSingleton(false).ShowBank();
						});
					};
					SoundController.Instance.PlayButtonSound1();
					Utility.ShowUniversalDialog(string.Empty, Localizator.getText("NotEnoughGoldText"), Utility.CreateObject("Items/GOLD4"), func, null);
				}
			break;
		}
	}
}
