/// <summary>
/// Immutable copy of one player row as exchanged with the server. DbHandler builds it from a player
/// element, and writePlayer sends each getter back as a form field. Silver and gold are kept as
/// totals beside their real and false parts, and nothing here checks that the parts add up.
/// ToString prints them as total (real/false).
/// </summary>
public class PlayerData
{
	private string mDbId;
	private string mFbId;
	private int mLevel;
	private int mExp;
	private int mSilver;
	private int mGold;
	/// <summary>
	/// Read from the time attribute with long.Parse and sent back as its decimal text.
	/// </summary>
	private long mTime;
	private int mRealSilver;
	private int mFalseSilver;
	private int mRealGold;
	private int mFalseGold;

	public PlayerData(string dbId, string fbId, int level, int exp, int silver, int gold, long time, int realSilver, int falseSilver, int realGold, int falseGold)
	{
		mDbId = dbId;
		mFbId = fbId;
		mLevel = level;
		mExp = exp;
		mSilver = silver;
		mGold = gold;
		mTime = time;
		mRealSilver = realSilver;
		mFalseSilver = falseSilver;
		mRealGold = realGold;
		mFalseGold = falseGold;
	}

	public string getDbId()
	{
		return mDbId;
	}

	public string getFbId()
	{
		return mFbId;
	}

	public int getLevel()
	{
		return mLevel;
	}

	public int getExp()
	{
		return mExp;
	}

	public int getSilver()
	{
		return mSilver;
	}

	public int getGold()
	{
		return mGold;
	}

	public long getTime()
	{
		return mTime;
	}

	public int getRealSilver()
	{
		return mRealSilver;
	}

	public int getFalseSilver()
	{
		return mFalseSilver;
	}

	public int getRealGold()
	{
		return mRealGold;
	}

	public int getFalseGold()
	{
		return mFalseGold;
	}

	public override string ToString()
	{
		return string.Format("[PlayerData] db id = {0}, fb id = {1}, level = {2}, exp = {3}, silver = {4} ({5}/{6}), gold = {7} ({8}/{9}), time = {10}",
			mDbId, mFbId, mLevel, mExp, mSilver, mRealSilver, mFalseSilver, mGold, mRealGold, mFalseGold, mTime);
	}
}
