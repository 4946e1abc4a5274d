/*
 * Starts a Google Play purchase for the product id passed as the first argument and finishes when
 * the store reports success or failure. On success it records the purchased id and consumes that
 * product so it can be bought again, except for the remove-ads product. Subscriptions to the
 * purchase events last from OnStart to OnReleaseResources.
 */
using System;
using SyroLio.Core;
using Prime31;

namespace SyroLio.InApp
{
    public sealed class InAppBuyCommand : StateCommand
	{
        public InAppBuyCommand()
		{
		}

	    public string ProductId { get; private set; }
        public string PurchasedProductId { get; private set; }


	    protected override void OnStart( Object[] args )
		{
			base.OnStart( args);
	        // args[0] must be a string; InAppManager.Buy also passes a count as args[1], which is
	        // not read here.
	        ProductId = (string)args[0];
            MonoLog.Log(MonoLogChannel.InApp, "Attempting to buy product:" + ProductId);
            GoogleIABManager.purchaseSucceededEvent += OnPurchaseSuccess;
            GoogleIABManager.purchaseFailedEvent += OnPurchaseFailed;
            GoogleIAB.purchaseProduct(ProductId);
		}
		
		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			GoogleIABManager.purchaseSucceededEvent -= OnPurchaseSuccess;
            GoogleIABManager.purchaseFailedEvent -= OnPurchaseFailed;
		}
		
		private void OnPurchaseCancelled( string error )
		{
			MonoLog.Log( MonoLogChannel.InApp, "Unable to buy product:" + error);
	        FinishCommand( false);
		}
		
        private void OnPurchaseSuccess( GooglePurchase transaction)
		{
			MonoLog.Log( MonoLogChannel.InApp, "Successfully processed transaction with product:" + transaction.productId);

		    PurchasedProductId = transaction.productId;
            // Remove-ads stays owned, so a later restore finds it.
            if (PurchasedProductId != ShadowPuzzles.AppConfig.Purchases.RemoveAdId)
                GoogleIAB.consumeProduct(PurchasedProductId);
            // The command finishes as soon as consumeProduct has been requested, without waiting
            // for that request's own result.
            FinishCommand(true);
		}

        private void OnPurchaseFailed(string error, int responceId)
        {
            MonoLog.Log(MonoLogChannel.InApp, "Unable to buy product:" + error);
            FinishCommand(false);
        }
	}
}
