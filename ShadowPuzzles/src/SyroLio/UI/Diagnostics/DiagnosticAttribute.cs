using System;

namespace SyroLio.UI.Diagnostics
{
	/// <summary>
	/// Driven by the UIController it is put on: OnStart at start, OnUpdate every frame, OnRelease
	/// on destroy. Its ToString is shown on screen when not empty.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public abstract class DiagnosticAttribute : Attribute
	{
		public virtual void OnStart()
		{
		}

		public virtual void OnUpdate()
		{
		}

		public virtual void OnRelease()
		{
		}
	}
}
