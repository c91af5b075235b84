/*
 * Tests the file menu's copy, delayed copy and save as on a fresh window placed away from the
 * capture box, which starts at the screen's top-left at zoom 1. Each test shows a one-colour patch
 * over screen (0, 0) to (99, 99), then checks the result's size against Capture and its pixel (10,
 * 10) against the patch colour.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace ZoomIn.Tests
{
	/// <summary>
	/// The ファイル menu: copy, delayed copy and save as, each of the raw, unzoomed capture.
	/// </summary>
	public class FileTest
	{
		/// <summary>
		/// For a view 300 wide the capture is 300 - 20 + 1 = 281 source pixels across.
		/// </summary>
		static Size Capture(Main form)
		{
			// Zoom 1 with the ruler: the box is the view less the ruler, plus one pixel.
			var view = App.View(form);
			return new Size(view.Width - 20 + 1, view.Height - 20 + 1);
		}

		[Fact]
		public void CopyPutsRawCaptureOnClipboard()
		{
			using (var patch = App.Patch(Color.Green, new Rectangle(0, 0, 100, 100)))
			using (var form = App.Open(App.Away()))
			{
				App.Menu(form, "mnuFileCopy").PerformClick();

				var image = App.ClipboardImage();
				Assert.Equal(Capture(form), image.Size);
				Assert.Equal(Color.Green.ToArgb(), image.GetPixel(10, 10).ToArgb());
			}
		}

		[Fact]
		public void DelayedCopyCountsDownThenCapturesAndCopies()
		{
			var config = App.Away();
			config.WriteInteger("/Option", "Delay", 1);
			using (var form = App.Open(config))
			{
				App.Menu(form, "mnuFileCopyDelay").PerformClick();
				// Right after the click the bar shows the one second still to wait, before any
				// capture.
				Assert.Equal("1秒", App.Bar(form, "barDelay").Text);

				// The patch appears only after the click, so yellow in the copy shows the capture
				// waited for the delay.
				using (var patch = App.Patch(Color.Yellow, new Rectangle(0, 0, 100, 100)))
				{
					// Wait pumps messages for up to ten seconds until the bar reports the copy as
					// done.
					Assert.True(App.Wait(() => App.Bar(form, "barDelay").Text == "コピー完了"));
				}
				var image = App.ClipboardImage();
				Assert.Equal(Capture(form), image.Size);
				Assert.Equal(Color.Yellow.ToArgb(), image.GetPixel(10, 10).ToArgb());
			}
		}

		[Fact]
		public void SaveAsWrites24BitBmpOfCapture()
		{
			// A unique temporary path, deleted once the checks pass.
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bmp");
			using (var patch = App.Patch(Color.Cyan, new Rectangle(0, 0, 100, 100)))
			using (var form = App.Open(App.Away()))
			{
				// The answer is set up before the click, because the modal dialog blocks until the
				// timer fills in the path and accepts it.
				App.Answer(dialog =>
				{
					FileNameBox(dialog).Text = path;
					dialog.AcceptButton.PerformClick();
				});
				App.Menu(form, "mnuFileSaveAs").PerformClick();

				byte[] bytes = File.ReadAllBytes(path);
				Assert.Equal("BM", System.Text.Encoding.ASCII.GetString(bytes, 0, 2));
				// Bytes 28 and 29 of a BMP file hold its bits per pixel.
				Assert.Equal(24, BitConverter.ToInt16(bytes, 28));
				using (var image = new Bitmap(path))
				{
					Assert.Equal(Capture(form), image.Size);
					Assert.Equal(Color.Cyan.ToArgb(), image.GetPixel(10, 10).ToArgb());
				}
				File.Delete(path);
			}
		}

		/// <summary>
		/// The dialog's file name box: the one combo box that can be typed in.
		/// </summary>
		static ComboBox FileNameBox(Control parent)
		{
			// Only direct children are searched, and null comes back when none is an editable
			// combo box.
			foreach (Control control in parent.Controls)
			{
				if (control is ComboBox && ((ComboBox)control).DropDownStyle == ComboBoxStyle.DropDown) return (ComboBox)control;
			}
			return null;
		}
	}
}
