// Stand-in for UnityEngine.Object, Component and Behaviour (headless): object lifetime with fake null, cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Headless;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	/// <summary>
	/// The type argument is dropped, so nothing here can add the required component. Unity adds it
	/// automatically when the component is added.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)] public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string m) { } }

	public class Object
	{
		static int nextId;
		readonly int id = ++nextId;
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get => objectName; set => objectName = value; }

		public int GetInstanceID() => id;

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed || (o is Component c && c.owner == null);

		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			if (xn || yn) return xn && yn;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) => !(x == y);

		public static implicit operator bool(Object exists) => !IsNull(exists);

		public override bool Equals(object other)
		{
			if (other == null) return IsNull(this);
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode() => id;

		public override string ToString() => name + " (" + GetType().FullName + ")";

		/// <summary>Destroys the object at the end of the frame; it stays usable until then.</summary>
		public static void Destroy(Object obj) => Destroy(obj, 0f);

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Loop.QueueDestroy(obj, t);
		}

		public static void DestroyObject(Object obj) => Destroy(obj);

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj)) return;
			obj.DestroyNow();
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// This marks the root of the target's hierarchy, so a child keeps its whole tree.
			// Unity accepts only root objects and logs a warning for any other.
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		internal virtual void DestroyNow() { destroyed = true; }

		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			return Cloner.Clone(original, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Instantiate(original);
			Transform t = clone as Transform ?? (clone as GameObject)?.transform ?? (clone as Component)?.transform;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return clone;
		}

		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in Scene.AllObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
			}
			return found.ToArray();
		}

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
		/// <summary>
		/// Unity returns null when nothing matches. Here the result of StandIn.NamedAfter is
		/// returned in that case.
		/// </summary>
		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault() ?? StandIn.NamedAfter(type);

		/// <summary>Copies the state Unity would copy into a new object of the same type (assets only).</summary>
		internal virtual Object CloneAsset() => (Object)MemberwiseClone();
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject => owner;
		public Transform transform => owner?.transform;
		public override string name { get => owner != null ? owner.name : base.name; set { if (owner != null) owner.name = value; else base.name = value; } }
		public string tag { get => owner.tag; set => owner.tag = value; }

		public T GetComponent<T>() => owner.GetComponent<T>();
		public Component GetComponent(Type type) => owner.GetComponent(type);
		public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => owner.GetComponentsInChildren<T>(includeInactive);
		public T[] GetComponents<T>() => owner.GetComponents<T>();
		public bool CompareTag(string tag) => owner.tag == tag;

		public Camera camera => owner.camera;
		public Collider collider => owner.collider;

		public void SendMessage(string methodName) => owner.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => owner.SendMessage(methodName, value);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => owner.SendMessage(methodName, value, options);

		internal override void DestroyNow()
		{
			if (destroyed) return;
			if (this is Transform) return; // Unity refuses to destroy a Transform
			if (owner != null && !owner.destroyed && owner.activeInHierarchy && this is Behaviour b && b.enabled && b.awoken)
				Messages.Send(this, "OnDisable");
			if (owner != null && !owner.destroyed && this is MonoBehaviour mb && mb.awoken) Messages.Send(this, "OnDestroy");
			destroyed = true;
			owner?.components.Remove(this);
			Loop.Forget(this);
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Behaviour : Component
	{
		[SerializeField] bool enabledFlag = true;
		internal bool awoken;
		internal bool started;

		public bool enabled
		{
			get => enabledFlag;
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (owner == null || !owner.activeInHierarchy || !awoken) return;
				if (value) Loop.Enabled(this);
				else Messages.Send(this, "OnDisable");
			}
		}

		public bool isActiveAndEnabled => enabled && owner != null && owner.activeInHierarchy;
	}
}
