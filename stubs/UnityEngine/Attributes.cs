// Stands in for the Unity attributes the code uses: SerializeField and RequireComponent.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	/// <summary>AddComponent adds the required component first.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type Type;

		public RequireComponent(Type requiredComponent)
		{
			Type = requiredComponent;
		}
	}
}
