// Stand-in for Unity's serializer: default values of serialized fields and the copies that
// Instantiate makes. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Serializer
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static bool IsStandIn(Type t) { return t.Namespace != null && t.Namespace.StartsWith("UnityEngine"); }

		/// <summary>The fields Unity would serialize: public or [SerializeField], not static, const or [NonSerialized].
		/// For the stand-in's own components, all their instance fields.</summary>
		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(All))
					if (!f.IsNotSerialized && !f.IsInitOnly && !f.IsLiteral && (IsStandIn(t) || !typeof(Delegate).IsAssignableFrom(f.FieldType))
						&& (f.IsPublic || f.IsDefined(typeof(SerializeField), true) || IsStandIn(t) && typeof(Object).IsAssignableFrom(type)))
						yield return f;
		}

		static bool IsPlainSerializable(Type t)
		{
			return t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && t.IsSerializable && !(t.Namespace ?? "").StartsWith("System")
				&& !typeof(Delegate).IsAssignableFrom(t) && t != typeof(string) && !t.IsArray && !t.IsGenericTypeDefinition
				&& t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
		}

		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		/// <summary>Gives every null serialized field of a plain class, array, list or string type an empty value.</summary>
		internal static void Fill(object o, int depth = 0)
		{
			if (depth > 7) return;
			foreach (FieldInfo f in Fields(o.GetType()))
			{
				object cur = f.GetValue(o);
				if (cur != null) { if (IsPlainSerializable(cur.GetType()) && !IsStandIn(o.GetType())) Fill(cur, depth + 1); continue; }
				Type t = f.FieldType;
				object v = null;
				if (t == typeof(string)) v = "";
				else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
				else if (IsList(t)) v = Activator.CreateInstance(t);
				else if (IsPlainSerializable(t) && !IsStandIn(o.GetType())) { v = Activator.CreateInstance(t, true); Fill(v, depth + 1); }
				if (v != null) f.SetValue(o, v);
			}
		}

		internal static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in Fields(src.GetType())) f.SetValue(dst, Copy(f.GetValue(src), map));
		}

		/// <summary>A copy as Unity's serializer makes it: objects of the copied hierarchy mapped to their
		/// copies, other Unity objects kept, plain serializable objects, arrays and lists copied deep.</summary>
		internal static object Copy(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			object m;
			if (map.TryGetValue(v, out m)) return m;
			Type t = v.GetType();
			if (v is ScriptableObject && map.Count == 0)
			{
				object so = Activator.CreateInstance(t, true);
				map[v] = so;
				CopyFields(v, so, map);
				return so;
			}
			if (v is Object) return v;
			if (v is Delegate)
			{
				Delegate d = (Delegate)v;
				Delegate[] parts = d.GetInvocationList().Select(p =>
					p.Target != null && map.TryGetValue(p.Target, out m) ? Delegate.CreateDelegate(p.GetType(), m, p.Method) : p).ToArray();
				return Delegate.Combine(parts);
			}
			if (t.IsArray)
			{
				Array a = (Array)v, c = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) c.SetValue(Copy(a.GetValue(i), map), i);
				return c;
			}
			if (IsList(t))
			{
				IList l = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) l.Add(Copy(e, map));
				return l;
			}
			if (v is IDictionary) return Activator.CreateInstance(t, v);
			if (t.IsValueType && (t.IsPrimitive || IsStandIn(t))) return v;
			if (t.IsSerializable || t.IsValueType)
			{
				object c = t.IsValueType ? v : Activator.CreateInstance(t, true);
				if (!t.IsValueType) map[v] = c;
				foreach (FieldInfo f in Fields(t)) f.SetValue(c, Copy(f.GetValue(v), map));
				return c;
			}
			return v;
		}
	}
}
