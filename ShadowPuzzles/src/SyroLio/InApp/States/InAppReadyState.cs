/*
 * Idle state entered once product details are loaded; IsReady tests for it.
 */
using SyroLio.Core;

namespace SyroLio.InApp.States
{
	public sealed class InAppReadyState : InAppState
	{
		public InAppReadyState()
		{
		}
		
		protected override void OnStart( object[] args )
		{
			base.OnStart( args);
		}
	}
}
