/*
 * Reads and writes the tap point count in PlayerPrefs; it defaults to 0 when unset.
 */
using UnityEngine;

public static class GamePrefs
{
	public static int GetTapPoints()
	{
		return PlayerPrefs.GetInt("TapPoints", 0);
	}
	public static void SetTapPoints(int count)
	{
		PlayerPrefs.SetInt("TapPoints", count);
	}
}
