// Stand-in for the Prime31 Amazon IAP event manager. Events fire at once, inside the plugin call; only purchaseSuccessful (a test's own call) reports a purchase made.
using System;
using System.Collections.Generic;

public static class AmazonIAPManager
{
	public static event Action<List<string>, List<AmazonItem>> itemDataRequestFinishedEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<AmazonReceipt> purchaseSuccessfulEvent;

	internal static void itemDataRequestFinished(List<string> unavailableSkus, List<AmazonItem> availableItems)
	{
		if (itemDataRequestFinishedEvent != null)
			itemDataRequestFinishedEvent(unavailableSkus, availableItems);
	}

	internal static void purchaseFailed(string reason)
	{
		if (purchaseFailedEvent != null)
			purchaseFailedEvent(reason);
	}

	public static void purchaseSuccessful(string sku)
	{
		if (purchaseSuccessfulEvent != null)
			purchaseSuccessfulEvent(new AmazonReceipt(sku));
	}
}
