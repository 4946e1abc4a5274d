/*
 * Maps the navigator's anchor to the field elements it covers and to the places a rotation sends
 * them. The offsets around the anchor form a 2x2 block, minus one corner for some crouser types.
 * GetTargetElements and GetTargetElementsRotatingPosition index that same list, so element i moves
 * to slot i shifted by RotatingPower. Rotating power and direction live in the shared model, and
 * every change to them calls SetChanged.
 */
using System;
using System.Collections.Generic;
using ShadowPuzzles.Domain;
using UnityEngine;
using SyroLio.Core;
using ShadowPuzzles.Domain.Crouser;
using ShadowPuzzles.UI.Game.Elements;

namespace ShadowPuzzles.UI.Game.Crouser.Elements.Navigator.Strategy
{
	internal class NavigatorStrategy
	{
		private const int		kRotatingIncreaseCoeff = 2;
		
		public readonly CrouseNavigatorModel	Model;
		
		public NavigatorStrategy (CrouseNavigatorModel model)
		{
			Model = model;
			SetDefaultParametrs ();
		}

		public void SetDefaultParametrs ()
		{
			Model.RotatingPower = 1;
			Model.SetChanged ();
		}

		#region Find elements for rotating
		public List<CrousePuzzleElementController> GetTargetElements ()
		{
			return GetTargetElements(Model.PositionOfUpperLeftAncor);
        }
				
		public List<CrousePuzzleElementController> GetTargetElements (PositionInField fromPos)
		{
            List<CrousePuzzleElementController> result = new List<CrousePuzzleElementController>();
			List<PositionInField> targetPositions = GetTargetElementsPosition ();

			foreach (var item in targetPositions) 
			{
				result.Add (GetPuzzleElementByPos(item + fromPos));
			}

			return result;
        }
		
		/// <summary>
		/// The order is upper-left, upper-right, lower-right, lower-left, with y growing upward, so
		/// a positive shift is clockwise. The model holds one crouser type, so at most one corner
		/// is dropped and the list has three or four entries.
		/// </summary>
		public virtual List<PositionInField> GetTargetElementsPosition ()
		{
            List<PositionInField> targetPositions = new List<PositionInField>();

            if(Model.CrouserType != CrouserType.WithoutUpLeft)
			    targetPositions.Add(new PositionInField(0, 0));

            if(Model.CrouserType != CrouserType.WithoutUpRight)
			    targetPositions.Add (new PositionInField(1, 0));

            if(Model.CrouserType != CrouserType.WithoutDownRight)
			    targetPositions.Add (new PositionInField(1, -1));

            if(Model.CrouserType != CrouserType.WithoutDownLeft)
			    targetPositions.Add (new PositionInField(0, -1));

			return targetPositions;
		}

		public PositionInField GetTargetElementsRotatingPosition (int index, bool isReverseVise = false)
		{
			List<PositionInField> targetPositions = GetTargetElementsPosition ();
			int toRotate = isReverseVise ? -Model.RotatingPower : Model.RotatingPower;

			index += toRotate;

			// Wraps the index into range in both directions. With four slots and power 1, index 3
			// becomes 4 and then 0; with power -1, index 0 becomes -1 and then 3.
			for (;index >= targetPositions.Count; index -= targetPositions.Count) {}
			while (index < 0) {index += targetPositions.Count;}

			return targetPositions [index] + Model.PositionOfUpperLeftAncor;
		}

		#endregion
		#region Helpers

		protected CrousePuzzleElementController	GetPuzzleElementByPos (PositionInField targetPos)
		{
			return FieldController.Instance.GetElementByPos(targetPos) as CrousePuzzleElementController;
		}

		/// <summary>
		/// Uses integer halving, so a power of 1 halved becomes 0, and 0 stays 0 when doubled.
		/// </summary>
		public void ChangeRotatingPower (bool increase, int iteration = 1)
		{
			for (int i = 0; i < iteration; i++)
			{
				if (increase) Model.RotatingPower *= kRotatingIncreaseCoeff;
				else Model.RotatingPower /= kRotatingIncreaseCoeff;
			}

			Model.SetChanged ();
		}

		public void ChangeRotatingSide (int iteration = 1)
		{
			for (int i = 0; i < iteration; i++)
				Model.RotatingPower *= -1;

			Model.SetChanged ();
		}

		#endregion		
	}
}
