// Stands in for Prime31's GoogleIABManager: the billing events, raised by the GoogleIAB stand-in on the main thread.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class GoogleIABManager
	{
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;

		public static event Action<string> queryInventoryFailedEvent;

		public static event Action<GooglePurchase> purchaseSucceededEvent;

		public static event Action<string, int> purchaseFailedEvent;

		internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skuInfos)
		{
			queryInventorySucceededEvent?.Invoke(purchases, skuInfos);
		}

		internal static void RaiseQueryInventoryFailed(string error)
		{
			queryInventoryFailedEvent?.Invoke(error);
		}

		internal static void RaisePurchaseSucceeded(GooglePurchase purchase)
		{
			purchaseSucceededEvent?.Invoke(purchase);
		}

		internal static void RaisePurchaseFailed(string error, int response)
		{
			purchaseFailedEvent?.Invoke(error, response);
		}
	}
}
