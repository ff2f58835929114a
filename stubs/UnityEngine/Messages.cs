// Engine stand-in helper: finds and calls message methods (Awake, Update, SendMessage targets) by name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Candidates(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out MethodInfo[] found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(Flags))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod) list.Add(m);
				if (list.Count > 0) break;
			}
			return cache[(type, name)] = list.ToArray();
		}

		public static MethodInfo Find(Type type, string name, object value)
		{
			MethodInfo parameterless = null;
			foreach (MethodInfo m in Candidates(type, name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) parameterless = parameterless ?? m;
				else if (value == null ? !ps[0].ParameterType.IsValueType : Accepts(ps[0].ParameterType, value)) return m;
			}
			return parameterless;
		}

		static bool Accepts(Type p, object value)
		{
			if (p.IsInstanceOfType(value)) return true;
			return p.IsPrimitive && value is IConvertible && value.GetType().IsPrimitive;
		}

		public static object Invoke(object target, MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { Convert(ps[0].ParameterType, value) };
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		static object Convert(Type p, object value)
		{
			if (value == null || p.IsInstanceOfType(value)) return value;
			return System.Convert.ChangeType(value, p);
		}
	}
}
