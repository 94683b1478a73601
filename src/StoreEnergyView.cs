/*
 * Shows one energy consumable in a slot of MStoreEnergyTab, following the same reset, init and tap
 * pattern as the other store views. Init spawns the item view and a price button and wires them to
 * Buy and Tap, and Tap shows the consumable description. Buy acts only on gold-priced items. It
 * shows either the bank prompt or a confirmation that plays the energy sound, grants the item,
 * removes gold and saves.
 */
using UnityEngine;

public class StoreEnergyView : MonoBehaviour
{
	public SpriteText itemName;
	[HideInInspector] public GameObject view;
	[HideInInspector] public UIButton buyButton;
	
	InventoryObjectInfo objectInfo;
	
	/// <summary>
	/// Local offsets of the spawned children. The button sits 68 units below the slot centre and
	/// the view at the centre, both at z -0.2.
	/// </summary>
	[HideInInspector] Vector3 localBuyButtonPosition = new Vector3(0, -68, -0.2f);
	[HideInInspector] Vector3 localViewPosition = new Vector3(0, 0, -0.2f);	
	
	public void ResetEnergy()
	{
		itemName.Text = string.Empty;
		
		if (view) {
			Object.Destroy(view);
			view = null;
		}
		
		if (buyButton) {
			Object.Destroy(buyButton.gameObject);
			buyButton = null;
		}
		
		objectInfo = null;
		GetComponent<TapReceiver>().tapAction = null;
	}
	
	public GameObject GetView() {
		if (objectInfo == null)
			return null;
		GameObject view = Instantiate(objectInfo.GetGamePrefab()) as GameObject;
		view.transform.parent = transform;
		view.transform.localPosition = localViewPosition;
		view.transform.localScale  = Vector3.one;

		return view;
	}
		
	/// <summary>
	/// Returns null when the slot is empty or the prefab fails to load. Init calls
	/// SetValueChangedDelegate on the result directly.
	/// </summary>
	public UIButton GetBuyButton() {
		if (objectInfo == null)
			return null;
		GameObject buyButtonPrefab = null;
		
		if(objectInfo.GetMoneyType() == InventoryObjectInfo.ConsumableMoneyType.Money1){
			buyButtonPrefab = (GameObject)Resources.Load("UniversalSilverButtonWithText", typeof(GameObject));
		}
		else{
			buyButtonPrefab = (GameObject)Resources.Load("UniversalGoldButtonWithText", typeof(GameObject));
		}
		
		if(buyButtonPrefab){
			var button = Utility.CreateObject(buyButtonPrefab);	
			button.transform.parent = transform;
			button.transform.localPosition = localBuyButtonPosition;
			button.transform.localScale  = Vector3.one;
			button.GetComponent<UIButton>().Text = objectInfo.GetPrice().ToString();
			return button.GetComponent<UIButton>();
		}
		return null;
	}
	
	public void Init(InventoryObjectInfo oInfo) {
		ResetEnergy();
		objectInfo = oInfo;
		itemName.Text = objectInfo.getNameLoc();
		view = GetView();
		buyButton = GetBuyButton();
		buyButton.SetValueChangedDelegate((bb) => { Buy(); });
		GetComponent<TapReceiver>().tapAction = Tap;
	}

	
	void Tap (Vector2 pos) {
		if(Utility.MCObjName(pos) == name && objectInfo != null && !Utility.ExistModalDialog){
			
			var hintWindowSpawnX = transform.position.x;
			var hintWindowSpawnY = transform.position.y + this.GetComponent<SpriteBase>().height * 0.5f +89;
			float hintWindowSpawnZ = -50f;
			string text =objectInfo.getConsumableDescriptionLoc();
			var p = new Vector3(hintWindowSpawnX, hintWindowSpawnY, hintWindowSpawnZ);
			HintWindow.Show(objectInfo.getNameLoc(), text, p);
		}
	}
	
	
	public void Buy() {
		// No objectInfo check here. Buy is reached through the button that Init wires after
		// setting objectInfo.
		if (Utility.ExistModalDialog)
			return;
		if (SoundController.Instance) {
			SoundController.Instance.BuyItem();
		}
		switch (objectInfo.GetMoneyType()) {
			// Money1 items fall through with no dialog.
			case InventoryObjectInfo.ConsumableMoneyType.Money1:
			break;
			case InventoryObjectInfo.ConsumableMoneyType.Money2:
				// The shortfall is measured against Price2, and the confirmation also requires the
				// gold to cover GetPrice. For example, with gold 10, Price2 5 and GetPrice 20,
				// neither branch runs.
				if (Game.getMonetaryManager().TotalGold < objectInfo.Price2) {
					System.Action func = () => {
						StoreInventoryController.Instance.HidePanel(() => {
						Singleton<BankController>.GetSingleton(false).ShowBank();
						});
					};
				
					System.Action func1 = null;
				
					Utility.ShowUniversalDialog("", Localizator.getText("NotEnoughGoldText"), Utility.CreateObject("Items/GOLD4"), func, func1);
				} else if (Game.getMonetaryManager().TotalGold >= objectInfo.GetPrice()) {
					GameObject prefab = Instantiate(objectInfo.GetGamePrefab()) as GameObject;
					Utility.ShowUniversalDialog(string.Empty, Localizator.getText("BuyAgree"), prefab, 
					() => { 
						// On confirm, adds PrefabId untrimmed, removes Price2 gold and records
						// GetPrice as the gold amount.
						SoundController.Instance.PlayBuyEnergyClip();
						GS.UserInfo.AddInventoryItem(objectInfo.PrefabId);
						int[] spent = Game.getMonetaryManager().RemoveGold(objectInfo.Price2);
						if (Singleton<StatisticController>.Instance) Singleton<StatisticController>.Instance.PurchaseRequest(objectInfo.PrefabId, 0, objectInfo.GetPrice(), spent);
						LocalSaver.save();
					}, 
					() => {
					});
				}
			break;
		}
	}	
}
