// Stand-in for the UnityScript runtime that the Unity engine ships (Boo.Lang and UnityScript.Lang).
using System;
using System.Collections;
using System.Reflection;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static void SetProperty(object target, string name, object value)
		{
			var property = target.GetType().GetProperty(name);
			if (property != null) property.SetValue(target, value);
			else target.GetType().GetField(name).SetValue(target, value);
		}

		public static object Coerce(object value, Type toType)
		{
			return toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
		}
	}
}

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj)
		{
			return ((IEnumerable)obj).GetEnumerator();
		}

		public static void Update(IEnumerator e, object newValue)
		{
		}
	}
}
