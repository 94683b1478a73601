/// <summary>
/// Immutable gift record (sender id, receiver id, item id and count), built by DbHandler from a
/// gift element. The sender has no getter and only appears in ToString.
/// </summary>
public class GiftData
{
	private string mSender;
	private string mReceiver;
	private string mItem;
	private int mCount;

	public GiftData(string sender, string receiver, string item, int count)
	{
		mSender = sender;
		mReceiver = receiver;
		mItem = item;
		mCount = count;
	}

	public string getReceiver()
	{
		return mReceiver;
	}

	public string getItem()
	{
		return mItem;
	}

	public int getCount()
	{
		return mCount;
	}

	public override string ToString()
	{
		return string.Format("[GiftData] sender = {0}, receiver = {1}, item = {2}, count = {3}", mSender, mReceiver, mItem, mCount);
	}
}
