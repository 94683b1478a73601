/*
 * Tappable countdown shown on the main room map while a promotion runs; tapping it opens the bank,
 * and the stock controller calls UpdateTime once a second.
 */
using UnityEngine;

public class StockMapView : Singleton<StockMapView> {

	#region Public properties
	public SpriteText hourText;
	public SpriteText minutesText;
	public SpriteText secondsText;
	private GameObject mStockInfoDialogPrefab;
	#endregion
	#region Methods
	public void SetupView() {
		this.SetTapAction(OnTouch);
		UpdateTime();
	}

	private void OnTouch(Vector2 pos) {
		// Opens the bank only when the tap hit this object by name, no dialog is open and no
		// tutorial runs.
		if(U.MainCameraHitName(pos) == this.name && !Utility.ExistActiveDialog && !Utility.ExistModalDialog && !TutorialController.TutorialEnabled()) {
			Singleton<BankController>.GetSingleton(false).ShowBank();
		}
	}

	public void UpdateTime() {
		if(Singleton<BankStockController>.GetSingleton(false).IsActionValid()) {
			StockInfoBase info = Singleton<BankStockController>.GetSingleton(false).GetInfo();
			if(info != null) {
				ElapsedTime time = info.GetElapsedTime();
				hourText.Text = time.TwoDigitHoursString;
				minutesText.Text = time.TwoDigitMinutesString;
				secondsText.Text = time.TwoDigitSecondsString;
			} else {
				print("info null");
			}
		}
	}
	#endregion
}
