using System.Windows.Forms;

namespace ZoomIn
{
	public partial class Option : Form
	{
		/// <summary>
		/// The designer part sets up edtInterval and edtDelay, which Main reads and writes
		/// directly.
		/// </summary>
		public Option()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}
	}
}
