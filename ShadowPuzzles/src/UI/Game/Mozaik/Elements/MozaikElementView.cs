/*
 * Shows one tile of a mosaic picture: a mask the size of one cell, slightly enlarged, with the
 * full picture shifted behind it so that only the tile for the piece's Type shows.
 */
using SyroLio.UI.Atlas;
using ShadowPuzzles.UI.Game.Elements;
using UnityEngine;
using UnityEngine.UI;
namespace ShadowPuzzles.UI.Game.Mozaik.Elements
{
	public sealed class MozaikElementView : PuzzleElementView
	{
		private const float kElemnetSizeAdition = 5f;

		[SerializeField] private ExtendedImage _imgMain;
		[SerializeField] private Mask _mask;

		public MozaikElementView()
		{
		}

		protected override void OnApplyModel(Domain.PuzzleElementInfo model)
		{
			base.OnApplyModel(model);
			if(model != null)
			{
				// Type counts cells row by row; with Size 3 a tile is 311 units, and Type 5 gives
				// column 2, row 1, so the picture is shifted to (-622, -311).
				float size = (float)MozaikFieldController.kFieldSizeInCanvas / SyroLio.Core.MonoSingleton<MozaikFieldController>.Instance.Size;
				int posX = model.Type % SyroLio.Core.MonoSingleton<MozaikFieldController>.Instance.Size; 
				int posY = model.Type / SyroLio.Core.MonoSingleton<MozaikFieldController>.Instance.Size;
				_mask.rectTransform.sizeDelta = new Vector2(size + kElemnetSizeAdition, size + kElemnetSizeAdition);
				_imgMain.Image.rectTransform.anchoredPosition = new Vector2 (- size * posX, - size * posY);
			}
		}

		public void SetSprite(string spriteName)
		{
			_imgMain.SetSprite(spriteName);
		}

		/// <summary>
		/// Left empty so that changes to the model do not rebuild the tile; the layout is set only
		/// when the model is assigned.
		/// </summary>
		protected override void OnModelChanged(Domain.PuzzleElementInfo model)
		{
		}
	}
}
