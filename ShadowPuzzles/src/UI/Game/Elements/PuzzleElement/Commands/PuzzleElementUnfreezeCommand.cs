/*
 * Shrinks the ice over a piece to nothing over the given time and hides the ice object once that
 * time has passed. The piece can move again from the start of the animation.
 */
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.UI.Game.Elements.PuzzleElement.States;
using UnityEngine;

namespace ShadowPuzzles.UI.Game.Elements.PuzzleElement.Commands
{
	public class PuzzleElementUnfreezeCommand : PuzzleElementState
	{
		public PuzzleElementUnfreezeCommand()
		{
		}

		protected override void OnStart(params object[] args)
		{
			base.OnStart(args);
			var animTime = (float)args[0];
			View.IceElement.ScaleTo(Vector3.zero, animTime);
			ScheduleUpdate(animTime);
			Controller.IsElementFreezed = false;
		}
		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			iTween.Stop(View.IceElement.gameObject);
			// Snaps the ice to zero scale on early release; in that case the object stays active,
			// because only the scheduled update deactivates it.
			View.IceElement.transform.localScale = Vector3.zero;
		}

		protected override void OnScheduledUpdate()
		{
			base.OnScheduledUpdate();
			View.IceElement.gameObject.SetActive(false);
			FinishCommand(true);
		}
	}
}
