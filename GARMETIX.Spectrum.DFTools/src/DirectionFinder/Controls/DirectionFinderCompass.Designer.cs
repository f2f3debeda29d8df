namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Controls
{
	partial class DirectionFinderCompass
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

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonPanel1 = new ButtonPanel();
			this.dfDial = new DirectionFinderDialView();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.tableDialAndStats = new System.Windows.Forms.TableLayoutPanel();
			this.dialStatistics = new DialStatistics();
			this.dialDebugString = new DialDebugString();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableDialAndStats.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonPanel1
			// 
			this.buttonPanel1.BackColor = System.Drawing.Color.White;
			this.buttonPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.buttonPanel1.Location = new System.Drawing.Point(277, 1);
			this.buttonPanel1.Margin = new System.Windows.Forms.Padding(1, 1, 0, 1);
			this.buttonPanel1.MaximumSize = new System.Drawing.Size(78, 500);
			this.buttonPanel1.MinimumSize = new System.Drawing.Size(78, 268);
			this.buttonPanel1.Name = "buttonPanel1";
			this.buttonPanel1.Size = new System.Drawing.Size(78, 268);
			this.buttonPanel1.TabIndex = 0;
			// 
			// dfDial
			// 
			this.dfDial.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dfDial.GainSettingsVisible = false;
			this.dfDial.Location = new System.Drawing.Point(0, 0);
			this.dfDial.Margin = new System.Windows.Forms.Padding(0);
			this.dfDial.ModulateIndicator = false;
			this.dfDial.Name = "dfDial";
			this.dfDial.RxAtt = false;
			this.dfDial.Size = new System.Drawing.Size(276, 270);
			this.dfDial.TabIndex = 1;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.BackColor = System.Drawing.Color.White;
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
			this.tableLayoutPanel1.Controls.Add(this.tableDialAndStats, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.buttonPanel1, 1, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(356, 270);
			this.tableLayoutPanel1.TabIndex = 2;
			// 
			// tableDialAndStats
			// 
			this.tableDialAndStats.ColumnCount = 1;
			this.tableDialAndStats.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableDialAndStats.Controls.Add(this.dfDial, 0, 0);
			this.tableDialAndStats.Controls.Add(this.dialStatistics, 0, 1);
			this.tableDialAndStats.Controls.Add(this.dialDebugString, 0, 2);
			this.tableDialAndStats.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableDialAndStats.Location = new System.Drawing.Point(0, 0);
			this.tableDialAndStats.Margin = new System.Windows.Forms.Padding(0);
			this.tableDialAndStats.Name = "tableDialAndStats";
			this.tableDialAndStats.RowCount = 3;
			this.tableDialAndStats.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableDialAndStats.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
			this.tableDialAndStats.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
			this.tableDialAndStats.Size = new System.Drawing.Size(276, 270);
			this.tableDialAndStats.TabIndex = 4;
			// 
			// dialStatistics
			// 
			this.dialStatistics.BackColor = System.Drawing.Color.Black;
			this.dialStatistics.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.dialStatistics.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dialStatistics.ForeColor = System.Drawing.Color.White;
			this.dialStatistics.Location = new System.Drawing.Point(0, 270);
			this.dialStatistics.Margin = new System.Windows.Forms.Padding(0);
			this.dialStatistics.Name = "dialStatistics";
			this.dialStatistics.Size = new System.Drawing.Size(276, 1);
			this.dialStatistics.TabIndex = 3;
			// 
			// dialDebugString
			// 
			this.dialDebugString.BackColor = System.Drawing.Color.Black;
			this.dialDebugString.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.dialDebugString.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dialDebugString.ForeColor = System.Drawing.Color.White;
			this.dialDebugString.Location = new System.Drawing.Point(0, 270);
			this.dialDebugString.Margin = new System.Windows.Forms.Padding(0);
			this.dialDebugString.Name = "dialDebugString";
			this.dialDebugString.Size = new System.Drawing.Size(276, 1);
			this.dialDebugString.TabIndex = 4;
			// 
			// DirectionFinderCompass
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.MinimumSize = new System.Drawing.Size(275, 270);
			this.Name = "DirectionFinderCompass";
			this.Size = new System.Drawing.Size(356, 270);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableDialAndStats.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private ButtonPanel buttonPanel1;
		private DirectionFinderDialView dfDial;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private DialStatistics dialStatistics;
		private System.Windows.Forms.TableLayoutPanel tableDialAndStats;
		private DialDebugString dialDebugString;
	}
}
