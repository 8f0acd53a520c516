// Stand-in for Object.Instantiate (headless): copies a hierarchy and the serialized fields of its components,
// remapping references into the copy, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Headless
{
	internal static class Cloner
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		/// <summary>
		/// The parent argument is ignored, so the copy always becomes a scene root, unlike Unity's
		/// Instantiate, which puts the copy under the given parent.
		/// </summary>
		public static Object Clone(Object original, Transform parent)
		{
			if (original is GameObject go) return CloneTree(go, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
			if (original is Component c)
			{
				var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
				CloneTree(c.gameObject, map);
				return (Object)map[c];
			}
			Object copy = original.CloneAsset();
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			var components = new List<(Component, Component)>();
			GameObject root = Build(src, null, map, components);
			root.name = src.name + "(Clone)";
			foreach (var (from, to) in components) CopyFields(from, to, map, 0);
			var all = new List<GameObject>();
			Collect(root, all);
			foreach (GameObject g in all)
			{
				g.isAsset = false;
				foreach (Component comp in g.components)
					if (comp is Behaviour b) Loop.Register(b);
			}
			Scene.AddRoot(root);
			root.RefreshActive();
			return root;
		}

		static void Collect(GameObject g, List<GameObject> all)
		{
			all.Add(g);
			foreach (Transform child in g.transform.children) Collect(child.gameObject, all);
		}

		static GameObject Build(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> components)
		{
			var dst = new GameObject(src.name, true)
			{
				activeSelfFlag = src.activeSelfFlag,
				layer = src.layer,
				tag = src.tag,
				standIn = src.standIn,
			};
			dst.transform.CopyLocal(src.transform);
			if (parent != null)
			{
				dst.transform.parentTransform = parent;
				parent.children.Add(dst.transform);
			}
			map[src] = dst;
			map[src.transform] = dst.transform;
			foreach (Component comp in src.components)
			{
				if (comp is Transform || comp.destroyed) continue;
				var copy = (Component)Activator.CreateInstance(comp.GetType(), true);
				dst.Attach(copy);
				map[comp] = copy;
				components.Add((comp, copy));
			}
			foreach (Transform child in src.transform.children.ToArray())
				Build(child.gameObject, dst.transform, map, components);
			return dst;
		}

		/// <summary>Whether Unity would serialize the field: public or [SerializeField], not static, readonly or [NonSerialized].</summary>
		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized || f.IsLiteral) return false;
			if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
			return IsSerializableType(f.FieldType);
		}

		static bool IsSerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.IsGenericType) return false;
			if (t.IsValueType) return t.Namespace == "UnityEngine" || t.IsSerializable;
			return t.IsSerializable;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Flags))
					if (IsSerialized(f)) f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
		}

		static object CopyValue(object value, Dictionary<object, object> map, int depth)
		{
			switch (value)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out object mapped) ? mapped : o;
				case string _: return value;
				case Array a:
					var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map, depth), i);
					return arr;
				case IList list when value.GetType().IsGenericType:
					var copy = (IList)Activator.CreateInstance(value.GetType());
					foreach (object item in list) copy.Add(CopyValue(item, map, depth));
					return copy;
			}
			Type type = value.GetType();
			if (type.IsValueType || depth >= 7) return value;
			object obj = Activator.CreateInstance(type, true);
			CopyFields(value, obj, map, depth + 1);
			return obj;
		}
	}
}
