// Stand-in for UnityEngine.Resources and the asset types (headless): text assets come from the game's
// Resources folder, art is a blank placeholder, and a prefab with no file is a stand-in prefab.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Headless;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();
		static readonly string[] textExtensions = { ".txt", ".csv", ".bytes", ".json", ".xml", ".html", ".htm", ".yaml" };
		static readonly string[] textureExtensions = { ".png", ".jpg", ".jpeg", ".tga", ".psd" };

		/// <summary>The folder Resources.Load reads: Resources/ beside the program.</summary>
		public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path) => Load(path, typeof(Object));

		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		public static Object Load(string path, Type systemTypeInstance)
		{
			var key = (path, systemTypeInstance);
			if (loaded.TryGetValue(key, out Object cached) && cached) return cached;
			Object asset = Find(path, systemTypeInstance);
			if (asset != null) loaded[key] = asset;
			return asset;
		}

		static Object Find(string path, Type type)
		{
			string name = Path.GetFileName(path);
			string file = FindFile(path);
			string ext = file == null ? null : Path.GetExtension(file).ToLowerInvariant();
			if (file != null && textExtensions.Contains(ext) && type.IsAssignableFrom(typeof(TextAsset)))
				return new TextAsset(File.ReadAllBytes(file)) { name = name };
			if (file != null && textureExtensions.Contains(ext) && type.IsAssignableFrom(typeof(Texture2D)))
				return Texture2D.Placeholder(name, File.ReadAllBytes(file));
			if (type == typeof(TextAsset)) return null;
			if (type == typeof(Object) || type == typeof(GameObject)) return StandIn.LoadedPrefab(name);
			if (typeof(Component).IsAssignableFrom(type)) return StandIn.LoadedPrefab(name).GetComponent(type);
			if (type.IsAbstract) return null;
			// a texture, material, shader, ... with no file: a blank placeholder
			var placeholder = (Object)Activator.CreateInstance(type, true);
			placeholder.name = name;
			return placeholder;
		}

		static string FindFile(string path)
		{
			string dir = Path.Combine(root, Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			string name = Path.GetFileName(path);
			return Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name)
				?? Directory.GetFiles(dir).FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase));
		}

		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

		static Resources() => Loop.OnReset(loaded.Clear);
	}

	public class TextAsset : Object
	{
		readonly byte[] data;
		public TextAsset() : this(new byte[0]) { }
		internal TextAsset(byte[] data) { this.data = data; }
		public string text => System.Text.Encoding.UTF8.GetString(data);
		public byte[] bytes => data;
	}

	/// <summary>Art is not drawn: a texture is its name and size, 256 square unless its file says otherwise.</summary>
	public class Texture : Object
	{
		public virtual int width { get; set; } = 256;
		public virtual int height { get; set; } = 256;
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length == 0) return false;
			ReadPngSize(data);
			return true;
		}

		/// <summary>A blank texture the size a PNG file's header gives (an empty placeholder file keeps the default).</summary>
		internal static Texture2D Placeholder(string name, byte[] data)
		{
			var t = new Texture2D { name = name };
			t.ReadPngSize(data);
			return t;
		}

		void ReadPngSize(byte[] d)
		{
			if (d.Length < 24 || d[1] != 'P' || d[2] != 'N' || d[3] != 'G') return;
			width = d[16] << 24 | d[17] << 16 | d[18] << 8 | d[19];
			height = d[20] << 24 | d[21] << 16 | d[22] << 8 | d[23];
		}
	}

	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; mainTexture = source.mainTexture; }
		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class Mesh : Object
	{
		public Bounds bounds { get; set; }
	}

	public class AssetBundle : Object
	{
		internal static readonly Dictionary<string, AssetBundle> cache = new Dictionary<string, AssetBundle>();
		internal byte[] data;

		/// <summary>An asset of the bundle: art is not rendered here, so a blank texture of that name.</summary>
		public Object Load(string name) => new Texture2D { name = name };
		public Object Load(string name, Type type) => type.IsAssignableFrom(typeof(Texture2D)) ? Load(name) : null;
		public Object[] LoadAll() => new Object[0];
		public void Unload(bool unloadAllLoadedObjects) { }
	}
}
