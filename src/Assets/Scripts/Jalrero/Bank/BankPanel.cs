/*
 * Bank window component. When enabled, it fills five bank views with fixed products and wires the
 * close button to BankController.HideBank. It also shows the player's silver and gold totals,
 * keeps them current through the change handlers on the same object, and adds a stock view when
 * BankStockController allows it. SetupBank is public, and BankController calls it again after the
 * panel's intro transition, so the views are set up twice.
 */
using UnityEngine;

[AddComponentMenu("FC/Windows/BankPanel")]
public class BankPanel : MonoBehaviour {
	public UIButton closeButton;
	public SpriteText playerSilverCount;
	public SpriteText playerGoldCount;
	
	private Vector3 mLocalStockBankViewPosition = new Vector3(-118.7f, 165.0f, -0.2f);
	
	public BankViewv2[] mBankViews;
	
	void OnEnable() {
		SetupBank();
		closeButton.SetValueChangedDelegate(OnCloseButton);
		
		playerSilverCount.Text = Game.getMonetaryManager().TotalSilver.ToString();
		playerGoldCount.Text = Game.getMonetaryManager().TotalGold.ToString();

		// Both delegates set the text from their second argument; the other two arguments are
		// unused.
		GetComponent<PlayerSilverChangedHandler>().RegisterAction(
			delegate(int os, int ns, int sa) {
				this.playerSilverCount.Text = ns.ToString();
			});

		GetComponent<PlayerGoldChangedHandler>().RegisterAction(
			delegate(int og, int ng, int ag) {
				this.playerGoldCount.Text = ng.ToString();
			});
		
		SetupStockView();
	}
	
	/// <summary>
	/// Builds five products and feeds them to mBankViews in order, so the array needs at least five
	/// entries. The first product uses Money1 and the other four use Money2.
	/// </summary>
	public void SetupBank() {
		BankProduct silver0 = new BankProduct("m5stery", InventoryObjectInfo.ConsumableMoneyType.Money1, 10000, 4.99f, false);
		BankProduct silver1 = new BankProduct("m1stery", InventoryObjectInfo.ConsumableMoneyType.Money2, 35, 4.99f, false);
		BankProduct silver2 = new BankProduct("m2stery",InventoryObjectInfo.ConsumableMoneyType.Money2, 80, 9.99f, false);
		BankProduct silver3 = new BankProduct("m3stery",InventoryObjectInfo.ConsumableMoneyType.Money2, 500, 49.99f, false);
		BankProduct silver4 = new BankProduct("m4stery",InventoryObjectInfo.ConsumableMoneyType.Money2, 1200, 99.99f, false);
		
		this.mBankViews[0].SetupView(silver0);
		this.mBankViews[1].SetupView(silver1);
		this.mBankViews[2].SetupView(silver2);
		this.mBankViews[3].SetupView(silver3);
		this.mBankViews[4].SetupView(silver4);
	}
	
	void SetupStockView() {
		// The stock view is added only when BankStockController reports that its action is valid.
		if (Singleton<BankStockController>.GetSingleton(false).IsActionValid())
		{
			GameObject stockBankViewPrefab = null;
			// The local variable starts null, so the prefab is loaded from Resources on every
			// call.
			U.LoadPrefabIfNeeded(ref stockBankViewPrefab, "StockBankView");
			GameObject stockBankView = GameObject.Instantiate(stockBankViewPrefab) as GameObject;
			stockBankView.GetComponent<StockBankView>().SetupView();
			// Parented to the panel at mLocalStockBankViewPosition, the same point that
			// OnDrawGizmos marks.
			stockBankView.transform.parent = transform;
			stockBankView.transform.localPosition = mLocalStockBankViewPosition;
		}
	}
	
	void OnCloseButton(IUIObject obj) {
		// Ignored while the modal flag is set.
		if (!Utility.ExistModalDialog) {
			Singleton<BankController>.GetSingleton(false).HideBank();
		}
	}
	
	/// <summary>
	/// Draws a red sphere of radius 5 in the editor where the stock view will sit.
	/// </summary>
	void OnDrawGizmos() {
		Gizmos.color = Color.red;
		Vector3 drawPosition = transform.TransformPoint(mLocalStockBankViewPosition);
		Gizmos.DrawSphere(drawPosition, 5.0f);
	}
}
