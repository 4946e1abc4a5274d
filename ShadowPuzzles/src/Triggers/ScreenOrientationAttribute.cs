/*
 * Base for class-level trigger attributes that set the screen orientation when a UI controller
 * starts and then finish the trigger at once; subclasses choose the orientation.
 */
namespace ShadowPuzzles.Triggers
{
	using System;

	using UnityEngine;

	using SyroLio.Core;
	using SyroLio.UI;

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public abstract class ScreenOrientationAttribute : UIControllerTriggerAttribute
	{
		public override void OnControllerStart(UIController controller)
		{
			this.ApplyOrientation(this.GetOrientation(controller));
			this.FinishTrigger();
		}

		private void ApplyOrientation(ScreenOrientation orientation)
		{
			// Skips the assignment when the orientation already matches, so it is written only on
			// an actual change.
			if (Screen.orientation == orientation)
			{
				return;
			}

			Screen.orientation = orientation;
		}

		protected abstract ScreenOrientation GetOrientation(UIController controller);
	}
}
