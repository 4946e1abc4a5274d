// Part of the Prime31 Google billing stand-in, for tests only: what the store answers. By default it cannot be reached, owns nothing and takes no payment.
using System.Collections.Generic;

namespace Prime31
{
	public static class GoogleIABStandIn
	{
		/// <summary>False by default: areSubscriptionsSupported answers false and queryInventory fails.</summary>
		public static bool StoreReachable;

		/// <summary>Prices by product id: queryInventory lists a sku info for each requested id found here.</summary>
		public static readonly Dictionary<string, string> Prices = new Dictionary<string, string>();

		/// <summary>Product ids the player owns: queryInventory lists them as purchases; a paid purchase adds its id, consumeProduct removes it.</summary>
		public static readonly List<string> OwnedProducts = new List<string>();

		/// <summary>One entry per purchase that is paid: purchaseProduct of an id found here takes it off and succeeds; any other purchase fails.</summary>
		public static readonly List<string> PaidPurchases = new List<string>();
	}
}
