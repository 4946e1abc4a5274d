/*
 * First state of the in-app state machine. It downloads product details for the ids in args[0],
 * hands them to InAppManager and then switches to InAppReadyState. A failed download schedules a
 * retry with ScheduleUpdate, and OnScheduledUpdate repeats the download with the same ids, waiting
 * longer after each failure.
 */
using SyroLio.InApp.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using SyroLio.Core;

namespace SyroLio.InApp.States
{
	public sealed class InAppInitializeState : InAppState
	{
        private List<string> _ids;
		private int _interval;

		public InAppInitializeState()
		{
			_interval = 5;
		}
		
		protected override void OnStart( object[] args )
		{
			base.OnStart( args);
            _ids = (List<string>) args[0];
            MonoLog.Log(MonoLogChannel.InApp, "Initializing InApp Purchases");
			DownloadProducts();
		}

        private void DownloadProducts()
        {
			Manager.StateMachine
				.Execute<DownloadInAppPurchasesCommand>(_ids)
					.AsyncToken.AddResponder( new 
					                            Responder<StateCommand>( 
					                            OnDownloadInAppPurchasesFinished, 
					                            OnDownloadInAppPurchasesFault));

        }

        private void OnDownloadInAppPurchasesFinished(StateCommand stateCommand)
	    {
            var command = (DownloadInAppPurchasesCommand)stateCommand;
            MonoLog.Log(MonoLogChannel.InApp, "Received " + command.Products.Count + " In-Apps");
            foreach (var product in command.Products)
            {
                MonoLog.Log(MonoLogChannel.InApp, string.Format("Product {0}:{1}", product.Id, product.Price));
            }
	        Manager.AddProducts(command.Products);
			// The ready state is applied only after AddProducts, so handlers of Initialized run
			// before InAppReadyState is in place.
			Manager.StateMachine.ApplyState<InAppReadyState>();
	    }

	    private void OnDownloadInAppPurchasesFault(StateCommand command)
	    {
	        MonoLog.Log(MonoLogChannel.InApp, "Unable to download in-apps, scheduling next request in " + _interval + " seconds");
			// The wait is read before _interval is doubled, so successive failures wait 5, 10, 20,
			// 40, 60, 60 seconds: 40 doubled is 80, which Math.Min caps at 60.
			ScheduleUpdate( _interval, leaveOldScheduled: false);
			
			// Double retry interval
			_interval = Math.Min( _interval * 2, 60);
	    }

		protected override void OnScheduledUpdate()
		{
			base.OnScheduledUpdate();
            DownloadProducts();
		}
	}
}
