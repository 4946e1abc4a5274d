/*
 * Asks Google Play for details of the product ids passed in and collects each returned product's
 * id and price into Products. OnStart subscribes to the inventory success and failure events
 * before sending the query, and OnReleaseResources removes those subscriptions. Each handler ends
 * the command through FinishCommand with its outcome.
 */
using System;
using System.Collections.Generic;
using SyroLio.Core;
using Prime31;

namespace SyroLio.InApp.Commands
{
	public sealed class DownloadInAppPurchasesCommand : StateCommand
	{
		public readonly List<InAppProductInfo> Products;
		
		public DownloadInAppPurchasesCommand()
		{
			Products = new List<InAppProductInfo>();
		}
		
		protected override void OnStart( Object[] args )
		{
			base.OnStart( args);
			// args[0] must be a List<string> of product ids; any other type throws an
			// InvalidCastException here.
			List<string> ids = (List<string>)args[0];
			GoogleIABManager.queryInventorySucceededEvent += OnProductListReceived;
            GoogleIABManager.queryInventoryFailedEvent += OnProductLinsRequredFailed;
			GoogleIAB.queryInventory( ids.ToArray());
		}
		
		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			GoogleIABManager.queryInventorySucceededEvent -= OnProductListReceived;
            GoogleIABManager.queryInventoryFailedEvent -= OnProductLinsRequredFailed;
		}
		
		private void OnProductLinsRequredFailed( string error )
		{
			MonoLog.Log( MonoLogChannel.InApp, "Unable to download products list:" + error);
	        FinishCommand( false);
		}
		
		private void OnProductListReceived( List<GooglePurchase> productItems, List<GoogleSkuInfo> productInfoItems)
		{
			MonoLog.Log( MonoLogChannel.InApp, string.Format("OnProductListReceived with {0} items", productItems.Count));
			// Products are built from the SKU details list, not from the purchases list whose size
			// is logged above, so the logged count and the number added can differ.
			for( int i = 0; i < productInfoItems.Count; i++)
			{
				Products.Add( new InAppProductInfo( productInfoItems[i].productId, productInfoItems[i].price));
				MonoLog.Log( MonoLogChannel.InApp, string.Format("Add product id: {0} with price: {1}", productInfoItems[i].productId, productInfoItems[i].price));
			}
			FinishCommand( true);
		}
	}
	
	
}
