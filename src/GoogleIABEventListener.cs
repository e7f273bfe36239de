using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Listens to the Google billing plug-in while enabled and turns its events into flags that the
/// shop screens poll and clear: purchase and consume success or failure, with the order id of the
/// last purchase for the cash charge request.
/// </summary>
public class GoogleIABEventListener : MonoBehaviour {

	/// <summary>
	/// Nothing in this class clears these flags. The polling screen has to reset them, or a result
	/// it has already seen reads as a new one.
	/// </summary>
	public bool isPurchaseSuccess_ = false;
	public bool isPurchaseFail_ = false;
	public bool isConsumeSuccess_ = false;
	public bool isConsumeFail_ = false;
	public string strOrderId_ = string.Empty;

	/// <summary>
	/// Handlers are added only while enabled, and OnDisable removes the same ones. Each enable
	/// therefore adds one subscription, and a disabled component gets no callbacks.
	/// </summary>
	void OnEnable()
	{
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}

	void OnDisable()
	{
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}

	void billingSupportedEvent()
	{
		Debug.Log("billingSupportedEvent");
	}

	void billingNotSupportedEvent(string error)
	{
		Debug.Log("billingNotSupportedEvent: " + error);
	}

	void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		Debug.Log("queryInventorySucceededEvent. total purchases: " + purchases.Count + ", total skus: " + skus.Count);
	}

	void queryInventoryFailedEvent(string error)
	{
		Debug.Log("queryInventoryFailedEvent: " + error);
	}

	void purchaseSucceededEvent(GooglePurchase purchase)
	{
		Debug.Log("purchaseSucceededEvent: " + purchase);
		// Purchase and consume both write strOrderId_. After a consume it holds the consumed
		// purchase's id, not the id of an earlier purchase.
		strOrderId_ = purchase.orderId;
		isPurchaseSuccess_ = true;
	}

	void purchaseFailedEvent(string error, int response)
	{
		Debug.Log("purchaseFailedEvent: " + error + " (" + response + ")");
		// A failure leaves strOrderId_ as it was, so it can still hold the previous success's id.
		isPurchaseFail_ = true;
	}

	void consumePurchaseSucceededEvent(GooglePurchase purchase)
	{
		Debug.Log("consumePurchaseSucceededEvent: " + purchase);
		strOrderId_ = purchase.orderId;
		isConsumeSuccess_ = true;
	}

	void consumePurchaseFailedEvent(string error)
	{
		Debug.Log("consumePurchaseFailedEvent: " + error);
		isConsumeFail_ = true;
	}
}
