// Stand-in for the game's prefabs (headless): a prefab with no file answers GetComponent<T> by adding T, and
// fills T's serialized reference fields with child objects named after the fields, made the same way.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Headless
{
	public static class StandIn
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		/// <summary>A new prefab stand-in: an asset outside the scene.</summary>
		public static GameObject Prefab(string name) => new GameObject(name, true) { standIn = true };

		/// <summary>What a loaded prefab holds beyond what the stand-in makes on demand, as its file would (the host sets it).</summary>
		public static Action<GameObject> prefabBuilder;

		/// <summary>The prefab Resources.Load finds for a name with no file.</summary>
		internal static GameObject LoadedPrefab(string name)
		{
			GameObject prefab = Prefab(name);
			prefabBuilder?.Invoke(prefab);
			return prefab;
		}

		/// <summary>A new stand-in object in the scene, as a scene would have held it.</summary>
		public static GameObject SceneObject(string name) => new GameObject(name) { standIn = true };

		/// <summary>
		/// The component of that type on an active stand-in object named after it (the type's name, or the name of a
		/// reference class "rX" without its "r"), added as the prefab would have held it; null when none is.
		/// </summary>
		internal static Component NamedAfter(Type type)
		{
			if (!CanAdd(type)) return null;
			string name = type.Name;
			string bare = name.Length > 1 && name[0] == 'r' && char.IsUpper(name[1]) ? name.Substring(1) : name;
			foreach (GameObject go in Scene.AllObjects())
			{
				if (!go.standIn || !go.activeInHierarchy) continue;
				string n = go.name.EndsWith("(Clone)") ? go.name.Substring(0, go.name.Length - 7) : go.name;
				if (string.Equals(n, name, StringComparison.OrdinalIgnoreCase) || string.Equals(n, bare, StringComparison.OrdinalIgnoreCase))
					return go.GetComponent(type);
			}
			return null;
		}

		internal static bool CanAdd(Type t) =>
			typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters && t != typeof(Transform);

		static readonly HashSet<Type> filling = new HashSet<Type>();

		internal static void Fill(Component c)
		{
			if (!filling.Add(c.GetType())) return; // a type that holds itself is filled once
			try { FillFields(c); }
			finally { filling.Remove(c.GetType()); }
		}

		static void FillFields(Component c)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Flags))
				{
					if (!Cloner.IsSerialized(f) || f.GetValue(c) != null) continue;
					Type ft = f.FieldType;
					if (ft == typeof(GameObject)) f.SetValue(c, Child(c, f.Name));
					else if (ft == typeof(Transform)) f.SetValue(c, Child(c, f.Name).transform);
					else if (CanAdd(ft) && !filling.Contains(ft)) f.SetValue(c, Child(c, f.Name).AddComponent(ft));
					else if (ft.IsArray) f.SetValue(c, Elements(c, f.Name, ft.GetElementType(), Array.CreateInstance(ft.GetElementType(), HoldsObjects(ft.GetElementType()) ? ElementCount : 0)));
					else if (typeof(IList).IsAssignableFrom(ft) && !ft.IsAbstract)
						f.SetValue(c, Elements(c, f.Name, ft.IsGenericType ? ft.GetGenericArguments()[0] : typeof(object), (IList)Activator.CreateInstance(ft)));
				}
		}

		/// <summary>How many elements a prefab's list of objects holds: the prefab's count is unknown, and six covers the
		/// fixed indices the game's code reads of most lists (the intro story's six screens); the host's prefab builder
		/// lengthens a list the game reads further.</summary>
		public const int ElementCount = 6;

		/// <summary>Fills a list or array of objects with ElementCount children named after the field and the index.</summary>
		static IList Elements(Component c, string name, Type element, IList list)
		{
			for (int i = 0; i < ElementCount && HoldsObjects(element); i++)
			{
				GameObject child = Child(c, name + i);
				object value = element == typeof(GameObject) ? child : element == typeof(Transform) ? child.transform : (object)child.AddComponent(element);
				if (list.IsFixedSize) list[i] = value; else list.Add(value);
			}
			return list;
		}

		static bool HoldsObjects(Type element) =>
			element == typeof(GameObject) || element == typeof(Transform) || (CanAdd(element) && !filling.Contains(element));

		static GameObject Child(Component c, string name)
		{
			var go = new GameObject(name, true) { standIn = true, isAsset = false };
			go.transform.parentTransform = c.transform;
			c.transform.children.Add(go.transform);
			go.RefreshActive();
			return go;
		}
	}
}
