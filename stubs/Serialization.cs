// Plain stand-in for Unity's serializer as Instantiate and the scene loader use it: which fields a
// component keeps, empty values for null ones, and deep copies with references into the copied hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Serialization
	{
		static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

		static FieldInfo[] Fields(Type type)
		{
			if (cache.TryGetValue(type, out var f)) return f;
			var list = new List<FieldInfo>();
			for (var t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (var fi in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!fi.IsInitOnly && !fi.IsNotSerialized && (fi.IsPublic || fi.IsDefined(typeof(SerializeField), false))
						&& !typeof(Delegate).IsAssignableFrom(fi.FieldType))
						list.Add(fi);
			return cache[type] = list.ToArray();
		}

		static bool IsData(Type t) { return t.IsClass && !typeof(Object).IsAssignableFrom(t) && (t.Attributes & TypeAttributes.Serializable) != 0 && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null; }
		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		/// <summary>Like Unity's loader, a serialized field is never null: strings, arrays, lists and data classes get empty values.</summary>
		internal static void FillNulls(object obj, int depth = 0)
		{
			if (depth > 7) return;
			foreach (var f in Fields(obj.GetType()))
			{
				var v = f.GetValue(obj);
				var t = f.FieldType;
				if (v == null)
				{
					if (t == typeof(string)) f.SetValue(obj, "");
					else if (t.IsArray) f.SetValue(obj, Array.CreateInstance(t.GetElementType(), 0));
					else if (IsList(t)) f.SetValue(obj, Activator.CreateInstance(t));
					else if (t == typeof(AnimationCurve)) f.SetValue(obj, new AnimationCurve());
					else if (IsData(t)) { v = Activator.CreateInstance(t, true); FillNulls(v, depth + 1); f.SetValue(obj, v); }
				}
				else if (IsData(t)) FillNulls(v, depth + 1);
			}
		}

		internal static void Copy(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (var f in Fields(from.GetType())) f.SetValue(to, Value(f.GetValue(from), map));
		}

		static object Value(object v, Dictionary<Object, Object> map)
		{
			if (v == null) return null;
			var t = v.GetType();
			if (v is Object o) return map.TryGetValue(o, out var copy) ? copy : o;
			if (t.IsValueType || v is string) return v;
			if (v is AnimationCurve curve) return new AnimationCurve(curve.keys);
			if (t.IsArray)
			{
				var a = (Array)v;
				var r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(Value(a.GetValue(i), map), i);
				return r;
			}
			if (IsList(t))
			{
				var r = (IList)Activator.CreateInstance(t);
				foreach (var x in (IList)v) r.Add(Value(x, map));
				return r;
			}
			if (IsData(t)) { var r = Activator.CreateInstance(t, true); Copy(v, r, map); return r; }
			// Anything else, such as a dictionary, is shared by reference between original and
			// copy; Unity does not serialize such fields, so its clone keeps its own initial
			// value.
			return v;
		}
	}
}
