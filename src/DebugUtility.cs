namespace DebugUtility
{
	/// <summary>
	/// The game's log: hands on to Unity's console.
	/// </summary>
	public class Debug
	{
		public static bool isDebugBuild
		{
			get { return UnityEngine.Debug.isDebugBuild; }
		}

		public static void Log(object message)
		{
			UnityEngine.Debug.Log(message);
		}

		public static void LogError(object message)
		{
			UnityEngine.Debug.LogError(message);
		}

		public static void LogError(object message, UnityEngine.Object context)
		{
			UnityEngine.Debug.LogError(message, context);
		}
	}
}

namespace ForgeUtility.CsDebug.DebugUtility
{
	/// <summary>
	/// The same log under the name some files import it by.
	/// </summary>
	public class Debug : global::DebugUtility.Debug
	{
	}
}
