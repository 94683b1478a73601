/*
 * Splits a count of seconds into hours, minutes and seconds once, at construction, and exposes
 * them as integers and as zero-padded text for countdown labels.
 */
using UnityEngine;

public class ElapsedTime {
	#region Private fields
	private int mHours;
	private int mMinutes;
	private int mSeconds;
	#endregion
	#region Constructors
	public ElapsedTime(long pTotalSeconds) {
		Utility.GetHMSFromSeconds((int)pTotalSeconds, out mHours, out mMinutes, out mSeconds);
	}
	#endregion
	#region Public properties
	public int Hours {
		get { return mHours; }
	}

	public int Minutes {
		get { return mMinutes; }
	}

	public int Seconds {
		get { return mSeconds; }
	}

	/// <summary>
	/// Pads single-character values with a leading zero, so 7 becomes "07" while 12 or 125 stay as
	/// they are.
	/// </summary>
	public string TwoDigitHoursString {
		get { return mHours.ToString().Length < 2 ? "0" + mHours.ToString(): mHours.ToString(); }
	}

	public string TwoDigitMinutesString {
		get { return mMinutes.ToString().Length < 2 ? "0" + mMinutes.ToString(): mMinutes.ToString(); }
	}

	public string TwoDigitSecondsString {
		get { return mSeconds.ToString().Length < 2 ? "0" + mSeconds.ToString(): mSeconds.ToString(); }
	}
	#endregion
}
