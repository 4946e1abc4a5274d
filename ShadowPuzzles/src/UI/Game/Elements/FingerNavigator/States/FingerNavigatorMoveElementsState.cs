/*
 * Moves one piece into the empty cell and returns the navigator to its ready state once the move
 * animation time has passed. The tapped piece arrives as the first state argument.
 */
using SyroLio.Core;
using SyroLio.UI;
using SyroLio.Utils;
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.Game.Elements;

namespace  ShadowPuzzles.UI.Game.Elements.FingerNavigator.States
{
	internal sealed class FingerNavigatorMoveElementsState : FingerNavigatorState
	{
		public FingerNavigatorMoveElementsState()
		{
		}

		protected override void OnStart(params object[] args)
		{
			base.OnStart(args);

			var neededToMoveElement = args[0] as PuzzleElementController;
			MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.PuzzleMoved, false);
			PositionInField curElemPos = neededToMoveElement.Position;
			// After the swap the piece holds the old empty cell and the navigator holds the
			// piece's old cell, e.g. empty (1,1) and piece (1,0) become empty (1,0) and piece
			// (1,1).
			SwapElements<PositionInField>.Swap(ref Controller.EmptyElementPos, ref curElemPos);
			neededToMoveElement.Position = curElemPos;
			neededToMoveElement.Move(neededToMoveElement.Position, AppConfig.AnimationTiming.PuzzleMovingAnimTime);
			// The piece's own moving state ends 0.1 s before this, so the piece has settled by the
			// time taps are accepted again.
			ScheduleUpdate(AppConfig.AnimationTiming.PuzzleMovingAnimTime);
			if (Controller.StartChangeOfPuzzlePosition != null)
				Controller.StartChangeOfPuzzlePosition();
		}

		protected override void OnScheduledUpdate()
		{
			base.OnScheduledUpdate();

			Controller.StateMachine.ApplyState<FingerNavigatorReadyState>();
			if (Controller.PuzzlesPositionsChanged != null)
				Controller.PuzzlesPositionsChanged();
		}
	}
}
