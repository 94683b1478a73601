/*
 * Bank-screen panel showing the active promotion's bank description and its remaining hours,
 * minutes and seconds, read from the stock controller at setup and then once a second.
 */
using UnityEngine;

public class StockBankView : MonoBehaviour {
	#region	Public properties
	public SpriteText hourText;
	public SpriteText minutesText;
	public SpriteText secondsText;
	public SpriteText descriptionText;
	#endregion
	#region Private fields
	private bool mStockTimerStarted;
	private float mStockTimer = 1.0f;
	#endregion
	#region Methods
	public void SetupView() {
		UpdateText();
		mStockTimerStarted = true;

	}

	private void UpdateText() {
		BankStockController controller = Singleton<BankStockController>.GetSingleton(false);
		StockInfoBase info = controller.GetInfo();
		if(info != null) {
			ElapsedTime time = info.GetElapsedTime();
			hourText.Text = time.TwoDigitHoursString;
			minutesText.Text = time.TwoDigitMinutesString;
			secondsText.Text = time.TwoDigitSecondsString;
			descriptionText.Text = info.BankDescription;
		}
	}
	#endregion
	#region Overrides

	//Overrides of MonoBehaviour
	void Update() {

		// Refreshes only while a promotion is valid, so after it ends the last shown time stays on
		// screen.
		if(mStockTimerStarted) {
			mStockTimer -= Time.deltaTime;
			if(mStockTimer <= 0.0f) {
				mStockTimer = 1.0f;
				if(Singleton<BankStockController>.GetSingleton(false).IsActionValid()) {
					UpdateText();
				}
			}
		}
	}
	#endregion
	
}
