// Stands in for Prime31's GoogleIAB (Google Play billing): unpaid unless a test sets GoogleIABStandIn; answers come through GoogleIABManager on a later frame.
using System.Collections.Generic;

namespace Prime31
{
	public static class GoogleIAB
	{
		private const int kUserCancelled = 1;
		private const int kBillingUnavailable = 3;

		public static void init(string publicKey)
		{
		}

		/// <summary>The game's "billing available" check.</summary>
		public static bool areSubscriptionsSupported()
		{
			return GoogleIABStandIn.StoreReachable;
		}

		public static void queryInventory(string[] skus)
		{
			StandInDriver.Later(() =>
			{
				if (!GoogleIABStandIn.StoreReachable)
				{
					GoogleIABManager.RaiseQueryInventoryFailed("Billing service unavailable");
					return;
				}
				var purchases = new List<GooglePurchase>();
				var skuInfos = new List<GoogleSkuInfo>();
				foreach (string sku in skus)
				{
					if (GoogleIABStandIn.OwnedProducts.Contains(sku))
					{
						purchases.Add(new GooglePurchase(sku));
					}
					string price;
					if (GoogleIABStandIn.Prices.TryGetValue(sku, out price))
					{
						skuInfos.Add(new GoogleSkuInfo(sku, price));
					}
				}
				GoogleIABManager.RaiseQueryInventorySucceeded(purchases, skuInfos);
			});
		}

		public static void purchaseProduct(string sku)
		{
			StandInDriver.Later(() =>
			{
				if (GoogleIABStandIn.PaidPurchases.Remove(sku))
				{
					GoogleIABStandIn.OwnedProducts.Add(sku);
					GoogleIABManager.RaisePurchaseSucceeded(new GooglePurchase(sku));
				}
				else if (GoogleIABStandIn.StoreReachable)
				{
					GoogleIABManager.RaisePurchaseFailed("Purchase not paid", kUserCancelled);
				}
				else
				{
					GoogleIABManager.RaisePurchaseFailed("Billing service unavailable", kBillingUnavailable);
				}
			});
		}

		public static void consumeProduct(string sku)
		{
			GoogleIABStandIn.OwnedProducts.Remove(sku);
		}
	}
}
