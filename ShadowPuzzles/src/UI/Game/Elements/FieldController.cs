/*
 * Singleton holding the 8 by 6 puzzle field. It turns grid cells into world positions, keeps the
 * list of placed elements and answers position and neighbour queries over that list. ReInitField
 * must run first: it reads the field canvas scale that sets the cell spacing and the vertical
 * shift, and it replaces the element list. Neighbour steps use a direction table in which Up
 * raises Y.
 */
using SyroLio.Core;
using UnityEngine;
using System.Collections.Generic;
using ShadowPuzzles.Domain;
using UnityEngine.EventSystems;

namespace ShadowPuzzles.UI.Game.Elements
{
    public sealed class FieldController : MonoSingleton<FieldController>
	{
		private const string	kFieldCanvasTag = "FieldCanvas";
		private const int		kWidth = 8;
		private const int		kHeight = 6;
		private const int		kDistanceBetweenElementInCanvas = 156;
		private const int		kCanvasDistanceForCamera = 90;
		private const int 		kShiftForGameY = 290;
		private const int		kShiftForEditorsY = 0;

		private static Dictionary<MoveDirection, PositionInField>	_mappingDirectionDistance;

		private float	_canvasLocalScale;

		public 	int 	Width						{get{ return kWidth;}}
		public 	int 	Height						{get{ return kHeight;}}
		public 	float	DistanceBetweenPuzzleELements	{get; private set;}
		public 	float	ShiftForFieldElementsY			{get; private set;}
		
		public List<PuzzleElementController> LstPuzzlesElements;

		static FieldController()
		{
			_mappingDirectionDistance = new Dictionary<MoveDirection, PositionInField>();
			
			_mappingDirectionDistance.Add(MoveDirection.None, new PositionInField(0, 0));
			_mappingDirectionDistance.Add(MoveDirection.Left, new PositionInField(-1, 0));
			_mappingDirectionDistance.Add(MoveDirection.Up, new PositionInField(0, 1));
			_mappingDirectionDistance.Add(MoveDirection.Right, new PositionInField(1, 0));
			_mappingDirectionDistance.Add(MoveDirection.Down, new PositionInField(0, -1));
		}

	    public void ReInitField(bool forGame)
	    {
			LstPuzzlesElements = new List<PuzzleElementController> ();
			CalculateDistanceBetweenPuzzleElements ();
			ShiftForFieldElementsY = forGame ? kShiftForGameY : kShiftForEditorsY;
			// The shift is scaled here, after CalculateDistanceBetweenPuzzleElements has read the
			// canvas scale; at scale 0.01 the game shift of 290 becomes 2.9.
			ShiftForFieldElementsY *= _canvasLocalScale;
	    }

		public Vector3 GetPosForElement(PositionInField pos)
		{
			// Cells are centred on the origin. At scale 0.01 the spacing is 1.56, so in game cell
			// (0,0) lands at x (0-3.5)*1.56 = -5.46 and y (0-2.5)*1.56 - 2.9 = -6.8, with z fixed
			// at 90.
			Vector3 result = new Vector3((pos.X - (Width - 1) / 2f) * DistanceBetweenPuzzleELements, (pos.Y - (Height- 1) / 2f) * DistanceBetweenPuzzleELements, kCanvasDistanceForCamera);
			result.y -= ShiftForFieldElementsY;

			return result;
		}
		
		private void CalculateDistanceBetweenPuzzleElements ()
		{
			// Only the x scale is used. With no object tagged FieldCanvas, FindGameObjectWithTag
			// returns null and this line throws.
			_canvasLocalScale = GameObject.FindGameObjectWithTag(kFieldCanvasTag).GetComponent<RectTransform>().localScale.x;
			DistanceBetweenPuzzleELements = _canvasLocalScale * kDistanceBetweenElementInCanvas;
		}

		public bool IsNeigboardPos (PositionInField firstPos, PositionInField secondPos)
		{
			// True only for a Manhattan distance of exactly 1, so diagonal cells are not
			// neighbours.
			return Mathf.Abs (firstPos.X - secondPos.X) + Mathf.Abs (firstPos.Y - secondPos.Y) == 1;
		}

		public bool InRadius (PositionInField firstPos, PositionInField secondPos, int radius)
		{
			return Mathf.Abs (firstPos.X - secondPos.X) + Mathf.Abs (firstPos.Y - secondPos.Y) <= radius;
		}

		public PuzzleElementController GetElementByPos(PositionInField pos)
		{
			// Searches the list in order and returns the first element at pos, or null when none
			// is there.
			return LstPuzzlesElements.Find ((PuzzleElementController item) => {return item.Position == pos;});
        }
		
		public PuzzleElementController	GetNeigboardElement (PositionInField from, MoveDirection dir)
		{
			return GetElementByPos(GetNeigboardPos (from, dir));
		}

		public List<PuzzleElementController>	GetAllNeigboardElements (PositionInField pos)
		{
			// Always returns four entries in the order left, up, right, down, with null where no
			// element sits.
			List<PuzzleElementController> result = new List<PuzzleElementController>();

			result.Add(GetNeigboardElement (pos, MoveDirection.Left));
			result.Add(GetNeigboardElement (pos, MoveDirection.Up));
			result.Add(GetNeigboardElement (pos, MoveDirection.Right));
			result.Add(GetNeigboardElement (pos, MoveDirection.Down));

			return result;
		}

		public PositionInField	GetNeigboardPos (PositionInField from, MoveDirection dir)
		{
			// There is no bounds check, so stepping Left from (0,0) gives (-1,0).
			return from + _mappingDirectionDistance [dir];
		}

		public void LogFieldCrouserState ()
		{
		}
	}
}
