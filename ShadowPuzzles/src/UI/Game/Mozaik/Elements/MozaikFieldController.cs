/*
 * Computes world positions for mosaic pieces on a Size by Size grid centred on the field, shifted
 * left and down by values taken from FieldController. The spacing between cells follows from the
 * field canvas scale and the 933-unit field width, and is recalculated whenever Size is set.
 * OutsidePos maps to the game view's mosaic panel.
 */
using SyroLio.Core;
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.Game.Elements;
using UnityEngine;

namespace ShadowPuzzles.UI.Game.Mozaik.Elements
{
	public class MozaikFieldController : MonoSingleton<MozaikFieldController>
	{
		private const string kFieldCanvasTag = "FieldCanvas";

		public const int kFieldSizeInCanvas = 933;
		private const int kCanvasDistanceForCamera = 90;

		private float _shiftX;
		/// <summary>
		/// Any Size assignment recalculates the spacing, so Size must be set before pieces are
		/// placed.
		/// </summary>
		private int _size = 2;

		public MozaikFieldController()
		{
		}

		public int Size
		{
			get
			{
				return _size;
			}
			set
			{
				_size = value;
				CalculateDistanceBetweenPuzzleElements();
			}
		}

		public float DistanceBetweenPuzzleELements { get; private set; }

		protected override void Init()
		{
			base.Init();
			ReInitField();
		}

		public void ReInitField()
		{
			// The left shift is FieldController's cell spacing, read only here, so a later change
			// there needs another call.
			_shiftX = MonoSingleton<FieldController>.Instance.DistanceBetweenPuzzleELements;
			CalculateDistanceBetweenPuzzleElements();
		}

		public Vector3 GetPosForElement(PositionInField pos)
		{
			if (pos == PositionInField.OutsidePos)
				return GameObject.FindObjectOfType<GameView>().TrnsfForMozaikPanel.position;
			// Cells are centred on the grid: with Size 3 and spacing d, column 0 lands at -d and
			// column 2 at +d, before the shift.
			var res = new Vector3((pos.X - (Size-1) / 2.0f) * DistanceBetweenPuzzleELements - _shiftX, 
				(pos.Y - (Size-1) / 2.0f) * DistanceBetweenPuzzleELements, kCanvasDistanceForCamera);
			res.y -= MonoSingleton<FieldController>.Instance.ShiftForFieldElementsY;
			return res;
		}

		private void CalculateDistanceBetweenPuzzleElements()
		{
			// Needs an object tagged FieldCanvas in the scene; e.g. canvas scale 0.01 and Size 3
			// give a spacing of about 3.11.
			DistanceBetweenPuzzleELements = GameObject.FindGameObjectWithTag(kFieldCanvasTag).GetComponent<RectTransform>().localScale.x * kFieldSizeInCanvas / Size;
		}
	}
}
