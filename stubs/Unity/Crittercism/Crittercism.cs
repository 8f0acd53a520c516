// Stand-in for the Crittercism crash-reporting plugins (headless): reports are accepted and nothing is sent.
using UnityEngine;

public static class CrittercismAndroid
{
	public static void SetMetadata(string[] keys, string[] values) { }
	public static void _OnDebugLogCallbackHandler(string name, string stack, LogType type) { }
}

public static class CrittercismIOS
{
	public static void SetValue(string value, string key) { }
	public static void _OnDebugLogCallbackHandler(string name, string stack, LogType type) { }
}
