/*
 * Requests landscape orientation when a controller starts, unless the controller's type also
 * carries the portrait attribute.
 */
namespace ShadowPuzzles.Triggers
{
	using UnityEngine;

	using SyroLio.Core;
	using SyroLio.UI;

	public sealed class ScreenLandscapeOrientationAttribute : ScreenOrientationAttribute
	{
		protected override ScreenOrientation GetOrientation(UIController controller)
		{
			var attributes = controller.GetType().GetCustomAttributes(typeof(ScreenPortraitOrientationAttribute), true);

			if (attributes.Length > 0)
			{
				// Returning the current orientation makes the apply step a no-op, so landscape is
				// not forced over portrait.
				return Screen.orientation;
			}

			return ScreenOrientation.Landscape;
		}
	}
}
