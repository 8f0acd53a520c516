// Stand-in for UnityEngine.Application, Time, Screen, SystemInfo, Input, Caching and Debug (headless).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.Headless;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's static engine services for a player with no window or device: folders come
	/// from GAME_DATA_DIR or userdata/ and are created when read, time and frame count come from
	/// Loop, and log lines go to the console and to the one registered callback, which Loop's reset
	/// clears.
	/// </summary>
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum LogType { Error, Assert, Warning, Log, Exception }
	public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		static LogCallback logCallback;

		/// <summary>The device's network: the player's `offline`/`online` commands set it.</summary>
		public static bool offline;

		/// <summary>Every URL the game asked the device to open.</summary>
		public static readonly List<string> openedUrls = new List<string>();

		/// <summary>The persistent folder: the setting GAME_DATA_DIR, else userdata/ in the working folder.</summary>
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Directory.GetCurrentDirectory(), "userdata");
				dir = Path.GetFullPath(dir);
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		public static string temporaryCachePath
		{
			get
			{
				string dir = Path.Combine(persistentDataPath, "cache");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
		public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static bool isEditor => false;
		public static NetworkReachability internetReachability => offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static string loadedLevelName => Scene.loadedLevelName;

		public static void LoadLevel(string name) => Scene.RequestLevel(name);

		public static void Quit()
		{
			if (Loop.quitRequested) return;
			Loop.Broadcast("OnApplicationQuit", null);
			Loop.quitRequested = true;
		}

		public static void OpenURL(string url)
		{
			openedUrls.Add(url);
			Console.WriteLine("OpenURL: " + url);
		}

		public static void RegisterLogCallback(LogCallback handler) => logCallback = handler;

		internal static void CallLogCallback(string condition, string stackTrace, LogType type)
		{
			LogCallback cb = logCallback;
			if (cb == null || inCallback) return;
			inCallback = true;
			try { cb(condition, stackTrace, type); }
			catch (Exception e) { Console.WriteLine("Exception in log callback: " + e); }
			finally { inCallback = false; }
		}

		static bool inCallback;

		static Application() => Loop.OnReset(() => { logCallback = null; offline = false; openedUrls.Clear(); });
	}

	public static class Time
	{
		public static float time => Loop.time;
		/// <summary>
		/// Unlike Unity, where deltaTime is scaled by timeScale, this stub gives a fixed
		/// 1/FramesPerSecond, and nothing here reads timeScale.
		/// </summary>
		public static float deltaTime => 1f / Loop.FramesPerSecond;
		public static float unscaledDeltaTime => deltaTime;
		public static float realtimeSinceStartup => Loop.time;
		public static float timeSinceLevelLoad => Loop.time;
		public static int frameCount => Loop.frame;
		public static float timeScale { get; set; } = 1f;
	}

	public static class Screen
	{
		/// <summary>
		/// Unity reports the real screen size; this stub always answers 1280 by 720.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class SystemInfo
	{
		/// <summary>A stable id for this device, kept in the persistent folder.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				string file = Path.Combine(Application.persistentDataPath, "device_id");
				if (!File.Exists(file)) File.WriteAllText(file, Guid.NewGuid().ToString("N"));
				return File.ReadAllText(file).Trim();
			}
		}

		public static string deviceModel => "Headless player";
		public static string operatingSystem => Environment.OSVersion.ToString();
	}

	public enum KeyCode { None = 0, Escape = 27, Return = 13, Space = 32 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> told = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		/// <summary>The player is told of a key: GetKeyDown is true for the next frame.</summary>
		public static void PressKey(KeyCode key) => told.Add(key);

		internal static void BeginFrame()
		{
			down.Clear();
			down.UnionWith(told);
			told.Clear();
		}

		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static int touchCount => 0;
		public static Touch GetTouch(int index) => throw new ArgumentOutOfRangeException(nameof(index), "Index out of bounds.");
		public static Vector3 mousePosition => Vector3.zero;
	}

	public static class Caching
	{
		public static bool ready => true;
		public static bool CleanCache()
		{
			AssetBundle.cache.Clear();
			return true;
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild => true;

		public static void Log(object message) => Write(message, LogType.Log);
		/// <summary>
		/// The context argument is ignored here, while Unity uses it to highlight that object in
		/// the editor.
		/// </summary>
		public static void Log(object message, Object context) => Write(message, LogType.Log);
		public static void LogWarning(object message) => Write(message, LogType.Warning);
		public static void LogWarning(object message, Object context) => Write(message, LogType.Warning);
		public static void LogError(object message) => Write(message, LogType.Error);
		public static void LogError(object message, Object context) => Write(message, LogType.Error);

		public static void LogException(Exception exception)
		{
			Loop.Exceptions.Add(exception);
			string text = exception.GetType().FullName + ": " + exception.Message;
			Console.WriteLine(text + Environment.NewLine + exception.StackTrace);
			Application.CallLogCallback(text, exception.StackTrace ?? "", LogType.Exception);
		}

		static void Write(object message, LogType type)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
			Application.CallLogCallback(text, "", type);
		}
	}
}
