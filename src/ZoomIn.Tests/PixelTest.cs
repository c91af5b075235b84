/*
 * Checks the status bar readout and the view menu's colour copies for the pixel under the cursor,
 * over a patch of one known colour at the screen's top-left.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace ZoomIn.Tests
{
	/// <summary>
	/// The pixel under the cursor: shown on hover, and copied from the view's menu.
	/// </summary>
	public class PixelTest
	{
		/// <summary>
		/// Decimal 18, 52 and 86 are hex 12, 34 and 56, so the hex text reads #123456.
		/// </summary>
		static readonly Color Colour = Color.FromArgb(18, 52, 86);

		static void Hover(Main form)
		{
			// Zoom 1 with the ruler: view point (30, 40) is source pixel (10, 20).
			App.Mouse(App.View(form), "Move", 30, 40);
		}

		[Fact]
		public void HoverShowsPositionAndColour()
		{
			using (var patch = App.Patch(Colour, new Rectangle(0, 0, 100, 100)))
			using (var form = App.Open(App.Away()))
			{
				Hover(form);

				// Position fields are padded to four characters and colour fields to three, each
				// joined by a space.
				Assert.Equal("  10   20", App.Bar(form, "barPosition").Text);
				Assert.Equal(" 18  52  86", App.Bar(form, "barColor10").Text);
				Assert.Equal("#123456", App.Bar(form, "barColor16").Text);
			}
		}

		[Fact]
		public void ColourCopiesPutDecimalHexAndBothOnClipboard()
		{
			using (var patch = App.Patch(Colour, new Rectangle(0, 0, 100, 100)))
			using (var form = App.Open(App.Away()))
			{
				Hover(form);
				var menu = App.View(form).ContextMenuStrip.Items;

				menu["mnuBoxCopy10"].PerformClick();
				// The clipboard texts carry no padding, and both puts the decimal line, a newline,
				// then the hex.
				Assert.Equal("18 52 86", Clipboard.GetText());
				menu["mnuBoxCopy16"].PerformClick();
				Assert.Equal("#123456", Clipboard.GetText());
				menu["mnuBoxCopyBoth"].PerformClick();
				Assert.Equal("18 52 86" + Environment.NewLine + "#123456", Clipboard.GetText());
			}
		}
	}
}
