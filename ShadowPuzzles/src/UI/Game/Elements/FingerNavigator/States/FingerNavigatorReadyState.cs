/*
 * Listens for taps on every field piece and starts a move when the tapped piece may move and sits
 * beside the empty cell.
 */
using SyroLio.Core;
using SyroLio.UI;
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.Game.Elements;
namespace  ShadowPuzzles.UI.Game.Elements.FingerNavigator.States
{
	internal sealed class FingerNavigatorReadyState : FingerNavigatorState
	{	
		public FingerNavigatorReadyState()	{		}
		
		protected override void OnStart(params object[] args)
		{
			base.OnStart(args);

			// Only pieces already in the list when this state starts are subscribed; pieces added
			// later are not heard.
			foreach (var element in MonoSingleton<FieldController>.Instance.LstPuzzlesElements)
			{
				element.Clicked += OnPuzzleClick;
			}
		}

		/// <summary>
		/// Unsubscribes the same handler so that leaving this state stops taps from starting moves.
		/// </summary>
		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			foreach (var element in MonoSingleton<FieldController>.Instance.LstPuzzlesElements)
			{
				element.Clicked -= OnPuzzleClick;
			}
		}

		private void OnPuzzleClick(PuzzleElementController element)
		{
			// Frozen pieces, and any piece whose CanMoveElement is false, are ignored even when
			// they sit beside the empty cell.
			if (element.CanMoveElement && MonoSingleton<FieldController>.Instance.IsNeigboardPos(element.Position, Controller.EmptyElementPos))
				Controller.StateMachine.ApplyState<FingerNavigatorMoveElementsState>(element);
		}
	}
}
