/*
 * Holds settings as values addressed by section and key, with a static factory that picks an XML
 * or INI backend from an adapter name and a dictionary giving "filename" and an optional
 * "encoding". Subclasses supply loading, saving and string reads and writes. The typed helpers
 * here convert through those string calls, so each subclass stores what they write as text in buf.
 * The buf field is shared state that Load fills, the read and write calls use, and Save writes
 * out.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace Com.Syranex
{
	abstract class Config
	{
		public enum Location
		{
			None,
			AllUser,
			CurrentUser,
		}

		public string Filename
		{
			get { return filename; }
		}
		public string Encoding
		{
			get { return encoding; }
		}

		/// <summary>
		/// Returns null when "filename" is missing or empty, or when the adapter matches neither
		/// "xml" nor "ini" case-insensitively. Entries are taken through ToString. Only the INI
		/// backend receives the encoding, and both backends load the file in their constructors.
		/// </summary>
		public static Config factory(string adapter, Dictionary<string, object> config)
		{
			string filename = null;
			if (config.ContainsKey("filename")) {
				filename = config["filename"].ToString();
			}
			string encoding = null;
			if (config.ContainsKey("encoding")) {
				encoding = config["encoding"].ToString();
			}
			if (filename != null && filename != string.Empty) {
				if (string.Compare(adapter, "xml", true) == 0) {
					return new ConfigXml(filename);
				} else if (string.Compare(adapter, "ini", true) == 0) {
					if (encoding == null) {
						return new ConfigIni(filename);
					} else {
						return new ConfigIni(filename, encoding);
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Uses the stored filename, not a name passed to Save(string).
		/// </summary>
		protected void CreateDirectory()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(filename));
		}

		public abstract void Load();

		public abstract void Save();

		public abstract void Save(string filename);

		/// <summary>
		/// A missing key and an empty stored value both yield def. Otherwise the text is parsed and
		/// non-numeric text throws: "42" gives 42.
		/// </summary>
		public virtual int ReadInteger(string section, string key, int def)
		{
			string value = ReadString(section, key, string.Empty);
			if (value != string.Empty)
			{
				return Convert.ToInt32(value);
			}
			else
			{
				return def;
			}
		}

		/// <summary>
		/// Parsing uses the current culture, the same culture Convert.ToString uses in the write
		/// helpers.
		/// </summary>
		public virtual float ReadFloat(string section, string key, float def)
		{
			string value = ReadString(section, key, string.Empty);
			if (value != string.Empty)
			{
				return Convert.ToSingle(value);
			}
			else
			{
				return def;
			}
		}

		public virtual double ReadDouble(string section, string key, double def)
		{
			string value = ReadString(section, key, string.Empty);
			if (value != string.Empty)
			{
				return Convert.ToDouble(value);
			}
			else
			{
				return def;
			}
		}

		/// <summary>
		/// Accepts "True" or "False" in any case, which is the form WriteBool produces.
		/// </summary>
		public virtual bool ReadBool(string section, string key, bool def)
		{
			string value = ReadString(section, key, string.Empty);
			if (value != string.Empty)
			{
				return Convert.ToBoolean(value);
			}
			else
			{
				return def;
			}
		}

		/// <summary>
		/// Decodes pairs of hex digits into bytes and writes them at the stream's position. It then
		/// moves the position back by the count, so the caller reads from where writing began. For
		/// example, "0AFF" gives 0x0A and 0xFF and returns 2. A missing key writes nothing and
		/// returns 0, and an odd trailing digit is ignored.
		/// </summary>
		public virtual int ReadStream(string section, string key, Stream value)
		{
			string buf = ReadString(section, key, string.Empty);
			int val_len = buf.Length / 2;
			byte[] vals = new byte[buf.Length / 2];
			int val_pos = 0;
			int i;
			for (i = 0; i < val_len; i++)
			{
				vals[i] = Convert.ToByte(buf[val_pos].ToString() + buf[val_pos + 1].ToString(), 16);
				val_pos += 2;
			}
			value.Write(vals, 0, vals.Length);
			value.Position -= i;
			return i;

		}

		public abstract string ReadString(string section, string key, string def);

		public virtual void WriteInteger(string section, string key, int value)
		{
			WriteString(section, key, Convert.ToString(value));
		}

		public virtual void WriteFloat(string section, string key, float value)
		{
			WriteString(section, key, Convert.ToString(value));
		}

		public virtual void WriteDouble(string section, string key, double value)
		{
			WriteString(section, key, Convert.ToString(value));
		}

		public void WriteBool(string section, string key, bool value)
		{
			WriteString(section, key, Convert.ToString(value));
		}

		/// <summary>
		/// Reads value.Length bytes from the current position and encodes each byte as two
		/// uppercase hex digits, the form ReadStream decodes: {10, 255} becomes "0AFF".
		/// </summary>
		public virtual void WriteStream(string section, string key, Stream value)
		{
			byte[] stm = new byte[value.Length];
			value.Read(stm, 0, (int)value.Length);
			string buf = string.Empty;
			foreach (byte ch in stm)
			{
				buf += ch.ToString("x2").ToUpper();
			}
			WriteString(section, key, buf);
		}

		public abstract void WriteString(string section, string key, string value);

		protected Config()
		{
		}

		/// <summary>
		/// Set by the subclass constructors.
		/// </summary>
		protected string filename;
		protected string encoding;
		/// <summary>
		/// Top-level store keyed by section name, or by the first path step in XML.
		/// </summary>
		protected Dictionary<string, object> buf;
	}
}
