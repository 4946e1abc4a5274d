// Stands in for Prime31's GoogleIAB (Google Play billing): the store is reachable and answers every purchase unpaid unless a test sets GoogleIABStandIn; answers come through GoogleIABManager on a later frame.
using System.Collections.Generic;

namespace Prime31
{
	public static class GoogleIAB
	{
		private const int kUserCancelled = 1;

		public static void init(string publicKey)
		{
		}

		/// <summary>The game's "billing available" check.</summary>
		public static bool areSubscriptionsSupported()
		{
			return true;
		}

		/// <summary>Every owned product, as the store lists them whatever ids are asked for; the store gives no prices.</summary>
		public static void queryInventory(string[] skus)
		{
			StandInDriver.Later(() =>
			{
				var purchases = new List<GooglePurchase>();
				foreach (string sku in GoogleIABStandIn.OwnedProducts)
				{
					purchases.Add(new GooglePurchase(sku));
				}
				GoogleIABManager.RaiseQueryInventorySucceeded(purchases, new List<GoogleSkuInfo>());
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
				else
				{
					GoogleIABManager.RaisePurchaseFailed("Purchase not paid", kUserCancelled);
				}
			});
		}

		public static void consumeProduct(string sku)
		{
			GoogleIABStandIn.OwnedProducts.Remove(sku);
		}
	}
}
