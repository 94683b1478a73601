// Stand-in for the Prime31 Chartboost plugin: prints the interstitial it would show and that it was closed.
using UnityEngine;

public static class ChartBoostAndroid
{
	public static void init(string appId, string appSignature)
	{
		Debug.Log("ChartBoostAndroid: would start Chartboost for app " + appId);
	}

	public static void showInterstitial(string location)
	{
		Debug.Log("ChartBoostAndroid: shows interstitial '" + location + "', then it is closed");
	}
}
