// Part of the Prime31 Google billing stand-in, for tests only: what the player has paid for. By default nothing is paid and nothing is owned.
using System.Collections.Generic;

namespace Prime31
{
	public static class GoogleIABStandIn
	{
		/// <summary>Product ids the player owns: queryInventory lists them as purchases; a paid purchase adds its id, consumeProduct removes it.</summary>
		public static readonly List<string> OwnedProducts = new List<string>();

		/// <summary>One entry per purchase that is paid: purchaseProduct of an id found here takes it off and succeeds; any other purchase fails.</summary>
		public static readonly List<string> PaidPurchases = new List<string>();
	}
}
