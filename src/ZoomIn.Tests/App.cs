using System;
using System.Drawing;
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

		/// <summary>
		/// Raises a mouse event on the control, as the message loop does for a real one.
		/// </summary>
		public static void Mouse(Control control, string name, int x, int y)
		{
			typeof(Control).GetMethod("OnMouse" + name, BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
		}

		/// <summary>
		/// Sends a key press through the form's own key handling.
		/// </summary>
		public static void Key(Form form, Keys key)
		{
			Message msg = Message.Create(form.Handle, 0x100, (IntPtr)key, IntPtr.Zero);
			form.PreProcessMessage(ref msg);
		}

		/// <summary>
		/// A plain window of one colour on the screen, for the captures to see.
		/// </summary>
		public static Form Patch(Color color, Rectangle bounds)
		{
			Form patch = new Form();
			patch.FormBorderStyle = FormBorderStyle.None;
			patch.StartPosition = FormStartPosition.Manual;
			patch.BackColor = color;
			patch.Bounds = bounds;
			patch.Show();
			patch.Bounds = bounds;
			Application.DoEvents();
			return patch;
		}
	}
}
