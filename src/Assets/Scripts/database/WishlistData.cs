/*
 * Pairs a player db id with that player's wish ids from a server answer. The list is kept and
 * returned by reference, not copied, and ToString joins it with '|'.
 */
using System.Collections.Generic;

public class WishlistData
{
	private string mDbId;
	private List<string> mWishes;

	public WishlistData(string dbId, List<string> wishes)
	{
		mDbId = dbId;
		mWishes = wishes;
	}

	public string getDbId()
	{
		return mDbId;
	}

	public List<string> getWishes()
	{
		return mWishes;
	}

	public override string ToString()
	{
		return string.Format("[WishlistData] db id = {0}, wishes = {1}", mDbId, string.Join("|", mWishes.ToArray()));
	}
}
