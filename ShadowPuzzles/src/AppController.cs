/*
 * Runs the app as a singleton MonoBehaviour driven by a state machine: Init applies
 * AppInitializeState, and a state that calls Next hands itself to a state flow set up with
 * AppInitializeState and AppReadyState. Every state change that leaves the machine in
 * AppReadyState raises Ready. The controller also holds the current AppModel and observes it, and
 * offers helpers to check internet access and to read or write the cached purchase prices kept in
 * the model.
 */
using SyroLio.Core;
using SyroLio.Social.TheFacebook;
using ShadowPuzzles.States;
using System;
using System.Net;

namespace ShadowPuzzles
{
	public sealed class AppController :
		MonoSingleton<AppController>,
		IObserver,
		IStateMachineContainer
	{
		public event Action Ready;
		public Action<bool> FacebookProgressSaved;
		public Action<int> TimeLeftForLiveRespawnChanged;
		public Action UploadingPlayerStatistic;
		private StateFlow _stateFlow;

		public AppController()
		{
			// Built in the constructor so the Changed handler is attached before Init applies the
			// first state.
			StateMachine = new StateMachine(this);
			StateMachine.Changed += OnStateChanged;
			_stateFlow = new StateFlow(this, StateMachine);
			_stateFlow.Add(new StateFlow.NextStatePair(typeof(AppInitializeState), typeof(AppReadyState), typeof(AppInitializeState)));
		}


		public bool IsReady
		{
			get { return StateMachine.State is AppReadyState; }
		}


		internal StateMachine StateMachine { get; private set; }


		/// <summary>
		/// Each read opens a synchronous request to a fixed web address, so it blocks the caller
		/// until the request ends; any exception of any kind is taken as no internet.
		/// </summary>
		private bool IsHaveInternet
		{
			get
			{
					try
					{
						using (WebClient client = new WebClient())
						using (client.OpenRead("http://www.google.com"))
							return true;
					}
					catch
					{
						return false;
					}
			}
		}


		public void Next(StateCommand previousState)
		{
			_stateFlow.Next(previousState);
		}


		public UnityEngine.GameObject GameObject
		{
			get { return this.gameObject; }
		}


		internal AppModel Model { get; private set; }


		public void OnObjectChanged(Observable observable)
		{
		}


		private void OnStateChanged(StateMachine stateMachine)
		{
			// Runs on every change, so returning to the ready state a second time raises Ready
			// again.
			if (IsReady && Ready != null)
				Ready();
		}


		protected override void Init()
		{
			base.Init();
			StateMachine.ApplyState<AppInitializeState>();
		}


		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			if (Model != null) Model.RemoveObserver(this);
		}


		internal void ApplyModel(AppModel model)
		{
			// Detaching first stops a replaced model from still notifying this controller.
			if (Model != null) Model.RemoveObserver(this);
			Model = model;
			Model.AddObserver(this);
		}


		internal bool CheckInternetConnection()
		{

			if (!IsHaveInternet)
			{
				// The no-connection notice is only shown in the ready state; in any other state
				// the false return is the only signal.
				if (IsReady)
					(StateMachine.State as AppReadyState).ShowNoInternetConnection();
				return false;
			}
			return true;
		}


		internal string GetCachedPrice(string id)
		{
			// Needs a model applied through ApplyModel first; an unknown id gives an empty string,
			// not an exception.
			if (Model.MappingPurchaseToCachedPrice.ContainsKey(id))
				return Model.MappingPurchaseToCachedPrice[id];

			return string.Empty;
		}


		internal void SetCachedPrice(string id, string price)
		{
			if (!Model.MappingPurchaseToCachedPrice.ContainsKey(id))
				Model.MappingPurchaseToCachedPrice.Add(id, price);
			else
				Model.MappingPurchaseToCachedPrice[id] = price;
		}
	}
}
