using System.Drawing;
using Xunit;

namespace ZoomIn.Tests
{
	public class StartTest
	{
		[Fact]
		public void StartReadsSettingsAndShowsZoomedView()
		{
			var config = App.Reset();
			config.WriteInteger("/Window/Position", "Left", 40);
			config.WriteInteger("/Window/Size", "Width", 400);
			config.WriteInteger("/Option", "Zoom", 2);
			config.Save();

			using (var form = App.Open())
			{
				Assert.Equal(new Point(40, 20), form.Location);
				Assert.Equal(new Size(400, 180), form.Size);
				Assert.Equal("4倍", App.Bar(form, "barZoom").Text);
				Assert.True(App.Menu(form, "mnuViewZoom4").Checked);
				Assert.True(App.Menu(form, "mnuViewRuler").Checked);
				var view = App.View(form);
				// Box width ceil((view - ruler) / 4) + 1 source pixels, four view pixels each, plus the ruler.
				int box = (view.Width - 20 + 3) / 4 + 1;
				Assert.Equal(box * 4 + 20, view.Image.Width);
			}
		}
	}
}
