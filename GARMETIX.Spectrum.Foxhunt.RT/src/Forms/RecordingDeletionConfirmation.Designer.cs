namespace GARMETIX.Spectrum.Foxhunt.RT.Forms
{
    partial class RecordingDeletionConfirmation
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelGeneral;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label labelNameEntry;
        private System.Windows.Forms.Label labelEmailAddress;
        private System.Windows.Forms.Label labelEmailAddressEntry;
        private System.Windows.Forms.Label labelStart;
        private System.Windows.Forms.Label labelStartEntry;
        private System.Windows.Forms.Label labelDuration;
        private System.Windows.Forms.Label labelDurationEntry;
        private GARMETIX.Spectrum.UI.NFCButton buttonDelete;
        private GARMETIX.Spectrum.UI.NFCButton buttonCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.labelGeneral = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.labelNameEntry = new System.Windows.Forms.Label();
            this.labelEmailAddress = new System.Windows.Forms.Label();
            this.labelEmailAddressEntry = new System.Windows.Forms.Label();
            this.labelStart = new System.Windows.Forms.Label();
            this.labelStartEntry = new System.Windows.Forms.Label();
            this.labelDuration = new System.Windows.Forms.Label();
            this.labelDurationEntry = new System.Windows.Forms.Label();
            this.buttonDelete = new GARMETIX.Spectrum.UI.NFCButton();
            this.buttonCancel = new GARMETIX.Spectrum.UI.NFCButton();
            this.SuspendLayout();
            // 
            // labelGeneral
            // 
            this.labelGeneral.Location = new System.Drawing.Point(12, 9);
            this.labelGeneral.Name = "labelGeneral";
            this.labelGeneral.Size = new System.Drawing.Size(396, 36);
            this.labelGeneral.Text = "All files of this recording will be deleted from this computer. This cannot be undone.";
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(12, 52);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(100, 16);
            this.labelName.Text = "Name:";
            // 
            // labelNameEntry
            // 
            this.labelNameEntry.Location = new System.Drawing.Point(118, 52);
            this.labelNameEntry.Name = "labelNameEntry";
            this.labelNameEntry.Size = new System.Drawing.Size(290, 16);
            // 
            // labelEmailAddress
            // 
            this.labelEmailAddress.Location = new System.Drawing.Point(12, 72);
            this.labelEmailAddress.Name = "labelEmailAddress";
            this.labelEmailAddress.Size = new System.Drawing.Size(100, 16);
            this.labelEmailAddress.Text = "Email Address:";
            // 
            // labelEmailAddressEntry
            // 
            this.labelEmailAddressEntry.Location = new System.Drawing.Point(118, 72);
            this.labelEmailAddressEntry.Name = "labelEmailAddressEntry";
            this.labelEmailAddressEntry.Size = new System.Drawing.Size(290, 16);
            // 
            // labelStart
            // 
            this.labelStart.Location = new System.Drawing.Point(12, 92);
            this.labelStart.Name = "labelStart";
            this.labelStart.Size = new System.Drawing.Size(100, 16);
            this.labelStart.Text = "Start:";
            // 
            // labelStartEntry
            // 
            this.labelStartEntry.Location = new System.Drawing.Point(118, 92);
            this.labelStartEntry.Name = "labelStartEntry";
            this.labelStartEntry.Size = new System.Drawing.Size(290, 16);
            // 
            // labelDuration
            // 
            this.labelDuration.Location = new System.Drawing.Point(12, 112);
            this.labelDuration.Name = "labelDuration";
            this.labelDuration.Size = new System.Drawing.Size(100, 16);
            this.labelDuration.Text = "Duration:";
            // 
            // labelDurationEntry
            // 
            this.labelDurationEntry.Location = new System.Drawing.Point(118, 112);
            this.labelDurationEntry.Name = "labelDurationEntry";
            this.labelDurationEntry.Size = new System.Drawing.Size(290, 16);
            // 
            // buttonDelete
            // 
            this.buttonDelete.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.buttonDelete.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.buttonDelete.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDelete.Location = new System.Drawing.Point(252, 140);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(75, 23);
            this.buttonDelete.TabIndex = 1;
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.UseVisualStyleBackColor = false;
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.No;
            this.buttonCancel.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.Location = new System.Drawing.Point(333, 140);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            // 
            // RecordingDeletionConfirmation
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(420, 175);
            this.Controls.Add(this.labelGeneral);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.labelNameEntry);
            this.Controls.Add(this.labelEmailAddress);
            this.Controls.Add(this.labelEmailAddressEntry);
            this.Controls.Add(this.labelStart);
            this.Controls.Add(this.labelStartEntry);
            this.Controls.Add(this.labelDuration);
            this.Controls.Add(this.labelDurationEntry);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RecordingDeletionConfirmation";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Delete Recorded Files";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
