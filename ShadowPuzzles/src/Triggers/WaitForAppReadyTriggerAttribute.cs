/*
 * Holds a controller's start until the app controller reports ready, finishing at once if it
 * already is and otherwise waiting on its Ready event.
 */
namespace ShadowPuzzles.Triggers
{
	using UnityEngine;

	using SyroLio.Core;
	using SyroLio.UI;

	public sealed class WaitForAppReadyTriggerAttribute : UIControllerTriggerAttribute
	{
		public override void OnControllerStart(UIController controller)
		{
			if (AppController.Instance.IsReady)
			{
				FinishTrigger();
				return;
			}

			AppController.Instance.Ready += OnApplicationReady;
		}

		private void OnApplicationReady()
		{
			var appController = AppController.Instance;

			// Unsubscribes only once ready, so FinishTrigger runs a single time.
			if (appController.IsReady)
			{
				appController.Ready -= OnApplicationReady;
				FinishTrigger();
			}
		}
	}
}
