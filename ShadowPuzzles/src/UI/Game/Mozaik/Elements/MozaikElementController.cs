/*
 * Mosaic piece controller that takes its cell positions from the mosaic field layout and forwards
 * sprite changes to its view, which must be a MozaikElementView.
 */
using ShadowPuzzles.UI.Game.Elements;
using UnityEngine;

namespace ShadowPuzzles.UI.Game.Mozaik.Elements
{
	public sealed class MozaikElementController : PuzzleElementController
	{
		public MozaikElementController()
		{
		}

		public override Vector3 GetTargetPos(Domain.PositionInField pos)
		{
			return SyroLio.Core.MonoSingleton<MozaikFieldController>.Instance.GetPosForElement(pos);
		}

		public void SetSprite(string spriteName)
		{
			(View as MozaikElementView).SetSprite(spriteName);
		}
	}
}
