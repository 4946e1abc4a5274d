/*
 * Pipe puzzle piece that works out its pipe openings from its type and decides from them whether
 * it can move. It also animates its view's water level between empty and full.
 */
using ShadowPuzzles.Domain;
using UnityEngine.EventSystems;
using SyroLio.Extentions;
using System.Collections.Generic;
using ShadowPuzzles.Domain.Pipe;
using ShadowPuzzles.UI.Game.Elements;

namespace  ShadowPuzzles.UI.Game.Pipe.Elements
{
	public class PipePuzzleElementController : PuzzleElementController
	{
		public PipePuzzleElementController()
		{
		}

		public List<MoveDirection> PipeDirections { get; private set; }

		public bool IsOneEnter { get; private set; }

		public bool IsMovableElementType { get; private set; }

		public override bool CanMoveElement
		{
			get
			{
				return base.CanMoveElement && IsMovableElementType;
			}
		}

		public void TurnWater(bool on, float animTime = 0)
		{
			float targetValue =  on ? 1 : 0;
			// A zero or negative time sets the water level at once instead of starting a tween.
			if (animTime <= float.Epsilon)
			{
				ChangeWaterLevel(targetValue);
				return;
			}
			gameObject.ValueTo((View as PipePuzzleElementView).WaterLevel, targetValue, iTween.EaseType.easeOutExpo, animTime, 
				onUpdateDelegate: ChangeWaterLevel);
		}

		protected override void OnApplyModel(PuzzleElementInfo model)
		{
			base.OnApplyModel(model);
			PipeDirections = new List<MoveDirection>();
			// Walks the MoveDirection values by index and keeps each direction whose name appears
			// in the name of the piece's PuzzleElementType.
			for (var i = 0; i < System.Enum.GetValues(typeof(MoveDirection)).Length; ++i)
			{
				var dir = (MoveDirection)i;
				if(IsElementHasDirection(Model.Type, dir)) 
				{
					PipeDirections.Add(dir);
				}
			}
			// Type 0 is neither a dead end nor movable, and a piece with only one opening is fixed
			// in place.
			IsOneEnter =  PipeDirections.Count == 1 && Type != 0;
			IsMovableElementType = !IsOneEnter && Type != 0;
		}

		private bool IsElementHasDirection(int type, MoveDirection direction)
		{
			return PipeTypeByIndex(type).ToString().Contains(direction.ToString());
		}

		private ShadowPuzzles.Domain.Pipe.PuzzleElementType PipeTypeByIndex(int index)
		{
			return (ShadowPuzzles.Domain.Pipe.PuzzleElementType)index;
		}

		private void ChangeWaterLevel(float targetValue)
		{
			(View as PipePuzzleElementView).WaterLevel = targetValue;
		}
	}
}
