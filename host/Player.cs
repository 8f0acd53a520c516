// The player: plays Unity's part. Runs frames on the virtual clock and turns a user's commands into what the
// device would do: taps, typing, the back key, pause and resume, losing the network.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Headless;

namespace Host
{
	public class Player
	{
		readonly TextWriter output;

		public bool Quit => Loop.quitRequested;

		public Player(TextWriter output) { this.output = output; }

		/// <summary>Builds the start scene; the first frame runs Start.</summary>
		public void Start()
		{
			Scene.levelBuilder = StartScene.Build;
			StartScene.Build("StartScene");
			Loop.Frame();
		}

		public void Execute(string line)
		{
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) return;
			string rest = words.Length > 1 ? words[1].Trim() : "";
			try
			{
				switch (words[0])
				{
					case "wait": Loop.Run(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture)); break;
					case "show": Show(rest); break;
					case "tap": Tap(rest); break;
					case "type": Type(rest); break;
					case "key": Key(rest); break;
					case "pause": Loop.Pause(true); Loop.Frame(); break;
					case "resume": Loop.Pause(false); Loop.Frame(); break;
					case "offline": Application.offline = true; break;
					case "online": Application.offline = false; break;
					case "quit": Application.Quit(); break;
					default: output.WriteLine("unknown command: " + words[0]); break;
				}
			}
			catch (PlayerException e)
			{
				output.WriteLine(e.Message);
			}
		}

		class PlayerException : Exception
		{
			public PlayerException(string message) : base(message) { }
		}

		/// <summary>The active object at a path of '/'-separated names; "(Clone)" may be left off.</summary>
		public static GameObject FindPath(string path)
		{
			string[] parts = path.Trim('/').Split('/');
			IEnumerable<GameObject> starts = Scene.Roots().Where(r => Named(r, parts[0]) && r.activeInHierarchy);
			if (!starts.Any()) starts = Scene.AllObjects().Where(g => Named(g, parts[0]) && g.activeInHierarchy);
			foreach (GameObject start in starts)
			{
				GameObject found = Descend(start, parts, 1);
				if (found != null) return found;
			}
			return null;
		}

		static GameObject Descend(GameObject go, string[] parts, int i)
		{
			if (i == parts.Length) return go;
			foreach (Transform child in go.transform)
				if (Named(child.gameObject, parts[i]) && child.gameObject.activeInHierarchy)
				{
					GameObject found = Descend(child.gameObject, parts, i + 1);
					if (found != null) return found;
				}
			return null;
		}

		static bool Named(GameObject go, string name) => go.name == name || go.name == name + "(Clone)";

		GameObject Require(string path)
		{
			GameObject go = FindPath(path);
			if (go == null) throw new PlayerException("no active object at " + path);
			return go;
		}

		void Show(string path)
		{
			IEnumerable<GameObject> roots = path == "" ? Scene.Roots().Where(r => r.activeInHierarchy) : new[] { Require(path) };
			foreach (GameObject root in roots) Print(root, 0);
		}

		void Print(GameObject go, int depth)
		{
			string seen = Seen(go);
			output.WriteLine(new string(' ', depth * 2) + go.name + (seen == "" ? "" : ": " + seen));
			foreach (Transform child in go.transform)
				if (child.gameObject.activeInHierarchy) Print(child.gameObject, depth + 1);
		}

		/// <summary>What a user sees of an object: label texts, sprite and texture names, values.</summary>
		public static string Seen(GameObject go) =>
			string.Join(" | ", go.GetComponents<Component>().Select(Describe).Where(s => !string.IsNullOrEmpty(s)));

		/// <summary>What a user sees of a component: the stand-ins describe their widgets.</summary>
		static string Describe(Component c)
		{
			MethodInfo m = c.GetType().GetMethod("Describe", BindingFlags.Public | BindingFlags.Instance, System.Type.EmptyTypes);
			return m?.ReturnType == typeof(string) ? (string)m.Invoke(c, null) : null;
		}

		/// <summary>A tap, as UICamera delivers it; with Component.Method, that handler runs as the prefab's wiring would.</summary>
		void Tap(string rest)
		{
			string[] words = rest.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			GameObject go = Require(words[0]);
			Action wiring = null;
			if (words.Length > 1)
			{
				string[] cm = words[1].Split('.');
				System.Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(cm[0])).FirstOrDefault(t => t != null);
				bool wired = type != null && go.GetComponents<Component>().Any(type.IsInstanceOfType);
				Component target = type == null ? null : go.GetComponent(type);
				if (target == null) throw new PlayerException("no " + cm[0] + " on " + words[0]);
				// A handler the prefab stand-in adds only now would have started with the prefab: it starts first.
				if (!wired) Loop.Frame();
				if (Messages.Find(type, cm[1], 0) == null) throw new PlayerException("no " + words[1] + " on " + words[0]);
				// OnClick is what the tap itself sends to the object's components.
				if (cm[1] != "OnClick") wiring = () => Messages.Send(target, cm[1]);
			}
			if (!UICamera.Tap(go, wiring)) output.WriteLine("the tap on " + words[0] + " did nothing: it is disabled");
			Loop.Frame();
		}

		void Type(string rest)
		{
			string[] words = rest.Split(' ', 2);
			UIInput input = Require(words[0]).GetComponent<UIInput>();
			if (input == null) throw new PlayerException("no input at " + words[0]);
			input.Submit(words.Length > 1 ? words[1] : "");
			Loop.Frame();
		}

		void Key(string rest)
		{
			if (rest != "escape") throw new PlayerException("unknown key: " + rest);
			Input.PressKey(KeyCode.Escape);
			Loop.Frame();
		}
	}
}
