/*
 * Singleton that holds the store's product list and owns the state machine behind in-app
 * purchases. Initialize applies InAppInitializeState, which downloads products, hands them to
 * AddProducts (raising Initialized) and then applies InAppReadyState, the state IsReady checks
 * for. Buy runs an InAppBuyCommand through the same state machine and returns its async token.
 */
using System;
using System.Collections.Generic;
using SyroLio.Core;
using SyroLio.InApp.States;
using Prime31;

namespace SyroLio.InApp
{
    public sealed class InAppManager : MonoSingleton<InAppManager>, IStateMachineContainer
	{
		public InAppManager()
		{
			_stateMachine = new StateMachine( this);
			Products = new List<InAppProductInfo>();
		}

        public readonly List<InAppProductInfo> Products;
		
		public event Action Initialized;
		
		public void Next( StateCommand previousState ) { }
		
		#region IStateMachineContainer implementation
		
		public UnityEngine.GameObject GameObject
		{
			get{ return this.gameObject; }
		}
		
		private readonly StateMachine _stateMachine;
        public StateMachine StateMachine
        {
            get { return _stateMachine; }
        }
	    
		#endregion
		
		public AsyncToken<StateCommand> Buy( string id, int count = 1)
	    {
            return _stateMachine.Execute<InAppBuyCommand>(id, count).AsyncToken;
	    }
		
		public void AddProducts( List<InAppProductInfo> products )
		{
			// Clearing before AddRange replaces the list instead of appending to it; passing
			// Products itself would empty it before copying.
			Products.Clear();
			Products.AddRange( products);
			if( Initialized != null)
			{
				Initialized();
			}
		}
		
		public void Initialize( List<string> productIds )
		{
			StateMachine.ApplyState<InAppInitializeState>( productIds);
		}
		
		public static bool IsEnabled
		{
			get
			{
				return GoogleIAB.areSubscriptionsSupported() ;
			}
		}
		
		public static bool IsReady
		{
			get
			{
				return MonoSingleton<InAppManager>.Instance.StateMachine.State is InAppReadyState;
			}
		}
		
		public string GetPrice( string productId )
		{
			InAppProductInfo product = Products.Find( item => item.Id == productId);
			// An unknown id yields an empty string rather than null, so callers always receive a
			// string.
			return product == null ? string.Empty : product.Price;
		}
	}
}
