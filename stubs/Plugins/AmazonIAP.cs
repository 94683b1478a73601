// Stand-in for the Prime31 Amazon in-app purchase plugin: an unpaid billing service; every purchase fails.
using System.Collections.Generic;
using UnityEngine;

public static class AmazonIAP
{
	public static void initiateItemDataRequest(string[] items)
	{
		Debug.Log("AmazonIAP: item data request for " + string.Join(", ", items));
		List<AmazonItem> available = new List<AmazonItem>();
		foreach (string sku in items)
			available.Add(new AmazonItem(sku));
		AmazonIAPManager.itemDataRequestFinished(new List<string>(), available);
	}

	public static void initiatePurchaseRequest(string sku)
	{
		Debug.Log("AmazonIAP: purchase of " + sku + " not paid, it fails");
		AmazonIAPManager.purchaseFailed("FAILED");
	}
}
