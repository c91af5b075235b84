/*
 * Keeps configuration in nested string-keyed dictionaries held in buf, so Load and Save have
 * nothing to do. GetHash turns a slash-separated path into one nested dictionary, and the read and
 * write methods then look up or set a single key in it.
 */
using System;
using System.Collections.Generic;

namespace Com.Syranex
{
	class ConfigMemory : Config
	{
		// Specific.
		const string ROOT = "configuration";

		const string CLASS = "class";

		const string SECTION = "section";

		const string ARRAY = "array";

		const string ELEMENT = "element";

		const string VALUE = "value";

		public ConfigMemory(Dictionary<string, object> dictionary)
		{
			buf = dictionary;
		}

		public ConfigMemory() : this(new Dictionary<string, object> ())
		{
		}

		public override void Load()
		{
			return;
		}

		public override void Save()
		{
			return;
		}

		public override void Save(string filename)
		{
			return;
		}

		protected virtual List<string> GetKeys(string section)
		{
			string[] separator = {"/"};
			string[] keys = section.Split(separator, StringSplitOptions.RemoveEmptyEntries);
			return new List<string> (keys);
		}

		/// <summary>
		/// Walks each path segment from buf, creating a dictionary where a segment is missing or
		/// holds a non-dictionary value, which discards that value; reads create nodes too. "a/b"
		/// ends at buf["a"]["b"]; an empty path or "/" returns buf itself.
		/// </summary>
		protected virtual Dictionary<string, object> GetHash(string section) 
		{
			List<string> keys = GetKeys(section);
			Dictionary<string, object> ctx = buf;
			if (keys.Count > 0) 
			{
				foreach (string key in keys) 
				{
					if (ctx.ContainsKey(key))
					{
						if (ctx[key] is Dictionary<string, object>)
						{
							ctx = ctx[key] as Dictionary<string, object>;
						}
						else
						{
							ctx[key] = new Dictionary<string, object>();
							ctx = ctx[key] as Dictionary<string, object>;
						}
					}
					else
					{
						ctx[key] = new Dictionary<string, object>();
						ctx = ctx[key] as Dictionary<string, object>;
					}
				}
			}
			return ctx;
		}

		public override string ReadString(string path, string key, string def)
		{
			Dictionary<string, object> ctx = GetHash(path);
			if (ctx.ContainsKey(key))
			{
				return Convert.ToString(ctx[key]);
			}
			return def;
		}

		public override void WriteString(string path, string key, string value)
		{
			Dictionary<string, object> ctx = GetHash(path);
			ctx[key] = value;
		}

		public virtual List<string> ReadStringList(string section, string key)
		{
			string value = ReadString(section, key, string.Empty);
			if (value != string.Empty)
			{
				string[] separator = {"\n"};
				// Line endings are unified before the split and empty entries are kept, so
				// "x\r\n\ny" gives "x", "", "y".
				string[] values = value.Replace("\r\n", "\n").Replace("\r", "\n").Split(separator, StringSplitOptions.None);
				return new List<string>(values);
			}
			return new List<string>();
		}

		public virtual List<Dictionary<string, object>> ReadHashList(string path, string key)
		{
			Dictionary<string, object> ctx = GetHash(path);
			if (ctx.ContainsKey(key))
			{
				// The stored list itself is returned, not a copy, so changes to it reach the
				// configuration; a missing key or a value of another type gives a fresh empty
				// list.
				if (ctx[key] is List<Dictionary<string, object>>)
				{
					return ctx[key] as List<Dictionary<string, object>>;
				}
				return new List<Dictionary<string, object>>();
			}
			return new List<Dictionary<string, object>>();
		}
	}
}
