/*
 * Starts the Main form from settings, closes and reopens it, and resizes it, checking bounds,
 * menus, status bar and the captured image's width.
 */
using System.Drawing;
using System.Windows.Forms;
using Com.Syranex;
using Xunit;

namespace ZoomIn.Tests
{
	/// <summary>
	/// The window: start, close and start again, and resize.
	/// </summary>
	public class StartTest
	{
		[Fact]
		public void StartReadsSettingsAndShowsZoomedView()
		{
			var config = App.Reset();
			config.WriteInteger("/Window/Position", "Left", 40);
			// Zoom is stored as a power of two, so 2 means four times.
			config.WriteInteger("/Option", "Zoom", 2);

			using (var form = App.Open(config))
			{
				Assert.Equal(new Rectangle(40, 20, 320, 180), form.Bounds);
				Assert.Equal("4倍", App.Bar(form, "barZoom").Text);
				Assert.True(App.Menu(form, "mnuViewZoom4").Checked);
				Assert.True(App.Menu(form, "mnuViewRuler").Checked);
				Assert.True(App.Menu(form, "mnuViewGrid").Checked);
				var view = App.View(form);
				// Box width ceil((view - ruler) / 4) + 1 source pixels, four view pixels each, plus the ruler.
				int box = (view.Width - 20 + 3) / 4 + 1;
				// For a view 300 wide: (280 + 3) / 4 + 1 = 71 source pixels, and 71 * 4 + 20 =
				// 304.
				Assert.Equal(box * 4 + 20, view.Image.Width);
			}
		}

		[Fact]
		public void CloseSavesPlaceAndSizeForNextStart()
		{
			using (var form = App.Open(App.Reset()))
			{
				form.Bounds = new Rectangle(120, 130, 360, 200);
				App.Menu(form, "mnuFileClose").PerformClick();
			}
			// The second form reads the file that closing through the menu wrote.
			using (var form = App.Open(Common.GetUserConfig()))
			{
				Assert.Equal(new Rectangle(120, 130, 360, 200), form.Bounds);
			}
		}

		[Fact]
		public void ResizeCapturesAtNewSize()
		{
			using (var form = App.Open(App.Away()))
			{
				form.Width += 100;
				Application.DoEvents();

				var view = App.View(form);
				Assert.Equal(420, form.Width);
				// At zoom 1 with the ruler the image is 20 + (view - 20 + 1) pixels, which is view
				// + 1.
				Assert.Equal(view.Width + 1, view.Image.Width);
			}
		}
	}
}
