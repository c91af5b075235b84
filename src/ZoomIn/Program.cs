/*
 * Starts the Windows Forms application with visual styles and runs the Main form until it closes.
 */
using System;
using System.Windows.Forms;

namespace ZoomIn
{
	static class Program
	{
		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new Main());
		}
	}
}
