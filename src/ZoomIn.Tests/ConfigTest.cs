using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Com.Syranex;
using Xunit;

namespace ZoomIn.Tests
{
	/// <summary>
	/// The settings stores under the jobs: XML, INI and memory, and the factory that picks one.
	/// </summary>
	public class ConfigTest
	{
		[Fact]
		public void XmlStoreSavesAndLoadsAgainWithTypedReadsFallingBack()
		{
			var config = App.Reset();
			// A missing key gives the supplied default.
			Assert.Equal(320, config.ReadInteger("/Window/Size", "Width", 320));

			// Leading, trailing and doubled slashes in the section path are ignored, so "a/b"
			// reads this back. Japanese text and XML markup characters must survive the round
			// trip.
			config.WriteString("/a//b/", "text", "ズーム <&>");
			config.WriteInteger("/a", "number", -3);
			config.WriteBool("/a", "flag", true);
			config.WriteString("/a", "empty", "");
			config.Save();

			var again = Common.GetUserConfig();
			Assert.Equal("ズーム <&>", again.ReadString("a/b", "text", null));
			Assert.Equal(-3, again.ReadInteger("/a", "number", 0));
			Assert.True(again.ReadBool("/a", "flag", false));
			// An empty value falls back to the default when read as an integer.
			Assert.Equal(9, again.ReadInteger("/a", "empty", 9));
			Assert.True(again.ReadBool("/a", "missing", true));

			// Comments under the root, inside a section and before a value are no settings.
			string file = Path.Combine(Common.UserDirectory, Common.DefaultConfigName);
			// Relies on the saved form: a section as <a class="section"> and a value as text just
			// before its closing tag.
			File.WriteAllText(file, File.ReadAllText(file).Replace("<a class=\"section\">", "<!-- c --><a class=\"section\"><!-- c -->").Replace("-3<", "<!-- c -->-3<"));
			Assert.Equal(-3, Common.GetUserConfig().ReadInteger("/a", "number", 0));

			// A file that is not well-formed is kept aside before a save overwrites it.
			File.WriteAllText(file, "<configuration><a");
			Common.GetUserConfig().Save();
			Assert.Equal("<configuration><a", File.ReadAllText(file + ".bak"));
		}

		[Fact]
		public void IniStoreReadsSectionsCommentsAndDefaultSectionAndSavesAsShiftJis()
		{
			var sjis = Encoding.GetEncoding("Shift_JIS");
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
			// Keys before any section header go to the default section "". A line starting with
			// ';' is a comment, while a ';' inside a value is kept.
			File.WriteAllText(path, "top=1\r\n; 表示 comment=x\r\n[表示]\r\nurl=a;b\r\n", sjis);
			try
			{
				var config = Config.factory("ini", new Dictionary<string, object> { { "filename", path } });
				Assert.Equal("1", config.ReadString("", "top", null));
				Assert.Equal("a;b", config.ReadString("表示", "url", null));
				Assert.Null(config.ReadString("", "; 表示 comment", null));

				config.WriteString("倍率", "zoom", "4倍");
				config.Save();

				// Saving keeps the file's order, so default-section keys stay first.
				Assert.StartsWith("top=1\r\n", File.ReadAllText(path, sjis));
				var again = Config.factory("ini", new Dictionary<string, object> { { "filename", path } });
				Assert.Equal("1", again.ReadString("", "top", null));
				Assert.Equal("a;b", again.ReadString("表示", "url", null));
				Assert.Equal("4倍", again.ReadString("倍率", "zoom", null));

				// A key written to the default section after a named one is loaded reads back there.
				File.WriteAllText(path, "[表示]\r\nurl=a\r\n", sjis);
				config = Config.factory("ini", new Dictionary<string, object> { { "filename", path } });
				config.WriteString("", "top", "2");
				config.Save();
				again = Config.factory("ini", new Dictionary<string, object> { { "filename", path } });
				Assert.Equal("2", again.ReadString("", "top", null));
				Assert.Null(again.ReadString("表示", "top", null));
			}
			finally
			{
				File.Delete(path);
			}
		}

		[Fact]
		public void MemoryStoreSplitsStringListsAndKeepsHashLists()
		{
			var rows = new List<Dictionary<string, object>> { new Dictionary<string, object> { { "k", "v" } } };
			var memory = new ConfigMemory(new Dictionary<string, object> { { "s", new Dictionary<string, object> { { "rows", rows } } } });
			// Both \r\n and a lone \r split the list.
			memory.WriteString("/s", "lines", "a\r\nb\rc");

			Assert.Equal(new[] { "a", "b", "c" }, memory.ReadStringList("/s", "lines"));
			Assert.Empty(memory.ReadStringList("/s", "missing"));
			// The hash list comes back as the same object that was stored. Sections are found with
			// or without the leading slash.
			Assert.Same(rows, memory.ReadHashList("s", "rows"));
			// A plain string value is no hash list, so the result is empty.
			Assert.Empty(memory.ReadHashList("s", "lines"));
		}

		[Fact]
		public void FactoryGivesNullForUnknownAdapterOrNoFilename()
		{
			Assert.Null(Config.factory("json", new Dictionary<string, object> { { "filename", "x.json" } }));
			Assert.Null(Config.factory("xml", new Dictionary<string, object>()));
			// An empty filename counts the same as none.
			Assert.Null(Config.factory("ini", new Dictionary<string, object> { { "filename", "" } }));
		}
	}
}
