/*
 * Paints a one-pixel black frame on a borderless form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZoomIn
{
	public partial class Box : Form
	{
		public Box()
		{
			InitializeComponent();
		}

		private void Box_Load(object sender, EventArgs e)
		{
		}

		private void Box_Paint(object sender, PaintEventArgs e)
		{ 
			Graphics graphics = e.Graphics;
			// Border.
			Rectangle rect = new Rectangle(
				ClientRectangle.X,
				ClientRectangle.Y,
				ClientRectangle.Width - 1,
				ClientRectangle.Height - 1
			);
			graphics.DrawRectangle(Pens.Black, rect);
		}
	}
}
