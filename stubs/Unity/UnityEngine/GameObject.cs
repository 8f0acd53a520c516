// Stand-in for UnityEngine.GameObject (headless): components, active state with Awake/OnEnable/OnDisable, Find.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Headless;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool cachedActive;
		internal bool isAsset;
		internal bool dying;
		/// <summary>A prefab stand-in: GetComponent&lt;T&gt; adds T, as the prefab would have held it.</summary>
		internal bool standIn;
		internal bool keepOnLoad;
		readonly Transform t;

		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type type in components) AddComponent(type);
		}

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			t = new Transform { owner = this };
			components.Add(t);
			if (!asset) Scene.AddRoot(this);
			cachedActive = !asset;
		}

		public Transform transform => t;
		public GameObject gameObject => this;
		public bool activeSelf => activeSelfFlag;
		public bool activeInHierarchy => cachedActive && !destroyed;
		public bool active { get => activeInHierarchy; set => SetActive(value); }
		public Camera camera => GetComponent<Camera>();
		public Collider collider => GetComponent<Collider>();

		public void SetActive(bool value)
		{
			// A destroyed object ignores SetActive here, unlike Unity, which throws a
			// MissingReferenceException.
			if (destroyed) return;
			activeSelfFlag = value;
			RefreshActive();
		}

		bool ComputeActive()
		{
			if (destroyed || dying || !activeSelfFlag) return false;
			Transform p = t.parentTransform;
			return p == null ? !isAsset : p.owner.cachedActive;
		}

		/// <summary>Brings the cached activeInHierarchy of this subtree up to date, sending the messages.</summary>
		internal void RefreshActive()
		{
			bool now = ComputeActive();
			if (now == cachedActive) return;
			cachedActive = now;
			foreach (Component c in components.ToArray())
			{
				if (!(c is Behaviour b) || b.destroyed) continue;
				if (now) Loop.Activate(b);
				else Loop.Deactivate(b);
			}
			foreach (Transform child in t.children.ToArray())
				child.owner.RefreshActive();
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			// Any type is built through its constructor and added, even a second Transform, which
			// Unity refuses to add.
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (standIn) StandIn.Fill(c);
			if (c is Behaviour b)
			{
				Loop.Register(b);
				if (cachedActive) Loop.Activate(b);
			}
			return c;
		}

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			if (standIn && !destroyed && StandIn.CanAdd(type)) return AddComponent(type);
			return null;
		}

		public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

		public T GetComponentInChildren<T>()
		{
			T found = GetComponentsInChildren<T>().FirstOrDefault();
			if (found == null && standIn && StandIn.CanAdd(typeof(T))) return GetComponent<T>();
			return found;
		}

		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(this, list, includeInactive);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
		{
			if (!includeInactive && !go.activeInHierarchy && !go.isAssetTree) return;
			list.AddRange(go.components.Where(c => !c.destroyed).OfType<T>());
			foreach (Transform child in go.t.children) Collect(child.owner, list, includeInactive);
		}

		internal bool isAssetTree => t.root.owner.isAsset && activeSelfFlag;

		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed)
					received |= value == null ? Messages.Send(c, methodName) : Messages.Send(c, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>Finds an active object by name, or by a path of names from a root.</summary>
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.Trim('/').Split('/');
				foreach (GameObject root in Scene.Roots())
				{
					if (root.name != parts[0] || !root.activeInHierarchy) continue;
					Transform cur = root.t;
					for (int i = 1; i < parts.Length && cur != null; i++)
						cur = cur.children.FirstOrDefault(c => c.owner.name == parts[i] && c.owner.activeInHierarchy);
					if (cur != null) return cur.owner;
				}
				return null;
			}
			return Scene.AllObjects().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}

		internal override void DestroyNow()
		{
			if (destroyed) return;
			dying = true;
			RefreshActive();
			foreach (Transform child in t.children.ToArray()) child.owner.DestroyNow();
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && mb.awoken) Messages.Send(c, "OnDestroy");
			foreach (Component c in components)
			{
				c.destroyed = true;
				Loop.Forget(c);
			}
			destroyed = true;
			if (t.parentTransform != null) t.parentTransform.children.Remove(t);
			else Scene.RemoveRoot(this);
		}
	}
}
