// Stand-in game server: the game's catalogue (LiveCatalog.plist), read as the server knows it: item id -> item.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace GameServerStandIn
{
	public class Catalog
	{
		/// <summary>Item id -> the item's keys, with plist integers as long, reals as double.</summary>
		public readonly Dictionary<string, Dictionary<string, object>> Items = new Dictionary<string, Dictionary<string, object>>();

		public Catalog(string path)
		{
			using XmlReader reader = XmlReader.Create(path, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore });
			XElement root = XDocument.Load(reader).Root.Elements().First();
			foreach (var entry in (Dictionary<string, object>)Read(root))
				Items[entry.Key] = (Dictionary<string, object>)entry.Value;
		}

		static object Read(XElement e)
		{
			switch (e.Name.LocalName)
			{
				case "dict":
					var dict = new Dictionary<string, object>();
					XElement[] children = e.Elements().ToArray();
					for (int i = 0; i + 1 < children.Length; i += 2) dict[children[i].Value] = Read(children[i + 1]);
					return dict;
				case "array": return e.Elements().Select(Read).ToList();
				case "integer": return long.Parse(e.Value, CultureInfo.InvariantCulture);
				case "real": return double.Parse(e.Value, CultureInfo.InvariantCulture);
				case "true": return true;
				case "false": return false;
				default: return e.Value;
			}
		}

		public Dictionary<string, object> this[string itemId] => Items.TryGetValue(itemId, out var item) ? item : null;

		public int Int(string itemId, string key) =>
			this[itemId] != null && this[itemId].TryGetValue(key, out object v) ? Convert.ToInt32(v, CultureInfo.InvariantCulture) : -1;

		public string String(string itemId, string key) =>
			this[itemId] != null && this[itemId].TryGetValue(key, out object v) ? Convert.ToString(v, CultureInfo.InvariantCulture) : null;

		/// <summary>Goals are the entries with a goal category.</summary>
		public IEnumerable<string> Goals => Items.Where(i => i.Value.ContainsKey("categoryCode")).Select(i => i.Key);

		/// <summary>The items of an item type (goals left out: their item type is their goal kind).</summary>
		public IEnumerable<string> OfType(int itemType) =>
			Items.Where(i => !i.Value.ContainsKey("categoryCode") && Int(i.Key, "itemType") == itemType).Select(i => i.Key).OrderBy(k => k, StringComparer.Ordinal);

		/// <summary>The catalogue shipped with the game: beside the server, else in the repository's src/StreamingAssets.</summary>
		public static string DefaultPath()
		{
			string beside = Path.Combine(AppContext.BaseDirectory, "LiveCatalog.plist");
			if (File.Exists(beside)) return beside;
			for (DirectoryInfo d = new DirectoryInfo(Directory.GetCurrentDirectory()); d != null; d = d.Parent)
			{
				string inRepo = Path.Combine(d.FullName, "src", "StreamingAssets", "LiveCatalog.plist");
				if (File.Exists(inRepo)) return inRepo;
			}
			throw new FileNotFoundException("LiveCatalog.plist not found; give --catalog FILE");
		}
	}
}
