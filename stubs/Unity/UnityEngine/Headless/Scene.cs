// Stand-in for Unity's scene (headless): the root objects, and Application.LoadLevel's clear-and-rebuild.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Headless
{
	public static class Scene
	{
		static readonly List<GameObject> roots = new List<GameObject>();
		static string pendingLevel;

		/// <summary>Builds a level after Application.LoadLevel has cleared the scene (the host sets it).</summary>
		public static Action<string> levelBuilder;

		public static string loadedLevelName = "";

		internal static void AddRoot(GameObject go)
		{
			if (!go.isAsset && !roots.Contains(go)) roots.Add(go);
		}

		internal static void RemoveRoot(GameObject go) => roots.Remove(go);

		public static IEnumerable<GameObject> Roots() => roots.ToArray();

		/// <summary>Every object in the scene, depth first.</summary>
		public static IEnumerable<GameObject> AllObjects()
		{
			foreach (GameObject root in roots.ToArray())
				foreach (GameObject go in Walk(root)) yield return go;
		}

		static IEnumerable<GameObject> Walk(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.children.ToArray())
				foreach (GameObject g in Walk(child.gameObject)) yield return g;
		}

		internal static void RequestLevel(string name) => pendingLevel = name;

		internal static void LoadPendingLevel()
		{
			if (pendingLevel == null) return;
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject root in roots.ToArray())
				if (!root.keepOnLoad) root.DestroyNow();
			loadedLevelName = name;
			levelBuilder?.Invoke(name);
		}

		internal static void Clear()
		{
			roots.Clear();
			pendingLevel = null;
		}
	}
}
