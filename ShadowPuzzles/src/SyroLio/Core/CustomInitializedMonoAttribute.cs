using System;

namespace SyroLio.Core
{
	/// <summary>
	/// MonoSingleton.Instance stays null for the marked type until MonoSingleton.Initialize is called.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class CustomInitializedMonoAttribute : Attribute
	{
	}
}
