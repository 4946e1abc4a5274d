/*
 * Makes a given cell the empty one in the mosaic game. The piece parked outside the field, if any,
 * slides back to that cell and returns to full scale, while the piece occupying that cell slides
 * out to the panel and shrinks. The command finishes at once and leaves the animations running.
 */
using SyroLio.Core;
using SyroLio.Extentions;
using SyroLio.UI;
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.Game.Elements;
using UnityEngine;

namespace ShadowPuzzles.UI.Game.Mozaik.Commands
{
	internal sealed class MovePuzzleToEmptyElementCommand : StateCommand
	{
		private const float kScaleForEmptyElement = 0.9f;

		public MovePuzzleToEmptyElementCommand()
		{
		}

		private Vector3 EmptyElementTargetScale 
		{
			get 
			{
				// Shrinks the parked piece to 0.9 of one unit relative to the cell spacing, e.g.
				// spacing 3.0 gives a scale of 0.3 on x and y.
				var scale = kScaleForEmptyElement / MonoSingleton<Elements.MozaikFieldController>.Instance.DistanceBetweenPuzzleELements;
				return new Vector3(scale, scale, 1);
			}
		}

		protected override void OnStart(params object[] args)
		{
			base.OnStart(args);

			var newEmptyElemenPos = (PositionInField)args[0];
			var previusEmptyElement = MonoSingleton<FieldController>.Instance.GetElementByPos(PositionInField.OutsidePos);

			if (previusEmptyElement != null)
				ReturnElementToField(previusEmptyElement, newEmptyElemenPos);

			// Move changes a piece's model position only when its animation ends, so the piece
			// sent back above still reports OutsidePos and is not found here.
			var newEmptyElement = MonoSingleton<FieldController>.Instance.GetElementByPos(newEmptyElemenPos);

			if (newEmptyElement != null)
				SetNewEmptyElement(newEmptyElement);
			FinishCommand(true);
		}

		private void ReturnElementToField(PuzzleElementController previusEmptyElement, PositionInField targetPos)
		{ 
			previusEmptyElement.gameObject.GetComponent<CanvasGroup>().blocksRaycasts = true;
			previusEmptyElement.Move(targetPos, AppConfig.AnimationTiming.PuzzleMovingAnimTime);
			previusEmptyElement.gameObject.ScaleTo(Vector3.one, AppConfig.AnimationTiming.PuzzleMovingAnimTime);
		}
		private void SetNewEmptyElement(PuzzleElementController emptyElement)
		{
			if (emptyElement.gameObject.GetComponent<CanvasGroup>() == null)
				emptyElement.gameObject.AddComponent<CanvasGroup>();
			
			// The parked piece stops taking raycasts so taps pass through it; ReturnElementToField
			// turns them back on.
			emptyElement.gameObject.GetComponent<CanvasGroup>().blocksRaycasts = false;
			emptyElement.Move(PositionInField.OutsidePos, AppConfig.AnimationTiming.PuzzleMovingAnimTime);
			emptyElement.gameObject.ScaleTo(EmptyElementTargetScale, AppConfig.AnimationTiming.PuzzleMovingAnimTime, easeType: iTween.EaseType.linear );
		}
	}
}
