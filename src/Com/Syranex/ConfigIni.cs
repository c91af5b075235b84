/*
 * Parses an INI-style text file into buf, mapping each section name to a dictionary of key to
 * string, and writes the same structure back. Keys that appear before any header go under the
 * "default" section. The constructors load at once, and WriteString changes only memory until Save
 * is called. Text after a semicolon is dropped only when no '=' comes before it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace Com.Syranex
{
	class ConfigIni : Config
	{
		public ConfigIni(string filename, string encoding)
		{
			this.encoding = encoding;
			this.filename = filename;
			buf = new Dictionary<string, object>();
			this.Load();
		}

		/// <summary>
		/// Uses Shift_JIS as the file encoding.
		/// </summary>
		public ConfigIni(string filename)
			: this(filename, "Shift_JIS")
		{
		}

		/// <summary>
		/// Replaces buf, so writes made since the last save are lost. A missing file leaves the
		/// store empty.
		/// </summary>
		public override void Load()
		{
			buf = new Dictionary<string, object>();
			List<string> lines = new List<string>();
			if (File.Exists(this.Filename))
			{
				using (StreamReader sr = new StreamReader(this.Filename, System.Text.Encoding.GetEncoding(this.Encoding)))
				{
					string line = string.Empty;
					while ((line = sr.ReadLine()) != null)
					{
						lines.Add(line);
					}
				}
			}

			string section = DEF_SECTION;
			foreach (string str in lines)
			{
				string line = RemoveComment(str);
				if (line != string.Empty && line.Substring(0, 1) != ";")
				{
					string new_section;
					string key;
					string value;
					// A header with no keys after it never enters buf, so Save drops it.
					if (GetSection(line, out new_section))
					{
						section = new_section;
					}
					else if (GetKeyValue(line, out key, out value))
					{
						// A repeated header merges into the same dictionary, and a repeated key
						// keeps its last value. Lines that are neither a header nor contain '='
						// are ignored.
						if (!buf.ContainsKey(section))
						{
							buf[section] = new Dictionary<string, object>();
						}
						else if (!(buf[section] is Dictionary<string, object>))
						{
							buf[section] = new Dictionary<string, object>();
						}
						(buf[section] as Dictionary<string, object>)[key] = value;
					}
				}
			}
		}

		public override void Save()
		{
			this.Save(this.Filename);
		}

		/// <summary>
		/// Overwrites the target file, ending each line with CRLF and each section with a blank
		/// line. Unlike the XML backend, it does not create the directory.
		/// </summary>
		public override void Save(string filename)
		{
			List<string> lines = new List<string>();
			// The default section goes first, where Load reads keys before any header.
			List<string> sections = new List<string>(buf.Keys);
			if (sections.Remove(DEF_SECTION))
			{
				sections.Insert(0, DEF_SECTION);
			}
			foreach (string section in sections)
			{
				if (string.Compare(section, DEF_SECTION, true) != 0)
				{
					lines.Add("[" + section + "]");
				}
				if (buf[section] is Dictionary<string, object>)
				{
					foreach (string key in (buf[section] as Dictionary<string, object>).Keys)
					{
						// Keys and values are written as stored, with no trimming.
						lines.Add(key + "=" + Convert.ToString((buf[section] as Dictionary<string, object>)[key]));
					}
					lines.Add(string.Empty);
				}
			}
			using (StreamWriter sw = new StreamWriter(filename, false, System.Text.Encoding.GetEncoding(this.Encoding)))
			{
				foreach (string line in lines)
				{
					sw.Write(line + "\r\n");
				}
			}
		}

		/// <summary>
		/// The line is trimmed. When a ';' appears before any '=', only the text before that ';' is
		/// kept. So "name;note" becomes "name" and ";x" becomes empty, while "a=b;c" stays whole
		/// and its value is "b;c".
		/// </summary>
		protected virtual string RemoveComment(string line)
		{
			string lin = line.Trim();
			string pattern = @"^(?<line>[^\=]*?)\;(?<comment>.*?)$";
			Regex regex = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
			Match match = regex.Match(line);
			if (match.Success)
			{
				lin = match.Groups["line"].Value.Trim();
			}
			return lin;
		}

		/// <summary>
		/// The whole line must be bracketed, and the name is taken verbatim: "[ net ]" gives " net
		/// ".
		/// </summary>
		protected virtual bool GetSection(string line, out string section)
		{
			section = string.Empty;
			string pattern = @"^\[(?<section>.*?)\]$";
			Regex regex = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
			Match match = regex.Match(line);
			if (match.Success)
			{
				section = match.Groups["section"].Value;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Splits at the first '=' because the key cannot contain one. Neither part is trimmed: "a
		/// = b" gives key "a " and value " b".
		/// </summary>
		protected virtual bool GetKeyValue(string line, out string key, out string value)
		{
			key = string.Empty;
			value = string.Empty;
			string pattern = @"^(?<key>[^=]*?)=(?<value>.*?)$";
			Regex regex = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
			Match match = regex.Match(line);
			if (match.Success)
			{
				key = match.Groups["key"].Value;
				value = match.Groups["value"].Value;
				return true;
			}
			return false;
		}

		/// <summary>
		/// An empty section means the default section. A missing section or key yields def.
		/// </summary>
		public override string ReadString(string section, string key, string def)
		{
			if (section == string.Empty)
			{
				section = DEF_SECTION;
			}
			if (buf.ContainsKey(section) &&
				buf[section] is Dictionary<string, object> &&
				(buf[section] as Dictionary<string, object>).ContainsKey(key))
			{
				return Convert.ToString((buf[section] as Dictionary<string, object>)[key]);
			}
			else
			{
				return def;
			}
		}

		/// <summary>
		/// An existing entry that is not a dictionary is replaced by a new one before the key is
		/// set.
		/// </summary>
		public override void WriteString(string section, string key, string value)
		{
			if (section == string.Empty)
			{
				section = DEF_SECTION;
			}
			if (!buf.ContainsKey(section))
			{
				buf[section] = new Dictionary<string, object>();
			}
			else if (!(buf[section] is Dictionary<string, object>))
			{
				buf[section] = new Dictionary<string, object>();
			}
			(buf[section] as Dictionary<string, object>)[key] = value;
		}

		private const string DEF_SECTION = "default";
	}
}
