namespace ZoomIn
{
	partial class Option
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblInterval = new System.Windows.Forms.Label();
			this.edtInterval = new System.Windows.Forms.NumericUpDown();
			this.lblDelay = new System.Windows.Forms.Label();
			this.edtDelay = new System.Windows.Forms.NumericUpDown();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.edtInterval)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtDelay)).BeginInit();
			this.SuspendLayout();
			// 
			// lblInterval
			// 
			this.lblInterval.AutoSize = true;
			this.lblInterval.Location = new System.Drawing.Point(12, 14);
			this.lblInterval.Name = "lblInterval";
			this.lblInterval.Size = new System.Drawing.Size(125, 12);
			this.lblInterval.TabIndex = 0;
			this.lblInterval.Text = "キャプチャ間隔 (ミリ秒)(&I):";
			// 
			// edtInterval
			// 
			this.edtInterval.Increment = new decimal(new int[] {
				10,
				0,
				0,
				0});
			this.edtInterval.Location = new System.Drawing.Point(160, 12);
			this.edtInterval.Maximum = new decimal(new int[] {
				10000,
				0,
				0,
				0});
			this.edtInterval.Name = "edtInterval";
			this.edtInterval.Size = new System.Drawing.Size(80, 19);
			this.edtInterval.TabIndex = 1;
			// 
			// lblDelay
			// 
			this.lblDelay.AutoSize = true;
			this.lblDelay.Location = new System.Drawing.Point(12, 41);
			this.lblDelay.Name = "lblDelay";
			this.lblDelay.Size = new System.Drawing.Size(113, 12);
			this.lblDelay.TabIndex = 2;
			this.lblDelay.Text = "ディレイ時間 (秒)(&D):";
			// 
			// edtDelay
			// 
			this.edtDelay.Location = new System.Drawing.Point(160, 39);
			this.edtDelay.Maximum = new decimal(new int[] {
				60,
				0,
				0,
				0});
			this.edtDelay.Name = "edtDelay";
			this.edtDelay.Size = new System.Drawing.Size(80, 19);
			this.edtDelay.TabIndex = 3;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(84, 72);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(165, 72);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "キャンセル";
			// 
			// Option
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(252, 107);
			this.Controls.Add(this.lblInterval);
			this.Controls.Add(this.edtInterval);
			this.Controls.Add(this.lblDelay);
			this.Controls.Add(this.edtDelay);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Option";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "オプション";
			((System.ComponentModel.ISupportInitialize)(this.edtInterval)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtDelay)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label lblInterval;
		internal System.Windows.Forms.NumericUpDown edtInterval;
		private System.Windows.Forms.Label lblDelay;
		internal System.Windows.Forms.NumericUpDown edtDelay;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
	}
}
