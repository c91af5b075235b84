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
		public static Config Reset()
		{
			File.Delete(Path.Combine(Common.UserDirectory, Common.DefaultConfigName));
			return Common.GetUserConfig();
		}

		/// <summary>
		/// Fresh settings with the window placed clear of the capture box's start at the top-left.
		/// </summary>
		public static Config Away()
		{
			Config config = Reset();
			config.WriteInteger("/Window/Position", "Left", 300);
			config.WriteInteger("/Window/Position", "Top", 300);
			return config;
		}

		public static Main Open(Config config)
		{
			config.Save();
			Main form = new Main();
			form.Show();
			Application.DoEvents();
			return form;
		}

		public static string Saved(string section, string key)
		{
			return Common.GetUserConfig().ReadString(section, key, null);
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

		public static Color Pixel(Form form, int x, int y)
		{
			return ((Bitmap)View(form).Image).GetPixel(x, y);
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
			Application.DoEvents();
			return patch;
		}

		/// <summary>
		/// Answers the next modal dialog once it shows, from inside its own message loop.
		/// </summary>
		public static void Answer(Action<Form> answer)
		{
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form open in Application.OpenForms)
				{
					if (open.Modal && open.Visible)
					{
						timer.Dispose();
						answer(open);
						return;
					}
				}
			};
			timer.Start();
		}

		/// <summary>
		/// Mono's X11 clipboard serves no image back, not even to this process, so what
		/// Clipboard.SetImage stored is read from Mono's own clipboard store.
		/// </summary>
		public static Bitmap ClipboardImage()
		{
			Image image = Clipboard.GetImage();
			if (image == null)
			{
				object store = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUIX11")
					.GetField("Clipboard", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
				image = (Image)store.GetType().GetMethod("GetImage").Invoke(store, null);
			}
			return (Bitmap)image;
		}

		/// <summary>
		/// Runs the message loop until the condition holds or ten seconds pass.
		/// </summary>
		public static bool Wait(Func<bool> condition)
		{
			DateTime end = DateTime.Now.AddSeconds(10);
			while (!condition() && DateTime.Now < end)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			return condition();
		}
	}
}
