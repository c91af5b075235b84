/*
 * Drives the 表示 menu on a fresh window and checks each choice's check mark, its effect on the
 * captured view and the saved setting.
 */
using System.Drawing;
using Xunit;

namespace ZoomIn.Tests
{
	/// <summary>
	/// The 表示 menu: zoom, ruler, grid and refresh.
	/// </summary>
	public class ViewTest
	{
		[Fact]
		public void ZoomChecksOnlyChosenItemResizesBoxAndIsSaved()
		{
			using (var form = App.Open(App.Away()))
			{
				App.Menu(form, "mnuViewZoom8").PerformClick();

				// The zoom items act as one choice, so picking 8 clears the others.
				foreach (var name in new[] { "mnuViewZoom1", "mnuViewZoom2", "mnuViewZoom4", "mnuViewZoom16" })
				{
					Assert.False(App.Menu(form, name).Checked);
				}
				Assert.True(App.Menu(form, "mnuViewZoom8").Checked);
				Assert.Equal("8倍", App.Bar(form, "barZoom").Text);
				var view = App.View(form);
				// For a view 300 wide: (280 + 7) / 8 + 1 = 36 source pixels, and 36 * 8 + 20 =
				// 308.
				Assert.Equal(((view.Width - 20 + 7) / 8 + 1) * 8 + 20, view.Image.Width);
				// Zoom 8 is saved as its power of two, 3.
				Assert.Equal("3", App.Saved("/Option", "Zoom"));
			}
		}

		[Fact]
		public void RulerToggleHidesRulerAndIsSaved()
		{
			using (var patch = App.Patch(Color.Red, new Rectangle(0, 0, 100, 100)))
			using (var form = App.Open(App.Away()))
			{
				// View (10, 10) lies in the ruler, drawn in the Info colour.
				Assert.Equal(SystemColors.Info.ToArgb(), App.Pixel(form, 10, 10).ToArgb());
				App.Menu(form, "mnuViewRuler").PerformClick();

				Assert.False(App.Menu(form, "mnuViewRuler").Checked);
				Assert.Equal(App.View(form).Width + 1, App.View(form).Image.Width);
				// Without the ruler, view (10, 10) is source (10, 10), inside the red patch.
				Assert.Equal(Color.Red.ToArgb(), App.Pixel(form, 10, 10).ToArgb());
				Assert.Equal("False", App.Saved("/Option", "Ruler"));
			}
		}

		[Fact]
		public void GridToggleAtZoom8RemovesLinesAndIsSaved()
		{
			var config = App.Away();
			// 3 stands for zoom 8.
			config.WriteInteger("/Option", "Zoom", 3);
			using (var patch = App.Patch(Color.Red, new Rectangle(0, 0, 100, 100)))
			using (var form = App.Open(config))
			{
				// Column 27 is the line after the first source pixel: ruler + 8 - 1.
				Assert.NotEqual(Color.Red.ToArgb(), App.Pixel(form, 27, 40).ToArgb());
				App.Menu(form, "mnuViewGrid").PerformClick();

				Assert.False(App.Menu(form, "mnuViewGrid").Checked);
				// Without the grid, column 27 is the last of source column 0's eight view columns,
				// so it shows red.
				Assert.Equal(Color.Red.ToArgb(), App.Pixel(form, 27, 40).ToArgb());
				Assert.Equal("False", App.Saved("/Option", "Grid"));
			}
		}

		[Fact]
		public void RefreshCapturesAgainAtOnce()
		{
			using (var form = App.Open(App.Away()))
			{
				// The patch appears after the form's first capture, so view (30, 30), which is
				// source (10, 10), is not yet blue.
				using (var patch = App.Patch(Color.Blue, new Rectangle(0, 0, 100, 100)))
				{
					Assert.NotEqual(Color.Blue.ToArgb(), App.Pixel(form, 30, 30).ToArgb());
					App.Menu(form, "mnuViewRef").PerformClick();

					Assert.Equal(Color.Blue.ToArgb(), App.Pixel(form, 30, 30).ToArgb());
				}
			}
		}
	}
}
