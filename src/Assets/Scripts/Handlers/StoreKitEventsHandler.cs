/*
 * Subscribes to AmazonIAPManager purchase events while enabled and forwards each result to the
 * StoreKitHandler on the same GameObject: the receipt's sku on success, the error string on
 * failure.
 */
using UnityEngine;

[AddComponentMenu("FC/Handlers/StoreKitEventsHandler")]
public class StoreKitEventsHandler : MonoBehaviour
{	
	void OnEnable()
	{
		AmazonIAPManager.purchaseSuccessfulEvent += OnPurchaseSuccessful;
		AmazonIAPManager.purchaseFailedEvent += OnPurchaseFailed;
	}
	
	void OnDisable()
	{
		AmazonIAPManager.purchaseSuccessfulEvent -= OnPurchaseSuccessful;
		AmazonIAPManager.purchaseFailedEvent -= OnPurchaseFailed;
	}
	
	private void OnPurchaseSuccessful(AmazonReceipt receipt)
	{
		GetComponent<StoreKitHandler>().PurchaseSuccess(receipt.sku);
	}
	
	private void OnPurchaseFailed(string error)
	{
		GetComponent<StoreKitHandler>().PurchaseFail(error);
	}
}
