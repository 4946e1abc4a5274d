/*
 * Base for in-app states, giving each one the InAppManager singleton as Manager.
 */
using SyroLio.Core;
using SyroLio.InApp;

namespace SyroLio.InApp.States
{
	public abstract class InAppState: StateCommand
	{
		public InAppState()
		{
		}
		
		protected InAppManager Manager
		{
			get{ return MonoSingleton<InAppManager>.Instance; }
		}
	}
}
