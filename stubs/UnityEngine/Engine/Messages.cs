// Part of the Unity stand-in: message methods (Awake, Update...) and calls by name, found by reflection whatever their access.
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

		/// <summary>A method of that name taking the value, or else taking nothing.</summary>
		internal static MethodInfo FindForValue(Type type, string name, object value)
		{
			MethodInfo parameterless = null;
			for (Type t = type; t != null; t = t.BaseType)
			{
				foreach (MethodInfo method in t.GetMethods(Declared))
				{
					if (method.Name != name)
					{
						continue;
					}
					ParameterInfo[] parameters = method.GetParameters();
					if (parameters.Length == 1 && (value == null ? !parameters[0].ParameterType.IsValueType : parameters[0].ParameterType.IsInstanceOfType(value)))
					{
						return method;
					}
					if (parameters.Length == 0 && parameterless == null)
					{
						parameterless = method;
					}
				}
			}
			return parameterless;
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
