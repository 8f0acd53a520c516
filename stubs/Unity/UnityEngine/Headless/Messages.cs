// Stand-in for Unity's message dispatch (headless): methods such as Update are found by name, on any visibility.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Headless
{
	public static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		/// <summary>The method a message of that name and argument count reaches on the type, or null.</summary>
		public static MethodInfo Find(Type type, string name, int argCount)
		{
			var key = (type, name, argCount);
			if (cache.TryGetValue(key, out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(Flags).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argCount && !x.IsGenericMethodDefinition);
			cache[key] = m;
			return m;
		}

		/// <summary>Calls the message on the target if it has it; an exception is logged, as Unity does.</summary>
		public static bool Send(object target, string name, params object[] args)
		{
			args ??= new object[0];
			MethodInfo m = Find(target.GetType(), name, args.Length);
			if (m == null && args.Length == 1) m = Find(target.GetType(), name, 0);
			if (m == null) return false;
			try { m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			return true;
		}
	}
}
