// Stand-in for Unity's built-in components and small engine types (headless): nothing is drawn or simulated.
using System;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum ParticleSystemSimulationSpace { Local, World }
	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

	/// <summary>An orthographic camera looking down -z at its position.</summary>
	public class Camera : Behaviour
	{
		/// <summary>
		/// Returns whatever camera FindObjectOfType gives, unlike Unity, where Camera.main is the
		/// first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => FindObjectOfType<Camera>();
		public float orthographicSize { get; set; } = 1f;
		public bool orthographic { get; set; } = true;
		public float depth { get; set; }
		public Color backgroundColor { get; set; }
		public int cullingMask { get; set; } = -1;

		float UnitsPerPixel => orthographicSize * 2f / Screen.height;

		/// <summary>
		/// Maps points as an unrotated orthographic camera, whatever orthographic holds, unlike
		/// Unity, which applies the camera's rotation and uses a perspective projection when
		/// orthographic is false.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - Screen.width / 2f) * UnitsPerPixel + c.x, (p.y - Screen.height / 2f) * UnitsPerPixel + c.y, p.z + c.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 s = WorldToScreenPoint(p);
			return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 p) => ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z));
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
	}

	public class BoxCollider : Collider
	{
		[SerializeField] Vector3 boxCenter;
		[SerializeField] Vector3 boxSize = Vector3.one;
		public Vector3 center { get => boxCenter; set => boxCenter = value; }
		public Vector3 size { get => boxSize; set => boxSize = value; }
		public override Bounds bounds => new Bounds(transform.TransformPoint(boxCenter), Vector3.Scale(boxSize, transform.lossyScale));
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
		public Vector2 center { get; set; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; }
		public Material sharedMaterial { get; set; }
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; } = new Mesh();
		/// <summary>
		/// Both properties are the same mesh here, unlike Unity, where reading mesh gives an
		/// instance copied from sharedMesh.
		/// </summary>
		public Mesh sharedMesh { get => mesh; set => mesh = value; }
	}

	public class ParticleSystem : Component
	{
		public float startSize { get; set; } = 1f;
		public float startRotation { get; set; }
		public ParticleSystemSimulationSpace simulationSpace { get; set; }
		public int particleCount { get; private set; }
		/// <summary>
		/// Only adds to a count that never falls, unlike Unity, where emitted particles expire and
		/// particleCount drops.
		/// </summary>
		public void Emit(int count) => particleCount += count;
		public void Play() { }
		public void Stop() { }
	}

	public class TouchScreenKeyboard
	{
		public string text { get; set; }
		public bool done { get; set; }
		public bool active { get; set; }

		/// <summary>The keyboard open now, which the player types into; null when none is.</summary>
		public static TouchScreenKeyboard current;

		static TouchScreenKeyboard() => Headless.Loop.OnReset(() => current = null);

		/// <summary>The keyboard opens with the text given; it is done once the user has typed (Type).</summary>
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType) =>
			current = new TouchScreenKeyboard { text = text, active = true };

		/// <summary>The user types the text and closes the keyboard.</summary>
		public void Type(string typed)
		{
			text = typed;
			done = true;
			active = false;
			if (current == this) current = null;
		}
	}

	public class GUILayoutOption { }

	/// <summary>Immediate-mode GUI: nothing is drawn headless, so no button is ever pressed.</summary>
	public static class GUILayout
	{
		public static void BeginArea(Rect r) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static bool Button(string text, params GUILayoutOption[] options) => false;
		public static void Label(string text, params GUILayoutOption[] options) { }
		public static GUILayoutOption Width(float w) => new GUILayoutOption();
		public static GUILayoutOption Height(float h) => new GUILayoutOption();
	}

	/// <summary>Java calls exist only on Android; this player is not Android, so nothing answers.</summary>
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public void Call(string methodName, params object[] args) { }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) => default;
		public FieldType Get<FieldType>(string fieldName) => default;
		public FieldType GetStatic<FieldType>(string fieldName) => default;
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
