using System;

namespace SyroLio.Core
{
	/// <summary>
	/// A MonoCommand of the marked type lives in the current scene and ends when the scene unloads.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class MonoCommandScopeSceneAttribute : Attribute
	{
	}
}
