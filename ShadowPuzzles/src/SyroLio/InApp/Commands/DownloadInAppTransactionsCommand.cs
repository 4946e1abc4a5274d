/*
 * Asks Google Play for the inventory of every product the InAppManager singleton currently lists
 * and records the product id of each purchase returned in LstTransactionsIds. Event handlers are
 * attached in OnStart and detached in OnReleaseResources. On failure the error text is kept in
 * Error and the command finishes as failed.
 */
using System;
using System.Collections.Generic;
using SyroLio.Core;
using Prime31;

namespace SyroLio.InApp.Commands
{
	public class DownloadInAppTransactionsCommand : StateCommand
	{
		public DownloadInAppTransactionsCommand () 
		{
		}
		
		public List<string> LstTransactionsIds { get; private set; } 
		
		public string Error {get; private set;}
		
		protected override void OnStart( Object[] args )
		{
			base.OnStart( args);
			// The list is recreated on each start, so a rerun never keeps ids from an earlier run.
			LstTransactionsIds = new List<string>();
			List<string> lstProductId = new List<string>();
			// If InAppManager.Products is still empty, the query is sent with an empty id array.
			foreach( var productInfo in MonoSingleton<InAppManager>.Instance.Products)
			{
				lstProductId.Add( productInfo.Id);
			}
			GoogleIABManager.queryInventorySucceededEvent += OnProductListReceived;
            GoogleIABManager.queryInventoryFailedEvent += OnProductLinsRequredFailed;
			GoogleIAB.queryInventory( lstProductId.ToArray());
		}
		
		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			GoogleIABManager.queryInventorySucceededEvent -= OnProductListReceived;
            GoogleIABManager.queryInventoryFailedEvent -= OnProductLinsRequredFailed;
		}
		
		private void OnProductListReceived( List<GooglePurchase> productItems, List<GoogleSkuInfo> productInfoItems)
		{
			MonoLog.Log( MonoLogChannel.InApp, string.Format("OnProductListReceived with {0} items", productItems.Count));
			// Only the purchases list is read, so the ids are those of products the store reports
			// as purchased; the SKU details list is ignored.
			for( int i = 0; i < productItems.Count; i++)
			{
				LstTransactionsIds.Add( productItems[i].productId);
			}
			FinishCommand( true);
		}
		
		private void OnProductLinsRequredFailed( string error )
		{
			Error = error;
			MonoLog.Log( MonoLogChannel.InApp, "Unable to download products list:" + error);
	        FinishCommand( false);
		}
	}
}
