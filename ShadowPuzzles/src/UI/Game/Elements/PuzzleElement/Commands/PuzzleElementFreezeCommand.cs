/*
 * Covers a piece with ice by growing the ice object from zero to full scale over the given time,
 * then finishes the command. The piece counts as frozen from the start, so it cannot move even
 * while the ice is still growing.
 */
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.UI.Game.Elements.PuzzleElement.States;
using UnityEngine;

namespace ShadowPuzzles.UI.Game.Elements.PuzzleElement.Commands
{
	public class PuzzleElementFreezeCommand : PuzzleElementState
	{
		public PuzzleElementFreezeCommand()
		{
		}

		protected override void OnStart(params object[] args)
		{
			base.OnStart(args);
			// The argument must be a boxed float; unboxing any other numeric type throws.
			var animTime = (float)args[0];
			View.IceElement.gameObject.SetActive(true);
			View.IceElement.transform.localScale = Vector3.zero;
			View.IceElement.ScaleTo(Vector3.one, animTime);
			ScheduleUpdate(animTime);
			Controller.IsElementFreezed = true;
		}
		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
			iTween.Stop(View.IceElement.gameObject);
			// If the command is cut short, the ice snaps to full size so the piece never stays
			// half covered.
			View.IceElement.transform.localScale = Vector3.one;
		}

		protected override void OnScheduledUpdate()
		{
			base.OnScheduledUpdate();

			FinishCommand(true);
		}
	}
}
