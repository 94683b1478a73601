using System;


/// <summary>
/// The double-money stock, with its end time in Unix seconds.
/// </summary>
public class StockInfo : StockInfoBase {
	#region Public Properties
	public override string Description {
		get { return mDescription; }
	}
	public override string BankDescription {
		get { return mBankDescription; }
	}
	public long TimeEnd {
		get { return mTimeEnd; }
	}
	#endregion
	#region Private fields
	private string mDescription;
	private string mBankDescription;
	private long mTimeEnd;
	#endregion
	#region Constructors
	public StockInfo(string pDescription, string pBankDescription, long pTimeEnd) {
		// Break tags in server text become newlines before display. ReplaceBRWithNewline throws on
		// a null argument; the controller passes empty strings by default.
		mDescription = ReplaceBRWithNewline(pDescription);
		mBankDescription = ReplaceBRWithNewline(pBankDescription);
		mTimeEnd = pTimeEnd;
	}
	#endregion

    #region public methods
    /// <summary>
    /// The day count is multiplied in int, so 1 day adds 86400 and very large counts wrap before
    /// widening.
    /// </summary>
    public void addDaysToTimeEnd(int days) {
        mTimeEnd += (days * 24 * 60 * 60);
    }
    #endregion
	#region Public methods

	/// <summary>
	/// Determines whether this instance is stock valid.
	/// </summary>
	/// <returns><c>true</c> if this instance is stock valid; otherwise, <c>false</c>.</returns>
	public override bool IsStockValid() {
		return DateTime.Now < GetTimeEndDate(); 
	}

	/// <summary>
	/// Gets the date time when stock end.
	/// </summary>
	/// <returns>The time end date.</returns>
	public override DateTime GetTimeEndDate() {
		// Seconds since 1970-01-01, so 0 is that date and is always already past.
		return new DateTime(1970,1,1).AddSeconds(mTimeEnd);
	}

	/// <summary>
	/// Gets the timespan between Now and End stock.
	/// </summary>
	/// <returns>The timespan.</returns>
	public override TimeSpan GetElapsedTimeSpan() {
		// Positive while the stock runs, negative after it ends.
		return GetTimeEndDate() - DateTime.Now;
	}

	/// <summary>
	/// Gets the elapsed time. Convenience method.
	/// </summary>
	/// <returns>The elapsed time.</returns>
	public override ElapsedTime GetElapsedTime() {
		return new ElapsedTime((long)GetElapsedTimeSpan().TotalSeconds);
	}

	/// <summary>
	/// Gets the elapsed seconds. Convenience method.
	/// </summary>
	/// <returns>The elapsed sec.</returns>
	public override long GetElapsedSeconds() {
		return (long)GetElapsedTimeSpan().TotalSeconds;
	}

	/// <summary>
	/// Handles three spellings of the break tag; other forms such as "&lt;BR&gt;" are left
	/// unchanged.
	/// </summary>
	private string ReplaceBRWithNewline(string pInput) {
		string result = string.Empty;
		result = pInput.Replace("<br />", Environment.NewLine);
		result = result.Replace("<br/>", Environment.NewLine);
		result = result.Replace("<br>", Environment.NewLine);
		return result;
	}
	#endregion

	#region Overrides of Object
	//Overrides of Object
	public override string ToString() {
		// The last value is the remaining time in fractional hours.
		return string.Format("[StockInfo: Description={0}, BankDescription={1}, TimeEnd={2}]{3}[Time End Date: {4} Elapsed Time: {5}]", Description, BankDescription, TimeEnd, Environment.NewLine, GetTimeEndDate().ToString(), GetElapsedTimeSpan().TotalHours);
	}
	#endregion
}
