/*
 * Calls SetActive(false) on the navigator's joystick on start and adds no other behaviour.
 */
namespace ShadowPuzzles.UI.Game.Crouser.Elements.Navigator.States
{
	internal sealed class CrouseNavigatorStopState : CrouseNavigatorState
	{
		#region Overrides

		protected override void OnStart(params object[] args)
		{
			base.OnStart(args);
			View.Joystick.SetActive(false);
		}

		#endregion		
	}
}
