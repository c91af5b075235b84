/*
 * Shows a magnified live copy of a screen rectangle with optional pixel rulers and grid, and
 * reports the source position and color under the cursor. The rectangle is held by box; dragging
 * in the picture area or pressing arrow keys moves it. CaptureBox copies the screen pixels under
 * box into bufbmp, then draws a zoomed copy plus rulers into a new image for boxCopy. SetBoxSize
 * must run before CaptureBox whenever zoom, ruler or the window size changes, since the box size
 * is derived from them. The options are read from the user config in Main_Load and written back
 * when changed, and bufbmp's raw pixels feed clipboard copy, delayed copy and BMP save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using Com.Syranex;

namespace ZoomIn
{
	public class Main : Form
	{
		#region Constants
		private const int INTERVAL =  100;	// カプチャ間隔 (msec) 
		private const int RULERSIZE = 20;	// 定規のサイズ (pixcel) 
		private const int DELAY    = 5;		// 遅れ時間 (s) 
		#endregion
		
		#region Designer Declarations
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox boxCopy;
		private System.Windows.Forms.MenuStrip mnuMain;
		private System.Windows.Forms.ToolStripMenuItem mnuFile;
		private System.Windows.Forms.ToolStripMenuItem mnuFileClose;
		private System.Windows.Forms.ToolStripMenuItem mnuView;
		private System.Windows.Forms.ToolStripMenuItem mnuViewZoom1;
		private System.Windows.Forms.ToolStripMenuItem mnuViewZoom2;
		private System.Windows.Forms.ToolStripMenuItem mnuViewZoom4;
		private System.Windows.Forms.ToolStripMenuItem mnuViewZoom8;
		private System.Windows.Forms.ToolStripMenuItem mnuViewZoom16;
		private System.Windows.Forms.ToolStripSeparator mnuViewSp2;
		private System.Windows.Forms.ToolStripMenuItem mnuViewRef;
		private System.Windows.Forms.ToolStripMenuItem mnuViewGrid;
		private System.Windows.Forms.ToolStripSeparator mnuViewSp1;
		private System.Windows.Forms.StatusStrip barMain;
		private System.Windows.Forms.ToolStripStatusLabel barZoom;
		private System.Windows.Forms.ToolStripStatusLabel barColor10;
		private System.Windows.Forms.ToolStripStatusLabel barColor16;
		private System.Windows.Forms.ToolStripStatusLabel barPosition;
		private System.Windows.Forms.ContextMenuStrip mnuBox;
		private System.Windows.Forms.ToolStripMenuItem mnuTool;
		private System.Windows.Forms.ToolStripMenuItem mnuBoxCopy10;
		private System.Windows.Forms.ToolStripMenuItem mnuBoxCopy16;
		private System.Windows.Forms.ToolStripMenuItem mnuFileCopy;
		private System.Windows.Forms.ToolStripMenuItem mnuFileCopyDelay;
		private System.Windows.Forms.ToolStripSeparator mnuFileSp1;
		private System.Windows.Forms.ToolStripMenuItem mnuFileSaveAs;
		private System.Windows.Forms.ToolStripSeparator mnuFileSp2;
		private System.Windows.Forms.ToolStripMenuItem mnuToolOption;
		private System.Windows.Forms.ToolStripMenuItem mnuBoxCopyBoth;
		private System.Windows.Forms.ToolStripSeparator mnuBoxSp1;
		private System.Windows.Forms.SaveFileDialog dlgSave;
		private System.Windows.Forms.Timer tmrDelay;
		private System.Windows.Forms.ToolStripStatusLabel barDelay;
		private System.Windows.Forms.ToolStripMenuItem mnuViewRuler;
		#endregion
		
		#region Declarations
		/// <summary>
		/// Screen rectangle being magnified; its Bounds decide what CaptureBox copies, and it is
		/// shown only while the left button drags.
		/// </summary>
		private Box box;
		private long lastCapture;	// 監視カメラが最後に記録した時間 
		private int interval;		// 監視カメラが記録する間隔 (msec) 
		private int zoom;			// 表示倍率 (1～16 n倍) 
		private int ruler;			// ルーラーサイズ (pixcel) 
		private bool grid;			// グリッド表示 
		private int delay;			// ディレイコピー遅れ時間 (sec)
		private System.Drawing.Bitmap bufbmp;
		/// <summary>
		/// Zoom menu items in menu order; the saved Zoom option is an index into this array, not
		/// the factor itself.
		/// </summary>
		private ToolStripMenuItem[] zooms;
		#endregion
		
		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
		
		#region InitializeComponent
		/// <summary>
		/// Wires every handler except Resize, which Main_Load attaches last. Each zoom item's Tag
		/// holds its factor as text and its ToolTipText the status bar label.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
			this.mnuMain = new System.Windows.Forms.MenuStrip();
			this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFileSp1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuFileSp2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuFileClose = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuView = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuViewRuler = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuViewGrid = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuViewSp1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuViewZoom1 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuViewZoom2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuViewZoom4 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuViewZoom8 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuViewZoom16 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuViewSp2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuTool = new System.Windows.Forms.ToolStripMenuItem();
			this.barMain = new System.Windows.Forms.StatusStrip();
			this.barZoom = new System.Windows.Forms.ToolStripStatusLabel();
			this.barPosition = new System.Windows.Forms.ToolStripStatusLabel();
			this.barColor10 = new System.Windows.Forms.ToolStripStatusLabel();
			this.barColor16 = new System.Windows.Forms.ToolStripStatusLabel();
			this.barDelay = new System.Windows.Forms.ToolStripStatusLabel();
			this.mnuBox = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuBoxSp1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuBoxCopyBoth = new System.Windows.Forms.ToolStripMenuItem();
			this.dlgSave = new System.Windows.Forms.SaveFileDialog();
			this.tmrDelay = new System.Windows.Forms.Timer(this.components);
			this.boxCopy = new System.Windows.Forms.PictureBox();
			this.mnuFileCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFileCopyDelay = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuViewRef = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuToolOption = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuBoxCopy10 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuBoxCopy16 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuMain.SuspendLayout();
			this.barMain.SuspendLayout();
			this.mnuBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.boxCopy)).BeginInit();
			this.SuspendLayout();
			// 
			// mnuMain
			// 
			this.mnuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnuFile,
				this.mnuView,
				this.mnuTool});
			this.mnuMain.Location = new System.Drawing.Point(0, 0);
			this.mnuMain.Name = "mnuMain";
			this.mnuMain.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.mnuMain.Size = new System.Drawing.Size(424, 24);
			this.mnuMain.TabIndex = 1;
			this.mnuMain.Text = "メニュー";
			// 
			// mnuFile
			// 
			this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnuFileCopy,
				this.mnuFileCopyDelay,
				this.mnuFileSp1,
				this.mnuFileSaveAs,
				this.mnuFileSp2,
				this.mnuFileClose});
			this.mnuFile.Name = "mnuFile";
			this.mnuFile.Size = new System.Drawing.Size(66, 20);
			this.mnuFile.Text = "ファイル(&F)";
			// 
			// mnuFileSp1
			// 
			this.mnuFileSp1.Name = "mnuFileSp1";
			this.mnuFileSp1.Size = new System.Drawing.Size(177, 6);
			// 
			// mnuFileSp2
			// 
			this.mnuFileSp2.Name = "mnuFileSp2";
			this.mnuFileSp2.Size = new System.Drawing.Size(177, 6);
			// 
			// mnuFileClose
			// 
			this.mnuFileClose.Name = "mnuFileClose";
			this.mnuFileClose.Size = new System.Drawing.Size(180, 22);
			this.mnuFileClose.Text = "閉じる(&C)";
			this.mnuFileClose.Click += new System.EventHandler(this.mnuFileClose_Click);
			// 
			// mnuView
			// 
			this.mnuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnuViewRuler,
				this.mnuViewGrid,
				this.mnuViewSp1,
				this.mnuViewZoom1,
				this.mnuViewZoom2,
				this.mnuViewZoom4,
				this.mnuViewZoom8,
				this.mnuViewZoom16,
				this.mnuViewSp2,
				this.mnuViewRef});
			this.mnuView.Name = "mnuView";
			this.mnuView.Size = new System.Drawing.Size(57, 20);
			this.mnuView.Text = "表示(&V)";
			// 
			// mnuViewRuler
			// 
			this.mnuViewRuler.Name = "mnuViewRuler";
			this.mnuViewRuler.Size = new System.Drawing.Size(177, 22);
			this.mnuViewRuler.Text = "ルーラー表示(&U)";
			this.mnuViewRuler.Click += new System.EventHandler(this.mnuViewRuler_Click);
			// 
			// mnuViewGrid
			// 
			this.mnuViewGrid.Name = "mnuViewGrid";
			this.mnuViewGrid.Size = new System.Drawing.Size(177, 22);
			this.mnuViewGrid.Text = "グリッド表示(&G)";
			this.mnuViewGrid.Click += new System.EventHandler(this.mnuViewGrid_Click);
			// 
			// mnuViewSp1
			// 
			this.mnuViewSp1.Name = "mnuViewSp1";
			this.mnuViewSp1.Size = new System.Drawing.Size(174, 6);
			// 
			// mnuViewZoom1
			// 
			this.mnuViewZoom1.Name = "mnuViewZoom1";
			this.mnuViewZoom1.Size = new System.Drawing.Size(177, 22);
			this.mnuViewZoom1.Tag = "1";
			this.mnuViewZoom1.Text = "等倍(&1)";
			this.mnuViewZoom1.ToolTipText = "等倍";
			this.mnuViewZoom1.Click += new System.EventHandler(this.mnuViewZoom_Click);
			// 
			// mnuViewZoom2
			// 
			this.mnuViewZoom2.Name = "mnuViewZoom2";
			this.mnuViewZoom2.Size = new System.Drawing.Size(177, 22);
			this.mnuViewZoom2.Tag = "2";
			this.mnuViewZoom2.Text = "2倍(&2)";
			this.mnuViewZoom2.ToolTipText = "2倍";
			this.mnuViewZoom2.Click += new System.EventHandler(this.mnuViewZoom_Click);
			// 
			// mnuViewZoom4
			// 
			this.mnuViewZoom4.Name = "mnuViewZoom4";
			this.mnuViewZoom4.Size = new System.Drawing.Size(177, 22);
			this.mnuViewZoom4.Tag = "4";
			this.mnuViewZoom4.Text = "4倍(&4)";
			this.mnuViewZoom4.ToolTipText = "4倍";
			this.mnuViewZoom4.Click += new System.EventHandler(this.mnuViewZoom_Click);
			// 
			// mnuViewZoom8
			// 
			this.mnuViewZoom8.Name = "mnuViewZoom8";
			this.mnuViewZoom8.Size = new System.Drawing.Size(177, 22);
			this.mnuViewZoom8.Tag = "8";
			this.mnuViewZoom8.Text = "8倍(&8)";
			this.mnuViewZoom8.ToolTipText = "8倍";
			this.mnuViewZoom8.Click += new System.EventHandler(this.mnuViewZoom_Click);
			// 
			// mnuViewZoom16
			// 
			this.mnuViewZoom16.Name = "mnuViewZoom16";
			this.mnuViewZoom16.Size = new System.Drawing.Size(177, 22);
			this.mnuViewZoom16.Tag = "16";
			this.mnuViewZoom16.Text = "16倍(&6)";
			this.mnuViewZoom16.ToolTipText = "16倍";
			this.mnuViewZoom16.Click += new System.EventHandler(this.mnuViewZoom_Click);
			// 
			// mnuViewSp2
			// 
			this.mnuViewSp2.Name = "mnuViewSp2";
			this.mnuViewSp2.Size = new System.Drawing.Size(174, 6);
			// 
			// mnuTool
			// 
			this.mnuTool.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnuToolOption});
			this.mnuTool.Name = "mnuTool";
			this.mnuTool.Size = new System.Drawing.Size(61, 20);
			this.mnuTool.Text = "ツール(&T)";
			// 
			// barMain
			// 
			this.barMain.AutoSize = false;
			this.barMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.barZoom,
				this.barPosition,
				this.barColor10,
				this.barColor16,
				this.barDelay});
			this.barMain.Location = new System.Drawing.Point(0, 263);
			this.barMain.Name = "barMain";
			this.barMain.Size = new System.Drawing.Size(424, 23);
			this.barMain.TabIndex = 2;
			this.barMain.Text = "ステータスバー";
			// 
			// barZoom
			// 
			this.barZoom.AutoSize = false;
			this.barZoom.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
			this.barZoom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.barZoom.Name = "barZoom";
			this.barZoom.Size = new System.Drawing.Size(48, 18);
			this.barZoom.Text = "等倍";
			// 
			// barPosition
			// 
			this.barPosition.AutoSize = false;
			this.barPosition.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
			this.barPosition.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.barPosition.Name = "barPosition";
			this.barPosition.Size = new System.Drawing.Size(72, 18);
			this.barPosition.Text = "1024 1024";
			// 
			// barColor10
			// 
			this.barColor10.AutoSize = false;
			this.barColor10.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
			this.barColor10.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.barColor10.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.barColor10.Name = "barColor10";
			this.barColor10.Size = new System.Drawing.Size(88, 18);
			this.barColor10.Text = "255 255 255";
			// 
			// barColor16
			// 
			this.barColor16.AutoSize = false;
			this.barColor16.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
			this.barColor16.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.barColor16.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.barColor16.Name = "barColor16";
			this.barColor16.Size = new System.Drawing.Size(68, 18);
			this.barColor16.Text = "#FFFFFF";
			// 
			// barDelay
			// 
			this.barDelay.Name = "barDelay";
			this.barDelay.Size = new System.Drawing.Size(0, 18);
			// 
			// mnuBox
			// 
			this.mnuBox.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnuBoxCopy10,
				this.mnuBoxCopy16,
				this.mnuBoxSp1,
				this.mnuBoxCopyBoth});
			this.mnuBox.Name = "mnuBox";
			this.mnuBox.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.mnuBox.Size = new System.Drawing.Size(174, 98);
			// 
			// mnuBoxSp1
			// 
			this.mnuBoxSp1.Name = "mnuBoxSp1";
			this.mnuBoxSp1.Size = new System.Drawing.Size(170, 6);
			// 
			// mnuBoxCopyBoth
			// 
			this.mnuBoxCopyBoth.Image = global::ZoomIn.Properties.Resources.page_copy;
			this.mnuBoxCopyBoth.Name = "mnuBoxCopyBoth";
			this.mnuBoxCopyBoth.Size = new System.Drawing.Size(173, 22);
			this.mnuBoxCopyBoth.Text = "RGB両値コピー(&B)";
			this.mnuBoxCopyBoth.Click += new System.EventHandler(this.mnuBoxCopyBoth_Click);
			// 
			// dlgSave
			// 
			this.dlgSave.DefaultExt = "bmp";
			this.dlgSave.Filter = "ビットマップ(*.bmp)|*.bmp";
			// 
			// tmrDelay
			// 
			this.tmrDelay.Interval = 200;
			this.tmrDelay.Tick += new System.EventHandler(this.tmrDelay_Tick);
			// 
			// boxCopy
			// 
			this.boxCopy.BackColor = System.Drawing.Color.White;
			this.boxCopy.ContextMenuStrip = this.mnuBox;
			this.boxCopy.Dock = System.Windows.Forms.DockStyle.Fill;
			this.boxCopy.Location = new System.Drawing.Point(0, 24);
			this.boxCopy.Name = "boxCopy";
			this.boxCopy.Size = new System.Drawing.Size(424, 239);
			this.boxCopy.TabIndex = 0;
			this.boxCopy.TabStop = false;
			this.boxCopy.MouseDown += new System.Windows.Forms.MouseEventHandler(this.boxCopy_MouseDown);
			this.boxCopy.MouseMove += new System.Windows.Forms.MouseEventHandler(this.boxCopy_MouseMove);
			this.boxCopy.MouseUp += new System.Windows.Forms.MouseEventHandler(this.boxCopy_MouseUp);
			// 
			// mnuFileCopy
			// 
			this.mnuFileCopy.Image = global::ZoomIn.Properties.Resources.picture_go;
			this.mnuFileCopy.Name = "mnuFileCopy";
			this.mnuFileCopy.Size = new System.Drawing.Size(180, 22);
			this.mnuFileCopy.Text = "コピー(&C)";
			this.mnuFileCopy.Click += new System.EventHandler(this.mnuFileCopy_Click);
			// 
			// mnuFileCopyDelay
			// 
			this.mnuFileCopyDelay.Image = global::ZoomIn.Properties.Resources.time_go;
			this.mnuFileCopyDelay.Name = "mnuFileCopyDelay";
			this.mnuFileCopyDelay.Size = new System.Drawing.Size(180, 22);
			this.mnuFileCopyDelay.Text = "ディレイコピー(&D)";
			this.mnuFileCopyDelay.Click += new System.EventHandler(this.mnuFileCopyDelay_Click);
			// 
			// mnuFileSaveAs
			// 
			this.mnuFileSaveAs.Image = global::ZoomIn.Properties.Resources.picture_save;
			this.mnuFileSaveAs.Name = "mnuFileSaveAs";
			this.mnuFileSaveAs.Size = new System.Drawing.Size(180, 22);
			this.mnuFileSaveAs.Text = "名前を付けて保存(&A)...";
			this.mnuFileSaveAs.Click += new System.EventHandler(this.mnuFileSaveAs_Click);
			// 
			// mnuViewRef
			// 
			this.mnuViewRef.Image = global::ZoomIn.Properties.Resources.arrow_refresh;
			this.mnuViewRef.Name = "mnuViewRef";
			this.mnuViewRef.Size = new System.Drawing.Size(177, 22);
			this.mnuViewRef.Text = "最新の情報に更新(&R)";
			this.mnuViewRef.Click += new System.EventHandler(this.mnuViewRef_Click);
			// 
			// mnuToolOption
			// 
			this.mnuToolOption.Image = global::ZoomIn.Properties.Resources.wrench;
			this.mnuToolOption.Name = "mnuToolOption";
			this.mnuToolOption.Size = new System.Drawing.Size(135, 22);
			this.mnuToolOption.Text = "オプション(&O)...";
			this.mnuToolOption.Click += new System.EventHandler(this.mnuToolOption_Click);
			// 
			// mnuBoxCopy10
			// 
			this.mnuBoxCopy10.Image = global::ZoomIn.Properties.Resources.copy10;
			this.mnuBoxCopy10.Name = "mnuBoxCopy10";
			this.mnuBoxCopy10.Size = new System.Drawing.Size(173, 22);
			this.mnuBoxCopy10.Text = "RGB10進数コピー(&D)";
			this.mnuBoxCopy10.Click += new System.EventHandler(this.mnuBoxCopy10_Click);
			// 
			// mnuBoxCopy16
			// 
			this.mnuBoxCopy16.Image = global::ZoomIn.Properties.Resources.copy16;
			this.mnuBoxCopy16.Name = "mnuBoxCopy16";
			this.mnuBoxCopy16.Size = new System.Drawing.Size(173, 22);
			this.mnuBoxCopy16.Text = "RGB16進数コピー(&H)";
			this.mnuBoxCopy16.Click += new System.EventHandler(this.mnuBoxCopy16_Click);
			// 
			// Main
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(424, 286);
			this.Controls.Add(this.boxCopy);
			this.Controls.Add(this.barMain);
			this.Controls.Add(this.mnuMain);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MainMenuStrip = this.mnuMain;
			this.Name = "Main";
			this.Text = "ZoomIn";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Main_FormClosed);
			this.Load += new System.EventHandler(this.Main_Load);
			this.mnuMain.ResumeLayout(false);
			this.mnuMain.PerformLayout();
			this.barMain.ResumeLayout(false);
			this.barMain.PerformLayout();
			this.mnuBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.boxCopy)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		
		#region Constructor
		public Main()
		{
			InitializeComponent();
		}
		#endregion
		
		#region Main_Load
		void Main_Load(object sender, EventArgs e)
		{
			// let's go cature! 
			box = new Box();
			
			// Clears the designer's sample texts, which only serve to size the labels.
			barZoom.Text = "";
			barPosition.Text = "";
			barColor10.Text = "";
			barColor16.Text = "";
			
			Config config = Common.GetUserConfig();
			
			Left = config.ReadInteger("/Window/Position", "Left", 20);
			Top = config.ReadInteger("/Window/Position", "Top", 20);
			Width = config.ReadInteger("/Window/Size", "Width", 320);
			Height = config.ReadInteger("/Window/Size", "Height", 180);
			if (config.ReadBool("/Window", "Maximized", false)) WindowState = FormWindowState.Maximized;
			
			zooms = new ToolStripMenuItem[]{
				mnuViewZoom1,
				mnuViewZoom2,
				mnuViewZoom4,
				mnuViewZoom8,
				mnuViewZoom16
			};
			grid = config.ReadBool("/Option", "Grid", true);
			mnuViewGrid.Checked = grid;
			// A stored index outside 0..4 makes zooms[selZoom] throw, and the catch falls back to
			// the first item, factor 1.
			try
			{
				int selZoom = config.ReadInteger("/Option", "Zoom", 0);
				zooms[selZoom].Checked = true;
				zoom = Convert.ToInt32(zooms[selZoom].Tag);
				barZoom.Text = zooms[selZoom].ToolTipText;
			}
			catch (Exception)
			{
				// when fail use default 
				zooms[0].Checked = true;
				zoom = Convert.ToInt32(zooms[0].Tag);
				barZoom.Text = zooms[0].ToolTipText;
			}
			interval = config.ReadInteger("/Option", "Interval", INTERVAL);
				
			// The ruler width is either RULERSIZE or 0, and every layout calculation adds or
			// subtracts it.
			if (config.ReadBool("/Option", "Ruler", true))
			{
				mnuViewRuler.Checked = true;
				ruler = RULERSIZE;
			}
			else
			{
				mnuViewRuler.Checked = false;
				ruler = 0;
			}
			
			delay = config.ReadInteger("/Option", "Delay", DELAY);

			// box 
			box.Location = new Point(0, 0);
			// Box size depends on zoom and ruler, so it is set only after both are loaded. Resize
			// is hooked only after this first capture, so the earlier Width and Height changes
			// never run SetBoxSize or CaptureBox before zoom and ruler exist.
			SetBoxSize();

			// capture! 
			CaptureBox(boxCopy, box);
		
			// when resized, capture 
			this.Resize += new EventHandler(Main_Resize);
		}
		#endregion
		
		#region Main_FormClosed
		void Main_FormClosed(object sender, FormClosedEventArgs e)
		{
			Config config = Common.GetUserConfig();
			
			// When maximized only the flag is written, so the last stored normal position and size
			// are kept for the next start.
			if (WindowState == FormWindowState.Maximized)
			{
				config.WriteBool("/Window", "Maximized", true);
			}
			else
			{
				config.WriteBool("/Window", "Maximized", false);
				config.WriteInteger("/Window/Position", "Left", this.Left);
				config.WriteInteger("/Window/Position", "Top", this.Top);
				config.WriteInteger("/Window/Size", "Width", this.Width);
				config.WriteInteger("/Window/Size", "Height", this.Height);
			}
			config.Save();
			
			// bufbmp holds the last raw capture; Main_Load makes one, so it is set by now.
			bufbmp.Dispose();
			box.Close();
		
		}
		#endregion
		
		#region boxCopy_MouseMove
		void boxCopy_MouseMove(object sender, MouseEventArgs e)
		{
			// Capture is true only between a left-button MouseDown and MouseUp, so this branch is
			// a drag.
			if (boxCopy.Capture)
			{
				// move box when left mouse dragged. 
				MoveBox(boxCopy, box, e);
			}
			else
			{
				// Maps the cursor to a source pixel: with ruler 20 and zoom 4, e.X 60 gives
				// (60-20)/4 = 10; inside the ruler, e.X 10 gives -2 and is clamped to 0.
				int x = (e.X - ruler) / zoom;
				if (x < 0) x = 0;
				int y = (e.Y - ruler) / zoom;
				if (y < 0) y = 0;
			
				barPosition.Text = string.Format("{0,4} {1,4}", x, y);
				
				// The color is read from the shown zoomed image at the cursor, so it is the color
				// drawn there; over the ruler strips or past the image the last color stays shown.
				if (e.X >= ruler && e.Y >= ruler && boxCopy.Image is Bitmap && e.X < boxCopy.Image.Width && e.Y < boxCopy.Image.Height)
				{
					Bitmap bmp = boxCopy.Image as Bitmap;
					Color color = bmp.GetPixel(e.X, e.Y);
				
					barColor10.Text = string.Format("{0,3} {1,3} {2,3}", color.R, color.G, color.B);
					// Hex form in upper case, e.g. R 255, G 128, B 0 gives #FF8000.
					barColor16.Text = "#" + color.R.ToString("x2").ToUpper() + color.G.ToString("x2").ToUpper() + color.B.ToString("x2").ToUpper();
				}
			}
		}
		#endregion
		
		#region boxCopy_MouseDown
		void boxCopy_MouseDown(object sender, MouseEventArgs e)
		{
			// Clearing capture first means a right click, which opens the context menu, never
			// starts a drag.
			boxCopy.Capture = false;
			if (e.Button == MouseButtons.Left)
			{
				boxCopy.Capture = true;
				MoveBox(boxCopy, box, e);
				// Processes pending messages, such as the repaint from the capture just made,
				// before the box window is shown; Activate then keeps this form active so arrow
				// keys still reach ProcessDialogKey.
				Application.DoEvents ();
				box.Show();
				Activate();
			}
		}
		#endregion
		
		#region boxCopy_MouseUp
		void boxCopy_MouseUp(object sender, MouseEventArgs e)
		{
			boxCopy.Capture = false;
			box.Hide();
			// Mono shows the box opaque, so capture again once it is gone.
			Application.DoEvents ();
			// This capture is unthrottled, so the view matches the final drop point even if the
			// last drag capture was skipped.
			CaptureBox(boxCopy, box);
		}
		#endregion

		#region MoveBox
		/// <summary>
		/// Centers the box on the cursor in screen coordinates, resizing it first, then makes a
		/// throttled capture.
		/// </summary>
		private void MoveBox(PictureBox parent, Box box, MouseEventArgs e)
		{
			// change cursor position to screen position 
			Point screenPos = parent.PointToScreen(new Point(e.X, e.Y));
				
			// set box size 
			SetBoxSize(parent, box);
	
			// set box position 
			box.Location = new Point(screenPos.X - box.Width / 2, screenPos.Y - box.Height / 2);
			
			// Throttled: during a drag a capture happens at most once per interval milliseconds.
			CaptureBox(parent, box, true);
			
		}
		/// <summary>
		/// Builds the view: raw pixels into bufbmp at 1:1, then a scaled copy into newbmp offset by
		/// the ruler, then rulers, ticks, labels and grid. With box 102x56, zoom 4 and ruler 20,
		/// newbmp is 428x244. IsInterval true skips all work when fewer than interval ms have
		/// passed since lastCapture.
		/// </summary>
		private void CaptureBox(PictureBox parent, Box box, bool IsInterval)
		{
		    // if interval hasn't passed yet, cancell 
			if (IsInterval && System.Environment.TickCount - lastCapture < interval)
				return;
		
			// bufbmp holds the raw unzoomed screen pixels and is what copy, delayed copy and save
			// use; it is replaced on every capture, and the one it replaces is released.
			if (bufbmp != null) bufbmp.Dispose();
			bufbmp = new Bitmap(box.Width, box.Height, PixelFormat.Format24bppRgb);
			Bitmap newbmp = new Bitmap(box.Width * zoom + ruler, box.Height * zoom + ruler, PixelFormat.Format24bppRgb);
			
			Graphics newg = Graphics.FromImage(newbmp);
			Graphics buffg = Graphics.FromImage(bufbmp);
			
			try
			{
				// Mono throws for a region partly off the screen, so only the part on it is copied.
				Rectangle src = Rectangle.Intersect(box.Bounds, SystemInformation.VirtualScreen);
				if (!src.IsEmpty)
				{
					// The destination offset keeps pixels aligned when the box hangs off screen:
					// box.Left -10 and width 50 give src.X 0 and width 40, written from bufbmp
					// column 10; the first 10 columns keep what the new bitmap holds.
					buffg.CopyFromScreen(src.X, src.Y, src.X - box.Left, src.Y - box.Top, src.Size, CopyPixelOperation.SourceCopy);
				}
				
				// Nearest-neighbor keeps each source pixel a solid zoom-by-zoom square instead of
				// blending neighbors.
				newg.InterpolationMode = InterpolationMode.NearestNeighbor;
				// GetMargin shifts the image up-left by half a zoomed pixel, so tick and grid
				// lines at ruler + x*zoom - 1 fall inside pixel x near its middle; at zoom 8, x 5
				// covers columns 56 to 63 and its line is at 59.
				newg.DrawImage(bufbmp, new Rectangle(GetMargin(), new Size(box.Width * zoom, box.Height * zoom)));
				
				// decorate ruler 
				if (ruler > 0)
				{
					// Paints the top and left ruler strips over the image's shifted edge, then a
					// line along each strip's inner edge.
					newg.FillRectangle(SystemBrushes.Info, 0, 0, newbmp.Width, ruler);
					newg.FillRectangle(SystemBrushes.Info, 0, 0, ruler, newbmp.Height);
				
					newg.DrawLine(SystemPens.InfoText, ruler - 8, ruler - 1, newbmp.Width, ruler - 1);
					newg.DrawLine(SystemPens.InfoText, ruler - 1, ruler - 8, ruler - 1, newbmp.Height);
				}
				
				Font font = new Font("ＭＳ ゴシック", 9, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
				Pen majorGridPen = new Pen(Color.Gray);
				Pen minorGridPen = new Pen(Color.Silver);
				minorGridPen.DashStyle = DashStyle.Dot;
				try
				{
					// across the copy 
					for (int x = 0; x <= box.Width; x++)
					{
						// Column 0 gets only a label, centered on the ruler edge.
						if (x == 0)
						{
							if (ruler > 0)
							{
								string value = x.ToString();
								int offset = (int)(newg.MeasureString(value, font).Width / 2) - 1;
								newg.DrawString (value, font, SystemBrushes.InfoText, ruler - offset, 1);
							}
						}
						else if (zoom == 1 && x >= RULERSIZE && x % RULERSIZE == 0 ||
						         zoom >= 2 && x >= 10 && x % 10 == 0 ||
						         zoom >= 4 && x >= 5 && x % 5 == 0)
						{
							// Labeled columns come every 20 at zoom 1, every 10 at zoom 2 and
							// every 5 at zoom 4 and above; each gets its number, a long tick and,
							// at zoom 8 or more with grid on, a grid line.
							int posX = ruler + x * zoom;
							if (ruler > 0)
							{
								string value = x.ToString();
								int offset = (int)(newg.MeasureString(value, font).Width / 2);
								newg.DrawString (value, font, SystemBrushes.InfoText, posX - offset, 1);
								
								newg.DrawLine(SystemPens.InfoText, posX - 1, ruler - 8, posX - 1, ruler - 1);
							}
							
							if (grid && zoom >= 8)
							{
								// Silver dots drawn over the solid gray line give a line of
								// alternating gray and silver.
								newg.DrawLine(majorGridPen, posX - 1, ruler, posX - 1, newbmp.Height);
								newg.DrawLine(minorGridPen, posX - 1, ruler, posX - 1, newbmp.Height);
							}
						}
						else if (zoom == 1 && x >= 5 && x % 5 == 0 ||
						         zoom >= 2 && x >= 5 && x % 5 == 0 ||
						         zoom >= 4)
						{
							// Unlabeled short ticks come every 5 at zoom 1 and 2 and at every
							// pixel at zoom 4 and above, so at zoom 8 and up the grid covers every
							// pixel.
							int posX = ruler + x * zoom;
							
							if (ruler > 0)
							{
								newg.DrawLine(SystemPens.InfoText, posX - 1, ruler - 4, posX - 1, ruler - 1);
							}

							if (grid && zoom >= 8)
							{
								newg.DrawLine(majorGridPen, posX - 1, ruler, posX - 1, newbmp.Height);
								newg.DrawLine(minorGridPen, posX - 1, ruler, posX - 1, newbmp.Height);
							}
						} 
					}
					
					// down the copy 
					for (int y = 0; y <= box.Height; y++)
					{
						if (y == 0)
						{
							if (ruler > 0)
							{
								string value = y.ToString();
								int offset = (int)(newg.MeasureString(value, font).Width / 2) - 1;
								int offsetV = (int)newg.MeasureString(value, font).Height - 1;
								// Rotating 90 degrees about (1, y) writes the number downward
								// along the left ruler, centered on the row, as is done again for
								// each labeled row; ResetTransform must follow or later lines
								// would be drawn rotated.
								newg.TranslateTransform(1, ruler);
								newg.RotateTransform(90f);
								newg.DrawString (value, font, SystemBrushes.InfoText, -offset, -offsetV);
								newg.ResetTransform();
							}
						}
						else if (zoom == 1 && y >= RULERSIZE && y % RULERSIZE == 0 ||
						         zoom >= 2 && y >= 10 && y % 10 == 0 ||
						         zoom >= 4 && y >= 5 && y % 5 == 0)
						{
							// Rows use the same label and tick spacing as the columns above.
							int posY =  ruler + y * zoom;
							if (ruler > 0)
							{
								string value = y.ToString();
								int offset = (int)(newg.MeasureString(value, font).Width / 2) - 1;
								int offsetV = (int)newg.MeasureString(value, font).Height - 1;
								newg.TranslateTransform(1, posY);
								newg.RotateTransform(90f);
								newg.DrawString (value, font, SystemBrushes.InfoText, -offset, -offsetV);
								newg.ResetTransform();

								newg.DrawLine(SystemPens.InfoText, ruler - 8, posY - 1, ruler - 1, posY - 1);
							}
							
							if (grid && zoom >= 8)
							{
								newg.DrawLine(majorGridPen, ruler, posY - 1, newbmp.Width, posY - 1);
								newg.DrawLine(minorGridPen, ruler, posY - 1, newbmp.Width, posY - 1);
							}
						}
						else if (zoom == 1 && y >= 5 && y % 5 == 0 ||
						         zoom >= 2 && y >= 5 && y % 5 == 0 ||
						         zoom >= 4)
						{
							int posY =  ruler + y * zoom;
							
							if (ruler > 0)
							{
								newg.ResetTransform();
								newg.DrawLine(SystemPens.InfoText, ruler - 4, posY - 1, ruler - 1, posY - 1);
							}

							if (grid && zoom >= 8)
							{
								newg.DrawLine(majorGridPen, ruler, posY - 1, newbmp.Width, posY - 1);
								newg.DrawLine(minorGridPen, ruler, posY - 1, newbmp.Width, posY - 1);
							}
						} 
					}
				} finally {
					// The font and pens are created on every capture, so they are released here
					// even if drawing throws.
					font.Dispose ();
					majorGridPen.Dispose();
					minorGridPen.Dispose();
				}
				
				// The new image is installed before the old one is disposed, so the PictureBox
				// never holds a disposed bitmap.
				Image oldbmp = parent.Image;
				parent.Image = newbmp;
				if (oldbmp != null) oldbmp.Dispose();
				
			} finally {
				newg.Dispose();
				buffg.Dispose();
			}
			
			// Set only after a capture completes; a throw leaves the previous time in place.
			lastCapture = System.Environment.TickCount;
		}
		
		/// <summary>
		/// Zoom 4 gives (ruler-2, ruler-2), zoom 2 shifts by 1, and zoom 1 gives (ruler, ruler)
		/// with no shift.
		/// </summary>
		private Point GetMargin()
		{
			if (zoom > 1)
			{
				int half = zoom / 2;
				return(new Point(ruler - half, ruler - half)); 
			}
			else
			{
				return(new Point(ruler, ruler));
			}
		}
		
		/// <summary>
		/// Unthrottled capture, used for every change except dragging.
		/// </summary>
		private void CaptureBox(PictureBox parent, Box box)
		{
			CaptureBox(parent, box ,false);
		}
		#endregion
		
		#region ProcessDialogKey
		protected override bool ProcessDialogKey(Keys keyData)
		{
			// Masking with KeyCode drops modifiers, so Shift or Ctrl with an arrow also moves the
			// box one screen pixel; returning true keeps the key from moving focus.
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Left:
					box.Left -= 1;
					CaptureBox(boxCopy, box);
					return true;
				case Keys.Right:
					box.Left += 1;
					CaptureBox(boxCopy, box);
					return true;
				case Keys.Up:
					box.Top -= 1;
					CaptureBox(boxCopy, box);
					return true;
				case Keys.Down:
					box.Top += 1;
					CaptureBox(boxCopy, box);
					return true;
				default:
					return (base.ProcessDialogKey(keyData));
			}
		}
		#endregion

		#region Main_Resize
		void Main_Resize(object sender, EventArgs e)
		{
			// A resized picture area needs a different box size, so the box is resized before
			// capturing.
			SetBoxSize();
			CaptureBox(boxCopy, box);
		}
		#endregion

		#region SetBoxSize
		private void SetBoxSize()
		{
			SetBoxSize(boxCopy, box);
		}

		private void SetBoxSize(PictureBox parent, Box box)
		{
			// The box covers enough source pixels to fill the picture: 424x239 with ruler 20 and
			// zoom 4 gives ceil(404/4)+1 = 102 by ceil(219/4)+1 = 56; the extra pixel leaves room
			// for the half-pixel shift from GetMargin.
			double width = parent.Width - ruler;
			double height = parent.Height - ruler;
			
			box.Width = (int)Math.Ceiling(width / zoom) + 1;
			box.Height = (int)Math.Ceiling(height / zoom) + 1;
		}
		#endregion
		
		#region mnuFileClose_Click
		void mnuFileClose_Click(object sender, EventArgs e)
		{
			Close();
		}
		#endregion
		
		#region mnuViewZoom_Click
		/// <summary>
		/// Tag values parse to 1, 2, 4, 8 or 16; the item's index in zooms is what gets saved.
		/// </summary>
		void mnuViewZoom_Click(object sender, EventArgs e)
		{
			// just for fail safe 
			if (!(sender is ToolStripMenuItem)) return;
			
			for(int i = 0; i < zooms.Length; i++)
			{
				ToolStripMenuItem mnu = zooms[i];
				
				if (mnu == sender)
				{
					mnu.Checked = true;
					zoom = Convert.ToInt32(mnu.Tag);
					barZoom.Text = mnu.ToolTipText;
					Config config = Common.GetUserConfig();
					config.WriteInteger("/Option", "Zoom", i);
					config.Save();
				}
				else
				{
					mnu.Checked = false;
				}
			}
			
			// resize box size 
			SetBoxSize();
			
			// capture! 
			CaptureBox(boxCopy, box);
	
		}
		#endregion
		
		#region mnuViewRef_Click
		void mnuViewRef_Click(object sender, EventArgs e)
		{
			// capture immediately 
			CaptureBox(boxCopy, box);
		}
		#endregion
		
		#region mnuViewGrid_Click
		/// <summary>
		/// Grid lines only show at zoom 8 and above, but the setting is kept at any zoom.
		/// </summary>
		void mnuViewGrid_Click(object sender, EventArgs e)
		{
			mnuViewGrid.Checked = ! mnuViewGrid.Checked;
			grid = mnuViewGrid.Checked;
			
			Config config = Common.GetUserConfig();
			config.WriteBool("/Option", "Grid", grid);
			config.Save();
			
			// capture immediately 
			CaptureBox(boxCopy, box);
		}
		#endregion
		
		#region GetColor10
		private string GetColor10()
		{
			// The decimal label pads each channel to width 3; splitting on spaces and rejoining
			// turns "  0 128 255" into "0 128 255".
			string[] tokens = barColor10.Text.Split(new Char[]{' '}, StringSplitOptions.RemoveEmptyEntries);
			return string.Join(" ", tokens);
		}
		#endregion

		#region mnuBoxCopy10_Click
		void mnuBoxCopy10_Click(object sender, EventArgs e)
		{
			// Copies the last color shown in the status bar, not a fresh pixel read.
			Clipboard.SetText(GetColor10());
		}
		#endregion
		
		#region mnuBoxCopy16_Click
		void mnuBoxCopy16_Click(object sender, EventArgs e)
		{
			Clipboard.SetText(barColor16.Text);
		}
		#endregion
		
		#region mnuBoxCopyBoth_Click
		void mnuBoxCopyBoth_Click(object sender, EventArgs e)
		{
			Clipboard.SetText(GetColor10() + Environment.NewLine + barColor16.Text);
		}
		#endregion
		
		#region mnuFileCopy_Click
		void mnuFileCopy_Click(object sender, EventArgs e)
		{
			// Copies the raw 1:1 capture, without rulers or grid.
			Clipboard.SetImage(bufbmp);
		}
		#endregion
		
		#region mnuFileCopyDelay_Click
		void mnuFileCopyDelay_Click(object sender, EventArgs e)
		{
			// The start tick is kept in the timer's Tag, so clicking again while counting restarts
			// the countdown.
			barDelay.Text = string.Format("{0}秒", delay);
			tmrDelay.Tag = System.Environment.TickCount;
			tmrDelay.Start();
		}
		#endregion
		
		#region mnuFileSaveAs_Click
		void mnuFileSaveAs_Click(object sender, EventArgs e)
		{
			if (dlgSave.ShowDialog() == DialogResult.OK)
			{
				// The raw capture is redrawn into a fresh 24-bit bitmap and saved as BMP at 1:1,
				// with no rulers or grid.
				Bitmap savebmp = new Bitmap(bufbmp.Width, bufbmp.Height, PixelFormat.Format24bppRgb);
				Graphics g = Graphics.FromImage(savebmp);
			
				try
				{
					g.DrawImage(bufbmp, 0, 0);
					savebmp.Save(dlgSave.FileName, ImageFormat.Bmp);
				}
				finally
				{
					g.Dispose();
					savebmp.Dispose();
				}				
			}
		}
		#endregion
		
		#region tmrDelay_Tick
		void tmrDelay_Tick(object sender, EventArgs e)
		{
			// With delay 5, 1200 ms after the start the label shows (5000-1200)/1000+1 = 4秒; once
			// more than 5000 ms have passed, the screen is captured fresh and its raw pixels go to
			// the clipboard.
			int ms = delay * 1000;
				
			if (System.Environment.TickCount - (int)tmrDelay.Tag > ms)
			{
				tmrDelay.Stop();
				CaptureBox(boxCopy, box);
				Clipboard.SetImage(bufbmp);
				barDelay.Text = "コピー完了";
			}
			else
			{
				string text = ((ms - (System.Environment.TickCount - (int)tmrDelay.Tag)) / 1000 + 1).ToString() + '秒';
				// The label is rewritten only on change, since the 200 ms timer ticks several
				// times per displayed second.
				if (barDelay.Text != text)
				{
					barDelay.Text = text;
				}
			}
			
		}
		#endregion
		
		#region mnuViewRuler_Click
		void mnuViewRuler_Click(object sender, EventArgs e)
		{
			mnuViewRuler.Checked = ! mnuViewRuler.Checked;
			
			Config config = Common.GetUserConfig();
			config.WriteBool("/Option", "Ruler", mnuViewRuler.Checked);
			config.Save();

			// Changing the ruler width changes the space left for pixels, so the box is resized
			// before capturing.
			if (mnuViewRuler.Checked)
			{
				ruler = RULERSIZE;
			}
			else
			{
				ruler = 0;
			}
			
			// resize box size 
			SetBoxSize();
			
			// capture! 
			CaptureBox(boxCopy, box);
		}
		#endregion
		
		#region mnuToolOption_Click
		void mnuToolOption_Click(object sender, EventArgs e)
		{
			using (Option frm = new Option())
			{
				frm.edtInterval.Value = interval;
				frm.edtDelay.Value = delay;
				if (frm.ShowDialog() == DialogResult.OK)
				{
					// Values are cast to int; the new interval applies from the next drag capture
					// and the new delay from the next delayed copy.
					interval = (int)frm.edtInterval.Value;
					delay = (int)frm.edtDelay.Value;
					
					Config config = Common.GetUserConfig();
					config.WriteInteger("/Option", "Interval", interval);
					config.WriteInteger("/Option", "Delay", delay);
					config.Save();
				}
			}
		}
		#endregion
	}
	
}
