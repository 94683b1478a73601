/*
 * Pop-up showing the active promotion's description and countdown; it marks itself as the active
 * dialog on setup, refreshes the time once a second, and on close clears that mark and destroys
 * itself, with the get-now button opening the bank first.
 */
using UnityEngine;

public class StockInfoViewDialog : Singleton<StockInfoViewDialog> {
	#region Public properties
	public SpriteText hoursText, minutesText,descriptionText, secondsText;
	public UIButton getNowButton, closeButton;
	#endregion
	#region Private fields
	private bool mTimerStarted;
	private float mUpdateTimer = 1.0f;
	#endregion
	#region Methods
	/// <summary>
	/// Called by the stock controller right after instantiation; the countdown stays still until
	/// this runs.
	/// </summary>
	public void SetupDialog() {
		Utility.SetActiveDialogWithoutDark();
		UpdateTime();
		getNowButton.SetValueChangedDelegate(OnGetNowButton);
		closeButton.SetValueChangedDelegate(OnCloseButton);
		mTimerStarted = true;
				
	}

	private void UpdateTime() {
		StockInfoBase info = Singleton<BankStockController>.GetSingleton(false).GetInfo();
		if(info != null) {
			ElapsedTime time = info.GetElapsedTime();
			hoursText.Text = time.TwoDigitHoursString;
			minutesText.Text = time.TwoDigitMinutesString;
			secondsText.Text = time.TwoDigitSecondsString;
			descriptionText.Text = info.Description;
		}
	}
	#endregion
	#region Handle Actions
	private void OnGetNowButton(IUIObject btn) {
		Utility.DisableActiveDialogWithoutDark();
		Singleton<BankController>.GetSingleton(false).ShowBank();
		Destroy(this.gameObject);
	}
	private void OnCloseButton(IUIObject btn) {
		Utility.DisableActiveDialogWithoutDark();
		Destroy(this.gameObject);
	}

	void Update() {
		if(mTimerStarted) {
			mUpdateTimer -= Time.deltaTime;
			// Ticks once per second using frame time and skips the refresh once no promotion is
			// valid.
			if(mUpdateTimer <= 0.0f) {
				mUpdateTimer = 1.0f;
				if(Singleton<BankStockController>.GetSingleton(false).IsActionValid()) {
					UpdateTime();
				}
			}
		}
	}

	#endregion
}
