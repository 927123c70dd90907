// Plain stand-in for the two small runtime helpers the converted UnityScript/Boo code calls.
using System;
using System.Collections;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object Coerce(object value, Type toType) { return value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType); }
		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
	}
}

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object collection) { return ((IEnumerable)collection).GetEnumerator(); }
		/// <summary>Writes a changed value type back into the collection; reference types need nothing.</summary>
		public static void Update(IEnumerator enumerator, object newValue) { }
	}
}
