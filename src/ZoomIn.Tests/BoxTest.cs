/*
 * Exercises the capture box of the Main form opened through App.Away, at zoom 1 with the 20-pixel
 * ruler and the box starting at the screen's top-left, each test choosing its own capture
 * interval. Arrow keys move the box, and a drag on the view shows a Box form over the screen until
 * release.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ZoomIn.Tests
{
	/// <summary>
	/// The capture box: moved by the arrow keys and by a drag on the view.
	/// </summary>
	public class BoxTest
	{
		/// <summary>
		/// The interval is written before App.Open, which saves the settings that the new form
		/// reads at start.
		/// </summary>
		static Main OpenAway(int interval)
		{
			var config = App.Away();
			config.WriteInteger("/Option", "Interval", interval);
			return App.Open(config);
		}

		[Fact]
		public void ArrowsAtScreenEdgeCaptureOffScreenPartBlack()
		{
			using (var patch = App.Patch(Color.White, new Rectangle(0, 0, 100, 100)))
			using (var form = OpenAway(100))
			{
				// Each key moves the box one pixel, from (0, 0) to (-1, -1).
				App.Key(form, Keys.Left);
				App.Key(form, Keys.Up);

				// The box is at (-1, -1): its first column and first row lie off the screen.
				Assert.Equal(Color.Black.ToArgb(), App.Pixel(form, 20, 30).ToArgb());
				Assert.Equal(Color.Black.ToArgb(), App.Pixel(form, 30, 20).ToArgb());
				// View column 20 is source column 0, which is screen x -1, and view (21, 21) is
				// screen (0, 0), inside the white patch.
				Assert.Equal(Color.White.ToArgb(), App.Pixel(form, 21, 21).ToArgb());
			}
		}

		[Fact]
		public void DragReleasedFarOutsideViewKeepsRunning()
		{
			using (var form = OpenAway(0))
			{
				var view = App.View(form);
				App.Mouse(view, "Down", 50, 50);
				App.Mouse(view, "Move", 3000, 3000);
				App.Mouse(view, "Up", 3000, 3000);
				App.Mouse(view, "Move", 3000, 3000);

				Assert.NotNull(view.Image);
			}
		}

		[Fact]
		public void DragShowsBoxHoldsCapturesWithinIntervalAndShowsScreenAfterRelease()
		{
			// An interval of 60000 keeps a timed capture from replacing the view's image while the
			// test runs.
			using (var patch = App.Patch(Color.Red, new Rectangle(700, 100, 300, 300)))
			using (var form = OpenAway(60000))
			{
				var view = App.View(form);
				var before = view.Image;
				Point target = view.PointToClient(new Point(850, 250));
				App.Mouse(view, "Down", 50, 50);
				App.Mouse(view, "Move", target.X, target.Y);

				// The box is centred on the cursor's screen point, so its top-left lies half its
				// size up and left of (850, 250).
				var box = Application.OpenForms.OfType<Box>().Single(shown => shown.Visible);
				Assert.Equal(new Point(850 - box.Width / 2, 250 - box.Height / 2), box.Location);
				Assert.Same(before, view.Image);

				// Release hides the box and captures around (850, 250), the centre of the red
				// patch.
				App.Mouse(view, "Up", target.X, target.Y);
				Assert.False(box.Visible);
				// The view's image that a capture replaces is released.
				Assert.Throws<ArgumentException>(() => before.Width);
				var image = (Bitmap)view.Image;
				Assert.Equal(Color.Red.ToArgb(), image.GetPixel(image.Width / 2, image.Height / 2).ToArgb());
			}
		}
	}
}
