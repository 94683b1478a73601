/*
 * One store slot that sells a stuff item counted toward opening the portal. initWithProduct shows
 * the item's name, its owned/needed count, its icon and a gold or silver buy button with the
 * price; resetView removes all of these so the slot can be reused. onBuy sends a player who lacks
 * the currency to the bank. Otherwise it asks for confirmation, then charges, adds the items,
 * records the purchase, saves and asks StoreStuffPanel to refresh the counts.
 */
using UnityEngine;
using Framework;

[AddComponentMenu("ZENLANIX/GEN/Store Stuff Product View")]
public class StoreStuffProductView : MonoBehaviour {

	public Vector3 localViewPosition;
	public SpriteText nameText;
	public SpriteText collectedText;

	private Vector3 localBuyButtonPosition = new Vector3(0f, -68f, -0.2f);
	private GameObject view;
	private UIButton buyButton;
	private StuffProduct product;

	public void resetView() {
		nameText.Text = string.Empty;
		collectedText.Text = string.Empty;
		if(view) {
			Destroy(view);
			view = null;
		}
		if(buyButton) {
			Destroy(buyButton.gameObject);
			buyButton = null;
		}
		product = null;
	}

	/// <summary>
	/// Call resetView before reusing the slot, because this creates a new icon and button without
	/// removing the old ones.
	/// </summary>
	public void initWithProduct(StuffProduct product) {
		this.product = product;
		StuffData data = GS.resourceParser.getStuffData(product.getStuffId());
		nameText.Text = data.getName();
		updateCollectedText();

		view = Utility.CreateObject(data.getIconPrefab());
		view.transform.parent = transform;
		view.transform.localPosition = localViewPosition;
		view.transform.localScale = Vector3.one;
		view.GetComponent<SpriteBase>().setMaxSize(64);

		GameObject button = Utility.CreateObject(product.isGold() ? "UniversalGoldButtonWithText" : "UniversalSilverButtonWithText");
		button.transform.parent = transform;
		button.transform.localPosition = localBuyButtonPosition;
		button.transform.localScale = Vector3.one;
		buyButton = button.GetComponent<UIButton>();
		buyButton.Text = product.getPrice().ToString();
		buyButton.SetValueChangedDelegate(onBuy);
	}

	public void updateCollectedText() {
		// Guards against calls made before a product is set or after resetView.
		if(product == null) {
			return;
		}
		string id = product.getStuffId();
		collectedText.Text = PlayerStuffAPI.getItemCount(id).ToString() + "/" + GamePlay.getNeededStuffCountToOpenPortal(id).ToString();
	}

	private void onBuy(IUIObject btn) {
		if(product == null || Utility.ExistModalDialog) {
			return;
		}
		// Captured in a local so the confirmation callback still charges for this product even if
		// the slot is reset or reused before the player answers.
		StuffProduct p = product;
		int total = p.isGold() ? Game.getMonetaryManager().TotalGold : Game.getMonetaryManager().TotalSilver;
		if(total < p.getPrice()) {
			StoreInventoryController.Instance.HidePanel(delegate {
				Singleton<BankController>.GetSingleton().ShowBank();
			});
			return;
		}
		GameObject item = Utility.CreateObject(GS.resourceParser.getStuffData(p.getStuffId()).getIconPrefab());
		Utility.ShowUniversalDialog(string.Empty, Localizator.getText("BuyAgree"), item, delegate {
			int[] values = p.isGold() ? Game.getMonetaryManager().RemoveGold(p.getPrice()) : Game.getMonetaryManager().RemoveSilver(p.getPrice());
			PlayerStuffAPI.addItem(p.getStuffId(), p.getCount());
			if(Singleton<StatisticController>.Instance != null) {
				// The price goes only into the slot of the currency used: a 30-gold item reports
				// silver 0 and gold 30, together with the values returned by RemoveGold or
				// RemoveSilver.
				Singleton<StatisticController>.Instance.PurchaseRequest(p.getStuffId(), p.isGold() ? 0 : p.getPrice(), p.isGold() ? p.getPrice() : 0, values);
			}
			LocalSaver.save();
			Singleton<StoreStuffPanel>.GetSingleton().updateCollectedTexts();
		}, null);
	}
}
