// Stand-in for PlistCS (headless): Plist.readPlist/writeXml handed on to plist-cil (Claunia.PropertyList), with PlistCS's shapes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Claunia.PropertyList;

namespace PlistCS
{
	public static class Plist
	{
		/// <summary>
		/// Reads an XML or binary plist file: dict gives Dictionary&lt;string,object&gt;, array List&lt;object&gt;,
		/// integer int (long when it does not fit), real double, string, true/false bool, date DateTime, data byte[].
		/// </summary>
		public static object readPlist(string path)
		{
			return ToPlain(PropertyListParser.Parse(new FileInfo(path)));
		}

		/// <summary>Writes the value (a dictionary, list or scalar as readPlist gives them) as an XML plist file.</summary>
		public static void writeXml(object value, string path)
		{
			PropertyListParser.SaveAsXml(ToNS(value), new FileInfo(path));
		}

		static object ToPlain(NSObject o)
		{
			switch (o)
			{
				case null: return null;
				case NSDictionary dict:
					var d = new Dictionary<string, object>();
					foreach (KeyValuePair<string, NSObject> entry in dict) d[entry.Key] = ToPlain(entry.Value);
					return d;
				case NSArray array:
					var list = new List<object>();
					foreach (NSObject item in array) list.Add(ToPlain(item));
					return list;
				case NSSet set:
					var items = new List<object>();
					foreach (NSObject item in set.AllObjects()) items.Add(ToPlain(item));
					return items;
				case NSNumber n:
					if (n.isBoolean()) return n.ToBool();
					if (n.isInteger())
					{
						long l = n.ToLong();
						return l >= int.MinValue && l <= int.MaxValue ? (object)(int)l : l;
					}
					return n.ToDouble();
				case NSString s: return s.Content;
				case NSDate date: return date.Date;
				case NSData data: return data.Bytes;
				default: return o.ToObject();
			}
		}

		static NSObject ToNS(object value)
		{
			switch (value)
			{
				case null: throw new ArgumentException("A plist cannot hold null");
				case NSObject ns: return ns;
				case string s: return new NSString(s);
				case bool b: return new NSNumber(b);
				case int or long or short or byte or sbyte or ushort or uint:
					return new NSNumber(Convert.ToInt64(value));
				case float or double or decimal:
					return new NSNumber(Convert.ToDouble(value));
				case DateTime dt: return new NSDate(dt);
				case byte[] bytes: return new NSData(bytes);
				case IDictionary map:
					var dict = new NSDictionary();
					// A plist has no null: entries without a value are left out.
					foreach (DictionaryEntry entry in map)
						if (entry.Value != null) dict.Add(Convert.ToString(entry.Key), ToNS(entry.Value));
					return dict;
				case IEnumerable items:
					var list = new List<NSObject>();
					foreach (object item in items)
						if (item != null) list.Add(ToNS(item));
					return new NSArray(list.ToArray());
				default:
					throw new ArgumentException("A plist cannot hold a " + value.GetType().Name);
			}
		}
	}
}
