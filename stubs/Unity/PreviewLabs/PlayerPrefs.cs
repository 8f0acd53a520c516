// Stand-in for PreviewLabs.PlayerPrefs (headless): a typed key/value store kept in a file under the persistent folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine;
using UnityEngine.Headless;

namespace PreviewLabs
{
	/// <summary>
	/// Values are typed: a key written with SetString and read with GetInt gives the default.
	/// The file is read on first use; changes reach it only on Flush().
	/// </summary>
	public static class PlayerPrefs
	{
		public const string FileName = "PreviewLabsPlayerPrefs.txt";

		sealed class Entry
		{
			public string type { get; set; }
			public string value { get; set; }
		}

		static Dictionary<string, Entry> store;
		static string loadedFrom;

		static PlayerPrefs()
		{
			// A fresh start in the same process (tests) reads the file again, as a restarted app would.
			Loop.OnReset(() => { store = null; loadedFrom = null; });
		}

		static string FilePath => Path.Combine(Application.persistentDataPath, FileName);

		static Dictionary<string, Entry> Store
		{
			get
			{
				string path = FilePath;
				if (store == null || loadedFrom != path)
				{
					store = File.Exists(path)
						? JsonSerializer.Deserialize<Dictionary<string, Entry>>(File.ReadAllText(path)) ?? new Dictionary<string, Entry>()
						: new Dictionary<string, Entry>();
					loadedFrom = path;
				}
				return store;
			}
		}

		static void Set(string key, string type, string value) => Store[key] = new Entry { type = type, value = value };

		static bool TryGet(string key, string type, out string value)
		{
			value = null;
			if (!Store.TryGetValue(key, out Entry e) || e.type != type) return false;
			value = e.value;
			return true;
		}

		public static void SetString(string key, string value) => Set(key, "string", value);
		public static void SetInt(string key, int value) => Set(key, "int", value.ToString(CultureInfo.InvariantCulture));
		public static void SetBool(string key, bool value) => Set(key, "bool", value ? "true" : "false");

		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => TryGet(key, "string", out string v) ? v : defaultValue;

		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) =>
			TryGet(key, "int", out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

		public static bool GetBool(string key) => GetBool(key, false);
		public static bool GetBool(string key, bool defaultValue) => TryGet(key, "bool", out string v) ? v == "true" : defaultValue;

		/// <summary>Writes every key to the file.</summary>
		public static void Flush()
		{
			Dictionary<string, Entry> data = Store;
			Directory.CreateDirectory(Path.GetDirectoryName(loadedFrom));
			File.WriteAllText(loadedFrom, JsonSerializer.Serialize(data, new JsonSerializerOptions { WriteIndented = true }));
		}
	}
}
