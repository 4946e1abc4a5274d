// Part of the Unity stand-in: message methods (Awake, Update...), found by reflection whatever their access.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		private static readonly Dictionary<(Type, string), MethodInfo> Found = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Calls the parameterless method of that name, the most derived one; an exception is logged, as Unity does.</summary>
		internal static void Call(object target, string name)
		{
			Type type = target.GetType();
			MethodInfo method;
			if (!Found.TryGetValue((type, name), out method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
				{
					method = t.GetMethod(name, Declared, null, Type.EmptyTypes, null);
				}
				Found[(type, name)] = method;
			}
			if (method != null)
			{
				Invoke(method, target, null);
			}
		}

		internal static void Invoke(MethodInfo method, object target, object[] args)
		{
			try
			{
				method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}
	}
}
