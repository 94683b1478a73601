// Stand-in for the native device plugin FCBinding: device type from FC_DEVICE_TYPE, a UDID kept in PlayerPrefs.
using System;
using UnityEngine;

public static class FCBinding
{
	public static int GetDeviceType()
	{
		int type;
		return int.TryParse(Environment.GetEnvironmentVariable("FC_DEVICE_TYPE"), out type) ? type : 1;
	}

	public static string GetUDID()
	{
		if (!PlayerPrefs.HasKey("FC_UDID"))
		{
			PlayerPrefs.SetString("FC_UDID", Guid.NewGuid().ToString());
			PlayerPrefs.Save();
		}
		return PlayerPrefs.GetString("FC_UDID");
	}

	public static void GetUpdateStatus()
	{
		Debug.Log("FCBinding: would ask the store whether an update is available (none)");
	}

	public static void RateApp()
	{
		Debug.Log("FCBinding: would open the store page to rate the app");
	}
}
