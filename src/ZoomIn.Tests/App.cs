using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Com.Syranex;
using Xunit;

// The tests drive one display and one settings file, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZoomIn.Tests
{
	/// <summary>
	/// Test helper: a fresh settings file, the real Main form shown, and its parts found by name
	/// through the form's own Windows Forms surface.
	/// </summary>
	static class App
	{
		public static string ConfigPath
		{
			get { return Path.Combine(Common.UserDirectory, Common.DefaultConfigName); }
		}

		public static Config Reset()
		{
			File.Delete(ConfigPath);
			return Common.GetUserConfig();
		}

		public static Main Open()
		{
			Main form = new Main();
			form.Show();
			Application.DoEvents();
			return form;
		}

		/// <summary>
		/// Mono's Items.Find does not look into drop-downs, so the menus are searched here.
		/// </summary>
		public static ToolStripMenuItem Menu(Form form, string name)
		{
			foreach (ToolStripMenuItem top in form.MainMenuStrip.Items)
			{
				if (top.DropDownItems[name] != null) return (ToolStripMenuItem)top.DropDownItems[name];
			}
			return null;
		}

		public static ToolStripItem Bar(Form form, string name)
		{
			return ((StatusStrip)form.Controls["barMain"]).Items[name];
		}

		public static PictureBox View(Form form)
		{
			return (PictureBox)form.Controls["boxCopy"];
		}
	}
}
