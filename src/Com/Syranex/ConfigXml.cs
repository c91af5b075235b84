/*
 * Keeps settings as a tree of nested dictionaries, loaded from and saved to an XML file with a
 * "configuration" root element. A class attribute marks each element as a section, an array or a
 * value. Reads and writes address a dictionary by a slash-separated path such as "ui/window",
 * which GetHash walks while creating missing levels. Save writes dictionaries as section elements,
 * lists of dictionaries as arrays of "element" children, and other values as text, in the form
 * Load reads back. The encoding is fixed to UTF-8 and the constructor loads at once.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;

namespace Com.Syranex
{
	class ConfigXml : Config
	{
		private const string ROOT = "configuration";
		private const string CLASS = "class";
		private const string SECTION = "section";
		private const string ARRAY = "array";
		private const string ELEMENT = "element";
		private const string VALUE = "value";

		public ConfigXml(string filename)
		{
			this.filename = filename;
			this.encoding = "UTF-8";
			this.buf = new Dictionary<string, object>();
			this.Load();
		}

		/// <summary>
		/// Replaces buf, so a missing file leaves the store empty.
		/// </summary>
		public override void Load()
		{
			buf = new Dictionary<string, object>();
			if (File.Exists(filename))
			{
				XmlDocument xmldoc = new XmlDocument();
				// With no resolver, external entities and DTDs are not fetched.
				xmldoc.XmlResolver = null;
				try
				{
					xmldoc.Load(filename);
					// If the document element has another name, the store stays empty and no error
					// is raised.
					XmlNodeList root = xmldoc.SelectNodes("/" + ROOT);
					if (root.Count > 0)
					{
						foreach (XmlNode node in root[0])
						{
							AddSection(node, buf);
						}
					}
				}
				catch (Exception e)
				{
					// The error is only printed, and the caller sees an empty or partly filled
					// store.
					Console.WriteLine(e.Message);
					// A later save overwrites the file, so the one that could not be read is kept.
					File.Copy(filename, filename + ".bak", true);
				}
			}
		}

		public override void Save()
		{
			Save(this.Filename);
		}

		public override void Save(string filename)
		{
			XmlDocument xmldoc = new XmlDocument();
			xmldoc.AppendChild(xmldoc.CreateXmlDeclaration("1.0", "utf-8", string.Empty));
			XmlElement element = xmldoc.CreateElement(ROOT);
			foreach (string key in buf.Keys)
			{
				AddElement(xmldoc, element, key, buf[key]);
			}
			xmldoc.AppendChild(element);

			// Creates the directory of the stored filename, even when another filename is passed.
			CreateDirectory();
			// UTF8Encoding(false) writes no byte-order mark, and the output is indented with four
			// spaces.
			XmlTextWriter xtw = new XmlTextWriter(filename, new UTF8Encoding(false));
			xtw.Formatting = Formatting.Indented;
			xtw.Indentation = 4;
			xtw.IndentChar = ' ';
			xmldoc.Save(xtw);
			xtw.Close();
		}

		protected virtual void AddSection(XmlNode node, Dictionary<string, object> hash)
		{
			// Each child of the root is read by its class attribute: "section" recurses, "array"
			// collects "element" children, and anything else is a leaf taking its text, or an empty
			// string when it has none. Comments and other nodes that are not elements are skipped.
			if (!(node is XmlElement))
			{
				return;
			}
			if (string.Compare((node as XmlElement).GetAttribute(CLASS), SECTION, true) == 0)
			{
				Dictionary<string, object> value = new Dictionary<string, object>();
				foreach (XmlNode child in node.ChildNodes)
				{
					AddSection(child, value);
				}
				// Sibling elements with the same name overwrite each other, so the last one wins.
				hash[node.Name] = value;
			}
			else if (string.Compare((node as XmlElement).GetAttribute(CLASS), ARRAY, true) == 0)
			{
				List<Dictionary<string, object>> value = new List<Dictionary<string, object>>();
				foreach (XmlNode child in node.ChildNodes)
				{
					AddArray(child, value);
				}
				hash[node.Name] = value;
			}
			else
			{
				string value = string.Empty;
				if (node.ChildNodes.Count > 0)
				{
					// InnerText joins the text of all descendants.
					value = node.InnerText;
				}
				hash[node.Name] = value;
			}
		}

		/// <summary>
		/// Children not named "element" in any case are skipped, including text and comments. Each
		/// element's children become one dictionary.
		/// </summary>
		protected virtual void AddArray(XmlNode node, List<Dictionary<string, object>> list)
		{
			if (string.Compare(node.Name, ELEMENT, true) == 0)
			{
				Dictionary<string, object> hash = new Dictionary<string, object>();
				foreach (XmlNode child in node.ChildNodes)
				{
					AddSection(child, hash);
				}
				list.Add(hash);
			}
		}

		/// <summary>
		/// Mirrors AddSection. Values other than the two collection types are written through
		/// Convert.ToString, so an int 5 saved as a value reloads as the string "5".
		/// </summary>
		protected virtual void AddElement(XmlDocument xml, XmlElement element, string key, object value)
		{
			if (value is Dictionary<string, object>)
			{
				XmlElement new_element = xml.CreateElement(key);
				new_element.SetAttribute(CLASS, SECTION);
				foreach (string hash_key in (value as Dictionary<string, object>).Keys)
				{
					AddElement(xml, new_element, hash_key, (value as Dictionary<string, object>)[hash_key]);
				}
				element.AppendChild(new_element);
			}
			else if (value is List<Dictionary<string, object>>)
			{
				XmlElement new_element = xml.CreateElement(key);
				new_element.SetAttribute(CLASS, ARRAY);
				foreach (Dictionary<string, object> list in value as List<Dictionary<string, object>>)
				{
					AddHash(xml, new_element, list);
				}
				element.AppendChild(new_element);
			}
			else
			{
				XmlElement new_element = xml.CreateElement(key);
				XmlNode text = xml.CreateTextNode(Convert.ToString(value));
				new_element.AppendChild(text);
				new_element.SetAttribute(CLASS, VALUE);
				element.AppendChild(new_element);
			}
		}

		/// <summary>
		/// Wraps one list item as an "element" child. AddArray matches it by name, not by its class
		/// attribute.
		/// </summary>
		protected virtual void AddHash(XmlDocument xml, XmlElement element, Dictionary<string, object> value)
		{
			XmlElement new_element = xml.CreateElement(ELEMENT);
			new_element.SetAttribute(CLASS, SECTION);
			foreach (string key in value.Keys)
			{
				AddElement(xml, new_element, key, value[key]);
			}
			element.AppendChild(new_element);
		}

		/// <summary>
		/// Empty steps are dropped: "a//b/" gives ["a", "b"], and an empty path gives no steps.
		/// </summary>
		protected virtual List<string> GetKeys(string section)
		{
			string[] sep = { "/" };
			string[] keys = section.Split(sep, StringSplitOptions.RemoveEmptyEntries);
			return new List<string>(keys);
		}

		/// <summary>
		/// An empty path returns buf itself. A leaf in the way is replaced by an empty dictionary,
		/// so even a read through a leaf discards it and adds entries. On an empty store,
		/// "ui/window" creates buf["ui"]["window"].
		/// </summary>
		protected virtual Dictionary<string, object> GetHash(string section)
		{
			List<string> sections = this.GetKeys(section);
			Dictionary<string, object> hash = buf;
			if (sections.Count > 0)
			{
				foreach (string name in sections)
				{
					if (hash.ContainsKey(name))
					{
						if (hash[name] is Dictionary<string, object>)
						{
							hash = hash[name] as Dictionary<string, object>;
						}
						else
						{
							hash[name] = new Dictionary<string, object>();
							hash = hash[name] as Dictionary<string, object>;
						}
					}
					else
					{
						hash[name] = new Dictionary<string, object>();
						hash = hash[name] as Dictionary<string, object>;
					}
				}
			}
			return hash;
		}

		public override string ReadString(string path, string key, string def)
		{
			Dictionary<string, object> hash = GetHash(path);
			if (hash.ContainsKey(key))
			{
				return Convert.ToString(hash[key]);
			}
			else
			{
				return def;
			}
		}

		/// <summary>
		/// Overwrites whatever is stored at key, including a subsection or an array.
		/// </summary>
		public override void WriteString(string path, string key, string value)
		{
			Dictionary<string, object> hash = GetHash(path);
			hash[key] = value;
		}

		/// <summary>
		/// Normalises CRLF and CR to LF before splitting. "a\r\nb" gives ["a", "b"], and a trailing
		/// newline adds an empty last item.
		/// </summary>
		public virtual List<string> ReadStringList(string section, string key)
		{
			string items = this.ReadString(section, key, string.Empty);
			if (items != string.Empty)
			{
				string[] sep = { "\n" };
				string[] values = items.Replace("\r\n", "\n").Replace("\r", "\n").Split(sep, StringSplitOptions.None);
				return new List<string>(values);
			}
			else
			{
				return new List<string>();
			}
		}

		/// <summary>
		/// Returns the stored list itself, so changes to it reach buf and are written by Save. A
		/// missing key or another type yields a new list that is not attached to the store.
		/// </summary>
		public virtual List<Dictionary<string, object>> ReadHashList(string path, string key)
		{
			Dictionary<string, object> hash = GetHash(path);
			if (hash.ContainsKey(key))
			{
				if (hash[key] is List<Dictionary<string, object>>)
				{
					return hash[key] as List<Dictionary<string, object>>;
				}
				else
				{
					return new List<Dictionary<string, object>>();
				}
			}
			else
			{
				return new List<Dictionary<string, object>>();
			}
		}
	}
}
