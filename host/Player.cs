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
			StandIn.prefabBuilder = Prefabs.Build;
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
					case "slide": Slide(rest); break;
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

		/// <summary>
		/// The active object at a path of '/'-separated names; "(Clone)" may be left off, and "name#n" is the n-th active
		/// object of that name among its siblings.
		/// </summary>
		public static GameObject FindPath(string path)
		{
			string[] parts = path.Trim('/').Split('/');
			IEnumerable<GameObject> starts = Nth(Scene.Roots(), parts[0]);
			if (!starts.Any()) starts = Nth(Scene.AllObjects(), parts[0]);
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
			foreach (GameObject child in Nth(Children(go), parts[i]))
			{
				GameObject found = Descend(child, parts, i + 1);
				if (found != null) return found;
			}
			return null;
		}

		static IEnumerable<GameObject> Children(GameObject go) => go.transform.Cast<Transform>().Select(t => t.gameObject);

		/// <summary>The active objects a path part names: all of that name, or with "#n" the n-th of them.</summary>
		static IEnumerable<GameObject> Nth(IEnumerable<GameObject> objects, string part)
		{
			int hash = part.LastIndexOf('#');
			int n = 0;
			if (hash > 0 && int.TryParse(part.Substring(hash + 1), out n)) part = part.Substring(0, hash);
			var named = objects.Where(g => Named(g, part) && g.activeInHierarchy);
			return n > 0 ? named.Skip(n - 1).Take(1) : named;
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

		void Print(GameObject go, int depth, string name = null)
		{
			string seen = Seen(go);
			output.WriteLine(new string(' ', depth * 2) + (name ?? go.name) + (seen == "" ? "" : ": " + seen));
			var children = Children(go).Where(c => c.activeInHierarchy).ToList();
			foreach (GameObject child in children)
			{
				// where names repeat, each is printed as the path part that reaches it
				var same = children.Where(c => Named(c, child.name)).ToList();
				Print(child, depth + 1, same.Count > 1 ? child.name + "#" + (same.IndexOf(child) + 1) : null);
			}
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
				Component target = Handler(go, words[0], words[1], out bool takesObject);
				// OnClick is what the tap itself sends to the object's components.
				if (cm[1] != "OnClick") wiring = () => { if (takesObject) Messages.Send(target, cm[1], go); else Messages.Send(target, cm[1]); };
			}
			if (!UICamera.Tap(go, wiring)) output.WriteLine("the tap on " + words[0] + " did nothing: it is disabled");
			Loop.Frame();
		}

		/// <summary>The component of a "Component.Method" handler on the object, as the prefab would hold it.</summary>
		Component Handler(GameObject go, string path, string handler, out bool takesObject)
		{
			string[] cm = handler.Split('.');
			System.Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(cm[0])).FirstOrDefault(t => t != null);
			bool wired = type != null && go.GetComponents<Component>().Any(type.IsInstanceOfType);
			Component target = type == null ? null : go.GetComponent(type);
			if (target == null || cm.Length < 2) throw new PlayerException("no " + cm[0] + " on " + path);
			// A handler the prefab stand-in adds only now would have started with the prefab: it starts first.
			if (!wired) Loop.Frame();
			// A handler may take the tapped object, as NGUI's wiring hands it on.
			takesObject = Messages.Find(type, cm[1], 0) == null;
			if (takesObject && Messages.Find(type, cm[1], 1)?.GetParameters()[0].ParameterType != typeof(GameObject))
				throw new PlayerException("no " + handler + " on " + path);
			return target;
		}

		/// <summary>A drag of the slider at PATH to VALUE (0 to 1): its onChange runs, as the prefab wires it.</summary>
		void Slide(string rest)
		{
			string[] words = rest.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			UISlider slider = Require(words[0]).GetComponents<UISlider>().FirstOrDefault();
			if (slider == null || words.Length < 2) throw new PlayerException("no slider at " + words[0]);
			slider.value = float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture);
			Loop.Frame();
		}

		void Type(string rest)
		{
			string[] words = rest.Split(' ', 2);
			// The keyboard the game opened (the number pad): "type keyboard TEXT", or TEXT where no input field is named.
			if (TouchScreenKeyboard.current != null && (words[0] == "keyboard" || FindPath(words[0]) == null))
			{
				TouchScreenKeyboard.current.Type(words[0] == "keyboard" ? (words.Length > 1 ? words[1] : "") : rest);
				Loop.Frame();
				return;
			}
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
