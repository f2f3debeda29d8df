namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.FileViews
{
	partial class ExportDataWindow
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.gbType = new System.Windows.Forms.GroupBox();
			this.typeCSV = new GARMETIX.Spectrum.UI.NFCRadioButton();
			this.typeExcel = new GARMETIX.Spectrum.UI.NFCRadioButton();
			this.gbRecordItems = new System.Windows.Forms.GroupBox();
			this.gpsBtn = new GARMETIX.Spectrum.UI.NFCCheckedBox();
			this.panelRX = new System.Windows.Forms.Panel();
			this.rxBtn = new GARMETIX.Spectrum.UI.NFCCheckedBox();
			this.panelSA = new System.Windows.Forms.Panel();
			this.saBtn = new GARMETIX.Spectrum.UI.NFCCheckedBox();
			this.panelDF = new System.Windows.Forms.Panel();
			this.dfBtn = new GARMETIX.Spectrum.UI.NFCCheckedBox();
			this.gbFilename = new System.Windows.Forms.GroupBox();
			this.pathBtn = new GARMETIX.Spectrum.UI.NFCButton();
			this.pathBox = new System.Windows.Forms.TextBox();
			this.btnExport = new GARMETIX.Spectrum.UI.NFCButton();
			this.lblProgressBar = new System.Windows.Forms.Label();
			this.pbProgress = new System.Windows.Forms.ProgressBar();
			this.sfd = new System.Windows.Forms.SaveFileDialog();
			this.panelControlSurface = new System.Windows.Forms.Panel();
			this.panelExport = new System.Windows.Forms.Panel();
			this.panelTitle = new System.Windows.Forms.Panel();
			this.panelUnderline = new System.Windows.Forms.Panel();
			this.labelTitle = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.dmmBtn = new GARMETIX.Spectrum.UI.NFCCheckedBox();
			this.gbType.SuspendLayout();
			this.gbRecordItems.SuspendLayout();
			this.gbFilename.SuspendLayout();
			this.panelControlSurface.SuspendLayout();
			this.panelExport.SuspendLayout();
			this.panelTitle.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbType
			// 
			this.gbType.BackColor = System.Drawing.SystemColors.Control;
			this.gbType.Controls.Add(this.typeCSV);
			this.gbType.Controls.Add(this.typeExcel);
			this.gbType.ForeColor = System.Drawing.SystemColors.ControlText;
			this.gbType.Location = new System.Drawing.Point(3, 153);
			this.gbType.Name = "gbType";
			this.gbType.Size = new System.Drawing.Size(414, 70);
			this.gbType.TabIndex = 22;
			this.gbType.TabStop = false;
			this.gbType.Text = "File Format";
			// 
			// typeCSV
			// 
			this.typeCSV.Appearance = System.Windows.Forms.Appearance.Button;
			this.typeCSV.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.typeCSV.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.typeCSV.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
			this.typeCSV.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
			this.typeCSV.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.typeCSV.ForeColor = System.Drawing.Color.Black;
			this.typeCSV.Location = new System.Drawing.Point(91, 19);
			this.typeCSV.Margin = new System.Windows.Forms.Padding(0);
			this.typeCSV.Name = "typeCSV";
			this.typeCSV.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.typeCSV.Size = new System.Drawing.Size(74, 41);
			this.typeCSV.TabIndex = 12;
			this.typeCSV.Text = "CSV";
			this.typeCSV.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.typeCSV.UseVisualStyleBackColor = false;
			this.typeCSV.CheckedChanged += new System.EventHandler(this.Type_CheckedChanged);
			// 
			// typeExcel
			// 
			this.typeExcel.Appearance = System.Windows.Forms.Appearance.Button;
			this.typeExcel.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.typeExcel.Checked = true;
			this.typeExcel.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.typeExcel.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
			this.typeExcel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
			this.typeExcel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.typeExcel.ForeColor = System.Drawing.Color.Black;
			this.typeExcel.Location = new System.Drawing.Point(12, 19);
			this.typeExcel.Margin = new System.Windows.Forms.Padding(0);
			this.typeExcel.Name = "typeExcel";
			this.typeExcel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.typeExcel.Size = new System.Drawing.Size(74, 41);
			this.typeExcel.TabIndex = 11;
			this.typeExcel.TabStop = true;
			this.typeExcel.Text = "Excel";
			this.typeExcel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.typeExcel.UseVisualStyleBackColor = false;
			this.typeExcel.CheckedChanged += new System.EventHandler(this.Type_CheckedChanged);
			// 
			// gbRecordItems
			// 
			this.gbRecordItems.BackColor = System.Drawing.SystemColors.Control;
			this.gbRecordItems.Controls.Add(this.dmmBtn);
			this.gbRecordItems.Controls.Add(this.panel1);
			this.gbRecordItems.Controls.Add(this.gpsBtn);
			this.gbRecordItems.Controls.Add(this.panelRX);
			this.gbRecordItems.Controls.Add(this.rxBtn);
			this.gbRecordItems.Controls.Add(this.panelSA);
			this.gbRecordItems.Controls.Add(this.saBtn);
			this.gbRecordItems.Controls.Add(this.panelDF);
			this.gbRecordItems.Controls.Add(this.dfBtn);
			this.gbRecordItems.ForeColor = System.Drawing.SystemColors.ControlText;
			this.gbRecordItems.Location = new System.Drawing.Point(3, 77);
			this.gbRecordItems.Name = "gbRecordItems";
			this.gbRecordItems.Padding = new System.Windows.Forms.Padding(12, 6, 3, 11);
			this.gbRecordItems.Size = new System.Drawing.Size(414, 70);
			this.gbRecordItems.TabIndex = 20;
			this.gbRecordItems.TabStop = false;
			this.gbRecordItems.Text = "Categories to Export";
			// 
			// gpsBtn
			// 
			this.gpsBtn.Appearance = System.Windows.Forms.Appearance.Button;
			this.gpsBtn.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.gpsBtn.Checked = true;
			this.gpsBtn.CheckState = System.Windows.Forms.CheckState.Checked;
			this.gpsBtn.Dock = System.Windows.Forms.DockStyle.Left;
			this.gpsBtn.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.gpsBtn.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
			this.gpsBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
			this.gpsBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.gpsBtn.ForeColor = System.Drawing.Color.Black;
			this.gpsBtn.Location = new System.Drawing.Point(249, 19);
			this.gpsBtn.Margin = new System.Windows.Forms.Padding(0);
			this.gpsBtn.Name = "gpsBtn";
			this.gpsBtn.Size = new System.Drawing.Size(74, 40);
			this.gpsBtn.TabIndex = 2;
			this.gpsBtn.Text = "GPS\r\n(On)";
			this.gpsBtn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.gpsBtn.UseVisualStyleBackColor = false;
			this.gpsBtn.CheckedChanged += new System.EventHandler(this.GpsBtn_CheckedChanged);
			this.gpsBtn.Click += new System.EventHandler(this.GpsBtn_Click);
			// 
			// panelRX
			// 
			this.panelRX.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelRX.Location = new System.Drawing.Point(244, 19);
			this.panelRX.Name = "panelRX";
			this.panelRX.Size = new System.Drawing.Size(5, 40);
			this.panelRX.TabIndex = 5;
			// 
			// rxBtn
			// 
			this.rxBtn.Appearance = System.Windows.Forms.Appearance.Button;
			this.rxBtn.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.rxBtn.Checked = true;
			this.rxBtn.CheckState = System.Windows.Forms.CheckState.Checked;
			this.rxBtn.Dock = System.Windows.Forms.DockStyle.Left;
			this.rxBtn.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.rxBtn.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
			this.rxBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
			this.rxBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rxBtn.ForeColor = System.Drawing.Color.Black;
			this.rxBtn.Location = new System.Drawing.Point(170, 19);
			this.rxBtn.Margin = new System.Windows.Forms.Padding(0);
			this.rxBtn.Name = "rxBtn";
			this.rxBtn.Size = new System.Drawing.Size(74, 40);
			this.rxBtn.TabIndex = 3;
			this.rxBtn.Text = "RX\r\n(On)";
			this.rxBtn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.rxBtn.UseVisualStyleBackColor = false;
			this.rxBtn.CheckedChanged += new System.EventHandler(this.RxBtn_CheckedChanged);
			this.rxBtn.Click += new System.EventHandler(this.RxBtn_Click);
			// 
			// panelSA
			// 
			this.panelSA.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelSA.Location = new System.Drawing.Point(165, 19);
			this.panelSA.Name = "panelSA";
			this.panelSA.Size = new System.Drawing.Size(5, 40);
			this.panelSA.TabIndex = 5;
			// 
			// saBtn
			// 
			this.saBtn.Appearance = System.Windows.Forms.Appearance.Button;
			this.saBtn.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.saBtn.Checked = true;
			this.saBtn.CheckState = System.Windows.Forms.CheckState.Checked;
			this.saBtn.Dock = System.Windows.Forms.DockStyle.Left;
			this.saBtn.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.saBtn.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
			this.saBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
			this.saBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.saBtn.ForeColor = System.Drawing.Color.Black;
			this.saBtn.Location = new System.Drawing.Point(91, 19);
			this.saBtn.Margin = new System.Windows.Forms.Padding(0);
			this.saBtn.Name = "saBtn";
			this.saBtn.Size = new System.Drawing.Size(74, 40);
			this.saBtn.TabIndex = 1;
			this.saBtn.Text = "SA\r\n(On)";
			this.saBtn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.saBtn.UseVisualStyleBackColor = false;
			this.saBtn.CheckedChanged += new System.EventHandler(this.SaBtn_CheckedChanged);
			this.saBtn.Click += new System.EventHandler(this.SaBtn_Click);
			// 
			// panelDF
			// 
			this.panelDF.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelDF.Location = new System.Drawing.Point(86, 19);
			this.panelDF.Name = "panelDF";
			this.panelDF.Size = new System.Drawing.Size(5, 40);
			this.panelDF.TabIndex = 4;
			// 
			// dfBtn
			// 
			this.dfBtn.Appearance = System.Windows.Forms.Appearance.Button;
			this.dfBtn.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.dfBtn.Checked = true;
			this.dfBtn.CheckState = System.Windows.Forms.CheckState.Checked;
			this.dfBtn.Dock = System.Windows.Forms.DockStyle.Left;
			this.dfBtn.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.dfBtn.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
			this.dfBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
			this.dfBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.dfBtn.ForeColor = System.Drawing.Color.Black;
			this.dfBtn.Location = new System.Drawing.Point(12, 19);
			this.dfBtn.Margin = new System.Windows.Forms.Padding(0);
			this.dfBtn.Name = "dfBtn";
			this.dfBtn.Size = new System.Drawing.Size(74, 40);
			this.dfBtn.TabIndex = 0;
			this.dfBtn.Text = "DF\r\n(On)";
			this.dfBtn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.dfBtn.UseVisualStyleBackColor = false;
			this.dfBtn.CheckedChanged += new System.EventHandler(this.DfBtn_CheckedChanged);
			this.dfBtn.Click += new System.EventHandler(this.DfBtn_Click);
			// 
			// gbFilename
			// 
			this.gbFilename.BackColor = System.Drawing.SystemColors.Control;
			this.gbFilename.Controls.Add(this.pathBtn);
			this.gbFilename.Controls.Add(this.pathBox);
			this.gbFilename.ForeColor = System.Drawing.SystemColors.ControlText;
			this.gbFilename.Location = new System.Drawing.Point(3, 1);
			this.gbFilename.Name = "gbFilename";
			this.gbFilename.Size = new System.Drawing.Size(414, 70);
			this.gbFilename.TabIndex = 21;
			this.gbFilename.TabStop = false;
			this.gbFilename.Text = "Export Location";
			// 
			// pathBtn
			// 
			this.pathBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pathBtn.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.pathBtn.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.pathBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
			this.pathBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.pathBtn.ForeColor = System.Drawing.Color.Black;
			this.pathBtn.Location = new System.Drawing.Point(324, 19);
			this.pathBtn.Margin = new System.Windows.Forms.Padding(0);
			this.pathBtn.Name = "pathBtn";
			this.pathBtn.Size = new System.Drawing.Size(74, 41);
			this.pathBtn.TabIndex = 2;
			this.pathBtn.Text = "Change Path";
			this.pathBtn.UseVisualStyleBackColor = false;
			this.pathBtn.Click += new System.EventHandler(this.PathBtn_Click);
			// 
			// pathBox
			// 
			this.pathBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.pathBox.Location = new System.Drawing.Point(12, 29);
			this.pathBox.Name = "pathBox";
			this.pathBox.ReadOnly = true;
			this.pathBox.Size = new System.Drawing.Size(299, 20);
			this.pathBox.TabIndex = 1;
			// 
			// btnExport
			// 
			this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnExport.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.btnExport.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.btnExport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
			this.btnExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnExport.ForeColor = System.Drawing.Color.Black;
			this.btnExport.Location = new System.Drawing.Point(491, 295);
			this.btnExport.Margin = new System.Windows.Forms.Padding(0);
			this.btnExport.Name = "btnExport";
			this.btnExport.Size = new System.Drawing.Size(74, 41);
			this.btnExport.TabIndex = 3;
			this.btnExport.Text = "Export";
			this.btnExport.UseVisualStyleBackColor = false;
			this.btnExport.Click += new System.EventHandler(this.BtnExport_Click);
			// 
			// lblProgressBar
			// 
			this.lblProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lblProgressBar.Location = new System.Drawing.Point(3, 323);
			this.lblProgressBar.Name = "lblProgressBar";
			this.lblProgressBar.Size = new System.Drawing.Size(483, 18);
			this.lblProgressBar.TabIndex = 25;
			this.lblProgressBar.Text = "0% - Exporting X Data";
			this.lblProgressBar.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblProgressBar.Visible = false;
			// 
			// pbProgress
			// 
			this.pbProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.pbProgress.Location = new System.Drawing.Point(3, 295);
			this.pbProgress.Name = "pbProgress";
			this.pbProgress.Size = new System.Drawing.Size(483, 23);
			this.pbProgress.Step = 1;
			this.pbProgress.TabIndex = 24;
			this.pbProgress.Visible = false;
			// 
			// sfd
			// 
			this.sfd.AddExtension = false;
			this.sfd.Filter = "CSV Files|*.csv|Excel Files|*.xlsx|All Files|*.*";
			this.sfd.FilterIndex = 2;
			this.sfd.Title = "Save an Export File";
			// 
			// panelControlSurface
			// 
			this.panelControlSurface.Controls.Add(this.panelExport);
			this.panelControlSurface.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelControlSurface.Location = new System.Drawing.Point(0, 41);
			this.panelControlSurface.Name = "panelControlSurface";
			this.panelControlSurface.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
			this.panelControlSurface.Size = new System.Drawing.Size(570, 346);
			this.panelControlSurface.TabIndex = 24;
			// 
			// panelExport
			// 
			this.panelExport.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelExport.Controls.Add(this.lblProgressBar);
			this.panelExport.Controls.Add(this.gbFilename);
			this.panelExport.Controls.Add(this.pbProgress);
			this.panelExport.Controls.Add(this.btnExport);
			this.panelExport.Controls.Add(this.gbRecordItems);
			this.panelExport.Controls.Add(this.gbType);
			this.panelExport.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelExport.Location = new System.Drawing.Point(0, 5);
			this.panelExport.Name = "panelExport";
			this.panelExport.Size = new System.Drawing.Size(570, 341);
			this.panelExport.TabIndex = 0;
			// 
			// panelTitle
			// 
			this.panelTitle.BackColor = System.Drawing.Color.FromArgb(59, 71, 83);
			this.panelTitle.Controls.Add(this.panelUnderline);
			this.panelTitle.Controls.Add(this.labelTitle);
			this.panelTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTitle.Location = new System.Drawing.Point(0, 0);
			this.panelTitle.Name = "panelTitle";
			this.panelTitle.Size = new System.Drawing.Size(570, 41);
			this.panelTitle.TabIndex = 25;
			// 
			// panelUnderline
			// 
			this.panelUnderline.BackColor = System.Drawing.Color.White;
			this.panelUnderline.Location = new System.Drawing.Point(5, 33);
			this.panelUnderline.Name = "panelUnderline";
			this.panelUnderline.Size = new System.Drawing.Size(250, 2);
			this.panelUnderline.TabIndex = 2;
			// 
			// labelTitle
			// 
			this.labelTitle.AutoSize = true;
			this.labelTitle.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelTitle.ForeColor = System.Drawing.Color.White;
			this.labelTitle.Location = new System.Drawing.Point(1, 11);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(91, 18);
			this.labelTitle.TabIndex = 9;
			this.labelTitle.Text = "Export Data";
			// 
			// panel1
			// 
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(323, 19);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(5, 40);
			this.panel1.TabIndex = 6;
			// 
			// dmmBtn
			// 
			this.dmmBtn.Appearance = System.Windows.Forms.Appearance.Button;
			this.dmmBtn.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.dmmBtn.Checked = true;
			this.dmmBtn.CheckState = System.Windows.Forms.CheckState.Checked;
			this.dmmBtn.Dock = System.Windows.Forms.DockStyle.Left;
			this.dmmBtn.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.dmmBtn.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
			this.dmmBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(153, 180, 209);
			this.dmmBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.dmmBtn.ForeColor = System.Drawing.Color.Black;
			this.dmmBtn.Location = new System.Drawing.Point(328, 19);
			this.dmmBtn.Margin = new System.Windows.Forms.Padding(0);
			this.dmmBtn.Name = "dmmBtn";
			this.dmmBtn.Size = new System.Drawing.Size(74, 40);
			this.dmmBtn.TabIndex = 7;
			this.dmmBtn.Text = "DMM\r\n(On)";
			this.dmmBtn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.dmmBtn.UseVisualStyleBackColor = false;
			this.dmmBtn.CheckedChanged += new System.EventHandler(this.dmmBtn_CheckedChanged);
			this.dmmBtn.Click += new System.EventHandler(this.dmmBtn_Click);
			// 
			// ExportDataWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelControlSurface);
			this.Controls.Add(this.panelTitle);
			this.Name = "ExportDataWindow";
			this.Size = new System.Drawing.Size(570, 387);
			this.gbType.ResumeLayout(false);
			this.gbRecordItems.ResumeLayout(false);
			this.gbFilename.ResumeLayout(false);
			this.gbFilename.PerformLayout();
			this.panelControlSurface.ResumeLayout(false);
			this.panelExport.ResumeLayout(false);
			this.panelTitle.ResumeLayout(false);
			this.panelTitle.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.GroupBox gbType;
		private GARMETIX.Spectrum.UI.NFCRadioButton typeCSV;
		private GARMETIX.Spectrum.UI.NFCRadioButton typeExcel;
		private System.Windows.Forms.GroupBox gbRecordItems;
		private GARMETIX.Spectrum.UI.NFCCheckedBox gpsBtn;
		private System.Windows.Forms.Panel panelRX;
		private GARMETIX.Spectrum.UI.NFCCheckedBox rxBtn;
		private System.Windows.Forms.Panel panelSA;
		private GARMETIX.Spectrum.UI.NFCCheckedBox saBtn;
		private System.Windows.Forms.Panel panelDF;
		private GARMETIX.Spectrum.UI.NFCCheckedBox dfBtn;
		private System.Windows.Forms.GroupBox gbFilename;
		private GARMETIX.Spectrum.UI.NFCButton pathBtn;
		private System.Windows.Forms.TextBox pathBox;
		private GARMETIX.Spectrum.UI.NFCButton btnExport;
		private System.Windows.Forms.Label lblProgressBar;
		private System.Windows.Forms.ProgressBar pbProgress;
		private System.Windows.Forms.SaveFileDialog sfd;
		private System.Windows.Forms.Panel panelControlSurface;
		private System.Windows.Forms.Panel panelExport;
		private System.Windows.Forms.Panel panelTitle;
		private System.Windows.Forms.Panel panelUnderline;
		private System.Windows.Forms.Label labelTitle;
		private GARMETIX.Spectrum.UI.NFCCheckedBox dmmBtn;
		private System.Windows.Forms.Panel panel1;
	}
}
