/*
 * Trigger attribute that always requests portrait orientation when the controller it marks starts.
 */
namespace ShadowPuzzles.Triggers
{
	using UnityEngine;

	using SyroLio.Core;
	using SyroLio.UI;

	public sealed class ScreenPortraitOrientationAttribute : ScreenOrientationAttribute
	{
		protected override ScreenOrientation GetOrientation(UIController controller)
		{
			return ScreenOrientation.Portrait;
		}
	}
}
