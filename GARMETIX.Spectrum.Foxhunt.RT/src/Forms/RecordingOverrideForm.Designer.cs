namespace GARMETIX.Spectrum.Foxhunt.RT.Forms
{
	partial class RecordingOverrideForm
	{
		/// <summary>
		/// required designer variable
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Button to close the form.
		/// </summary>
		private GARMETIX.Spectrum.UI.NFCButton buttonClose;
		/// <summary>
		/// Label that explains the form.
		/// </summary>
		private System.Windows.Forms.Label labelGeneral;
		/// <summary>
		/// Holds recording override controls.
		/// </summary>
		private System.Windows.Forms.Panel panelInformation;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.buttonClose = new GARMETIX.Spectrum.UI.NFCButton();
			this.labelGeneral = new System.Windows.Forms.Label();
			this.panelInformation = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// buttonClose
			// 
			this.buttonClose.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.buttonClose.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.buttonClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(180)), ((System.Byte)(209)));
			this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonClose.ForeColor = System.Drawing.Color.Black;
			this.buttonClose.Location = new System.Drawing.Point(417, 340);
			this.buttonClose.Margin = new System.Windows.Forms.Padding(0);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.TabIndex = 28;
			this.buttonClose.Text = "Close";
			this.buttonClose.UseVisualStyleBackColor = false;
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// labelGeneral
			// 
			this.labelGeneral.Location = new System.Drawing.Point(12, 9);
			this.labelGeneral.Name = "labelGeneral";
			this.labelGeneral.Size = new System.Drawing.Size(480, 59);
			this.labelGeneral.TabIndex = 32;
			this.labelGeneral.Text = "These nodes hold recordings set by other users.  Overriding a recording lets you " +
				"set a new one; where the user gave an override pin, it must be entered first.";
			// 
			// panelInformation
			// 
			this.panelInformation.AutoScroll = true;
			this.panelInformation.AutoScrollMinSize = new System.Drawing.Size(0, 256);
			this.panelInformation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelInformation.Location = new System.Drawing.Point(12, 71);
			this.panelInformation.Name = "panelInformation";
			this.panelInformation.Padding = new System.Windows.Forms.Padding(3);
			this.panelInformation.Size = new System.Drawing.Size(480, 260);
			this.panelInformation.TabIndex = 33;
			// 
			// RecordingOverrideForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(506, 376);
			this.ControlBox = false;
			this.Controls.Add(this.panelInformation);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.labelGeneral);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RecordingOverrideForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Recording Override";
			this.TopMost = true;
			this.ResumeLayout(false);
		}

		#endregion
	}
}
