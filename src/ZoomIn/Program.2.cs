using System;
using System.Windows.Forms;

namespace ZoomIn
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			// SetCompatibleTextRenderingDefault must run before any window is created, or it
			// throws.
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new Main());
		}
	}
}
