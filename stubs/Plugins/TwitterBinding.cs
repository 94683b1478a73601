// Stand-in for the Prime31 Twitter plugin: prints what it would do.
using UnityEngine;

public static class TwitterBinding
{
	public static void init(string consumerKey, string consumerSecret)
	{
		Debug.Log("TwitterBinding: would start Twitter with consumer key " + consumerKey);
	}
}
