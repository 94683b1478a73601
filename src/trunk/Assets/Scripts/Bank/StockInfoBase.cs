/*
 * Contract for a timed promotion: whether it still runs, when it ends, time remaining in several
 * forms, and two descriptions.
 */
using System;
using UnityEngine;

public abstract class StockInfoBase {
	#region Abstract fields
	public abstract bool IsStockValid();
	public abstract DateTime GetTimeEndDate();
	public abstract TimeSpan GetElapsedTimeSpan();
	public abstract ElapsedTime GetElapsedTime();
	public abstract long GetElapsedSeconds();
	public abstract string BankDescription { get;}
	public abstract string Description { get;}
	#endregion
}
