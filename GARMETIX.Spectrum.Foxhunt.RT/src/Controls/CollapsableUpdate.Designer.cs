namespace GARMETIX.Spectrum.Foxhunt.RT.Controls
{
	partial class CollapsableUpdate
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
			this.labelNodeVersion = new System.Windows.Forms.Label();
			this.labelNewestVersion = new System.Windows.Forms.Label();
			this.labelNewestVersionEntry = new System.Windows.Forms.Label();
			this.labelNodeVersionEntry = new System.Windows.Forms.Label();
			this.updateButton = new System.Windows.Forms.Button();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelNodeVersion
			// 
			this.labelNodeVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelNodeVersion.Location = new System.Drawing.Point(4, 23);
			this.labelNodeVersion.Name = "labelNodeVersion";
			this.labelNodeVersion.Size = new System.Drawing.Size(160, 18);
			this.labelNodeVersion.TabIndex = 5;
			this.labelNodeVersion.Text = "Current Node Version:";
			this.labelNodeVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelNewestVersion
			// 
			this.labelNewestVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelNewestVersion.Location = new System.Drawing.Point(4, 41);
			this.labelNewestVersion.Name = "labelNewestVersion";
			this.labelNewestVersion.Size = new System.Drawing.Size(160, 18);
			this.labelNewestVersion.TabIndex = 6;
			this.labelNewestVersion.Text = "Latest Version Available:";
			this.labelNewestVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelNewestVersionEntry
			// 
			this.labelNewestVersionEntry.Location = new System.Drawing.Point(162, 41);
			this.labelNewestVersionEntry.Name = "labelNewestVersionEntry";
			this.labelNewestVersionEntry.Size = new System.Drawing.Size(64, 18);
			this.labelNewestVersionEntry.TabIndex = 8;
			this.labelNewestVersionEntry.Text = "Waiting...";
			this.labelNewestVersionEntry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelNodeVersionEntry
			// 
			this.labelNodeVersionEntry.Location = new System.Drawing.Point(162, 23);
			this.labelNodeVersionEntry.Name = "labelNodeVersionEntry";
			this.labelNodeVersionEntry.Size = new System.Drawing.Size(64, 18);
			this.labelNodeVersionEntry.TabIndex = 7;
			this.labelNodeVersionEntry.Text = "Waiting...";
			this.labelNodeVersionEntry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// updateButton
			// 
			this.updateButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this.updateButton.Location = new System.Drawing.Point(291, 10);
			this.updateButton.Name = "updateButton";
			this.updateButton.Size = new System.Drawing.Size(91, 24);
			this.updateButton.TabIndex = 9;
			this.updateButton.Text = "Update";
			this.updateButton.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 4;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel1.Controls.Add(this.updateButton, 3, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 19);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(385, 45);
			this.tableLayoutPanel1.TabIndex = 10;
			// 
			// CollapsableUpdate
			// 
			this.Controls.Add(this.labelNewestVersionEntry);
			this.Controls.Add(this.labelNodeVersionEntry);
			this.Controls.Add(this.labelNewestVersion);
			this.Controls.Add(this.labelNodeVersion);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "CollapsableUpdate";
			this.Size = new System.Drawing.Size(385, 64);
			this.Title = "Version: Up To Date";
			this.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
			this.Controls.SetChildIndex(this.labelNodeVersion, 0);
			this.Controls.SetChildIndex(this.labelNewestVersion, 0);
			this.Controls.SetChildIndex(this.labelNodeVersionEntry, 0);
			this.Controls.SetChildIndex(this.labelNewestVersionEntry, 0);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Label labelNodeVersion;
		private System.Windows.Forms.Label labelNewestVersion;
		private System.Windows.Forms.Label labelNewestVersionEntry;
		private System.Windows.Forms.Label labelNodeVersionEntry;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		internal System.Windows.Forms.Button updateButton;
	}
}
