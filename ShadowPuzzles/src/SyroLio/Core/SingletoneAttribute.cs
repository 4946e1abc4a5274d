using System;

namespace SyroLio.Core
{
	/// <summary>
	/// One instance per type: commands are reused and restarted, pop-ups replace the open one.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class SingletoneAttribute : Attribute
	{
	}
}
