namespace GARMETIX.Spectrum.Foxhunt.RT.Forms
{
    partial class RecordingSetupForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupUser;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label labelNameEntry;
        private System.Windows.Forms.Label labelEmailAddress;
        private System.Windows.Forms.Label labelEmailAddressEntry;
        private System.Windows.Forms.Label labelPhoneNumber;
        private System.Windows.Forms.Label labelPhoneNumberEntry;
        private GARMETIX.Spectrum.UI.NFCButton buttonChangeUser;
        private System.Windows.Forms.Label labelNodes;
        private System.Windows.Forms.CheckedListBox cbNodes;
        private System.Windows.Forms.Label labelStart;
        private System.Windows.Forms.DateTimePicker dtpStart;
        private System.Windows.Forms.Label labelDuration;
        private System.Windows.Forms.NumericUpDown nudDays;
        private System.Windows.Forms.NumericUpDown nudHours;
        private System.Windows.Forms.CheckBox cbDVR;
        private System.Windows.Forms.Label labelChunk;
        private System.Windows.Forms.NumericUpDown nudChunk;
        private System.Windows.Forms.Label labelData;
        private System.Windows.Forms.CheckBox cbSA;
        private System.Windows.Forms.CheckBox cbDF;
        private System.Windows.Forms.CheckBox cbAudio;
        private System.Windows.Forms.CheckBox cbRX;
        private System.Windows.Forms.CheckBox cbDMM;
        private System.Windows.Forms.Label labelDirectory;
        private System.Windows.Forms.TextBox tbDirectory;
        private GARMETIX.Spectrum.UI.NFCButton buttonBrowse;
        private System.Windows.Forms.Label labelError;
        private GARMETIX.Spectrum.UI.NFCButton buttonStart;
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
            this.groupUser = new System.Windows.Forms.GroupBox();
            this.labelName = new System.Windows.Forms.Label();
            this.labelNameEntry = new System.Windows.Forms.Label();
            this.labelEmailAddress = new System.Windows.Forms.Label();
            this.labelEmailAddressEntry = new System.Windows.Forms.Label();
            this.labelPhoneNumber = new System.Windows.Forms.Label();
            this.labelPhoneNumberEntry = new System.Windows.Forms.Label();
            this.buttonChangeUser = new GARMETIX.Spectrum.UI.NFCButton();
            this.labelNodes = new System.Windows.Forms.Label();
            this.cbNodes = new System.Windows.Forms.CheckedListBox();
            this.labelStart = new System.Windows.Forms.Label();
            this.dtpStart = new System.Windows.Forms.DateTimePicker();
            this.labelDuration = new System.Windows.Forms.Label();
            this.nudDays = new System.Windows.Forms.NumericUpDown();
            this.nudHours = new System.Windows.Forms.NumericUpDown();
            this.cbDVR = new System.Windows.Forms.CheckBox();
            this.labelChunk = new System.Windows.Forms.Label();
            this.nudChunk = new System.Windows.Forms.NumericUpDown();
            this.labelData = new System.Windows.Forms.Label();
            this.cbSA = new System.Windows.Forms.CheckBox();
            this.cbDF = new System.Windows.Forms.CheckBox();
            this.cbAudio = new System.Windows.Forms.CheckBox();
            this.cbRX = new System.Windows.Forms.CheckBox();
            this.cbDMM = new System.Windows.Forms.CheckBox();
            this.labelDirectory = new System.Windows.Forms.Label();
            this.tbDirectory = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new GARMETIX.Spectrum.UI.NFCButton();
            this.labelError = new System.Windows.Forms.Label();
            this.buttonStart = new GARMETIX.Spectrum.UI.NFCButton();
            this.buttonCancel = new GARMETIX.Spectrum.UI.NFCButton();
            ((System.ComponentModel.ISupportInitialize)(this.nudDays)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHours)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudChunk)).BeginInit();
            this.groupUser.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupUser
            // 
            this.groupUser.Controls.Add(this.labelName);
            this.groupUser.Controls.Add(this.labelNameEntry);
            this.groupUser.Controls.Add(this.labelEmailAddress);
            this.groupUser.Controls.Add(this.labelEmailAddressEntry);
            this.groupUser.Controls.Add(this.labelPhoneNumber);
            this.groupUser.Controls.Add(this.labelPhoneNumberEntry);
            this.groupUser.Controls.Add(this.buttonChangeUser);
            this.groupUser.Name = "groupUser";
            this.groupUser.Location = new System.Drawing.Point(12, 9);
            this.groupUser.Size = new System.Drawing.Size(456, 92);
            this.groupUser.Text = "Recording For";
            this.groupUser.TabIndex = 0;
            // 
            // labelName
            // 
            this.labelName.Name = "labelName";
            this.labelName.Location = new System.Drawing.Point(8, 20);
            this.labelName.Size = new System.Drawing.Size(100, 16);
            this.labelName.Text = "Name:";
            this.labelName.TabIndex = 1;
            // 
            // labelNameEntry
            // 
            this.labelNameEntry.Name = "labelNameEntry";
            this.labelNameEntry.Location = new System.Drawing.Point(110, 20);
            this.labelNameEntry.Size = new System.Drawing.Size(240, 16);
            this.labelNameEntry.TabIndex = 2;
            // 
            // labelEmailAddress
            // 
            this.labelEmailAddress.Name = "labelEmailAddress";
            this.labelEmailAddress.Location = new System.Drawing.Point(8, 40);
            this.labelEmailAddress.Size = new System.Drawing.Size(100, 16);
            this.labelEmailAddress.Text = "Email Address:";
            this.labelEmailAddress.TabIndex = 3;
            // 
            // labelEmailAddressEntry
            // 
            this.labelEmailAddressEntry.Name = "labelEmailAddressEntry";
            this.labelEmailAddressEntry.Location = new System.Drawing.Point(110, 40);
            this.labelEmailAddressEntry.Size = new System.Drawing.Size(240, 16);
            this.labelEmailAddressEntry.TabIndex = 4;
            // 
            // labelPhoneNumber
            // 
            this.labelPhoneNumber.Name = "labelPhoneNumber";
            this.labelPhoneNumber.Location = new System.Drawing.Point(8, 60);
            this.labelPhoneNumber.Size = new System.Drawing.Size(100, 16);
            this.labelPhoneNumber.Text = "Phone Number:";
            this.labelPhoneNumber.TabIndex = 5;
            // 
            // labelPhoneNumberEntry
            // 
            this.labelPhoneNumberEntry.Name = "labelPhoneNumberEntry";
            this.labelPhoneNumberEntry.Location = new System.Drawing.Point(110, 60);
            this.labelPhoneNumberEntry.Size = new System.Drawing.Size(240, 16);
            this.labelPhoneNumberEntry.TabIndex = 6;
            // 
            // buttonChangeUser
            // 
            this.buttonChangeUser.Location = new System.Drawing.Point(360, 58);
            this.buttonChangeUser.Size = new System.Drawing.Size(88, 23);
            this.buttonChangeUser.Name = "buttonChangeUser";
            this.buttonChangeUser.Text = "Change...";
            this.buttonChangeUser.Click += new System.EventHandler(this.buttonChangeUser_Click);
            this.buttonChangeUser.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.buttonChangeUser.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonChangeUser.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonChangeUser.UseVisualStyleBackColor = false;
            this.buttonChangeUser.TabIndex = 7;
            // 
            // labelNodes
            // 
            this.labelNodes.Name = "labelNodes";
            this.labelNodes.Location = new System.Drawing.Point(12, 108);
            this.labelNodes.Size = new System.Drawing.Size(200, 16);
            this.labelNodes.Text = "Nodes:";
            this.labelNodes.TabIndex = 8;
            // 
            // cbNodes
            // 
            this.cbNodes.Name = "cbNodes";
            this.cbNodes.Location = new System.Drawing.Point(12, 126);
            this.cbNodes.Size = new System.Drawing.Size(200, 124);
            this.cbNodes.CheckOnClick = true;
            this.cbNodes.TabIndex = 9;
            // 
            // labelStart
            // 
            this.labelStart.Name = "labelStart";
            this.labelStart.Location = new System.Drawing.Point(224, 128);
            this.labelStart.Size = new System.Drawing.Size(110, 20);
            this.labelStart.Text = "Start:";
            this.labelStart.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelStart.TabIndex = 10;
            // 
            // dtpStart
            // 
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.Location = new System.Drawing.Point(336, 128);
            this.dtpStart.Size = new System.Drawing.Size(132, 20);
            this.dtpStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpStart.CustomFormat = "yyyy-MM-dd HH:mm";
            this.dtpStart.TabIndex = 11;
            // 
            // labelDuration
            // 
            this.labelDuration.Name = "labelDuration";
            this.labelDuration.Location = new System.Drawing.Point(224, 154);
            this.labelDuration.Size = new System.Drawing.Size(110, 20);
            this.labelDuration.Text = "Duration (d / h):";
            this.labelDuration.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelDuration.TabIndex = 12;
            // 
            // nudDays
            // 
            this.nudDays.Name = "nudDays";
            this.nudDays.Location = new System.Drawing.Point(336, 154);
            this.nudDays.Size = new System.Drawing.Size(60, 20);
            this.nudDays.Maximum = new decimal(new int[] { 365, 0, 0, 0 });
            this.nudDays.TabIndex = 13;
            // 
            // nudHours
            // 
            this.nudHours.Name = "nudHours";
            this.nudHours.Location = new System.Drawing.Point(408, 154);
            this.nudHours.Size = new System.Drawing.Size(60, 20);
            this.nudHours.Maximum = new decimal(new int[] { 23, 0, 0, 0 });
            this.nudHours.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudHours.TabIndex = 14;
            // 
            // cbDVR
            // 
            this.cbDVR.Name = "cbDVR";
            this.cbDVR.Location = new System.Drawing.Point(224, 180);
            this.cbDVR.Size = new System.Drawing.Size(244, 20);
            this.cbDVR.Text = "DVR mode (record until overridden)";
            this.cbDVR.CheckedChanged += new System.EventHandler(this.cbDVR_CheckedChanged);
            this.cbDVR.TabIndex = 15;
            // 
            // labelChunk
            // 
            this.labelChunk.Name = "labelChunk";
            this.labelChunk.Location = new System.Drawing.Point(224, 206);
            this.labelChunk.Size = new System.Drawing.Size(110, 20);
            this.labelChunk.Text = "File length (h):";
            this.labelChunk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelChunk.TabIndex = 16;
            // 
            // nudChunk
            // 
            this.nudChunk.Name = "nudChunk";
            this.nudChunk.Location = new System.Drawing.Point(336, 206);
            this.nudChunk.Size = new System.Drawing.Size(60, 20);
            this.nudChunk.DecimalPlaces = 1;
            this.nudChunk.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            this.nudChunk.Minimum = new decimal(new int[] { 5, 0, 0, 65536 });
            this.nudChunk.Maximum = new decimal(new int[] { 24, 0, 0, 0 });
            this.nudChunk.Value = new decimal(new int[] { 5, 0, 0, 65536 });
            this.nudChunk.TabIndex = 17;
            // 
            // labelData
            // 
            this.labelData.Name = "labelData";
            this.labelData.Location = new System.Drawing.Point(12, 262);
            this.labelData.Size = new System.Drawing.Size(60, 20);
            this.labelData.Text = "Record:";
            this.labelData.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelData.TabIndex = 18;
            // 
            // cbSA
            // 
            this.cbSA.Name = "cbSA";
            this.cbSA.Location = new System.Drawing.Point(76, 262);
            this.cbSA.Size = new System.Drawing.Size(76, 20);
            this.cbSA.Text = "Spectrum";
            this.cbSA.Checked = true;
            this.cbSA.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSA.TabIndex = 19;
            // 
            // cbDF
            // 
            this.cbDF.Name = "cbDF";
            this.cbDF.Location = new System.Drawing.Point(154, 262);
            this.cbDF.Size = new System.Drawing.Size(76, 20);
            this.cbDF.Text = "DF";
            this.cbDF.Checked = true;
            this.cbDF.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbDF.TabIndex = 20;
            // 
            // cbAudio
            // 
            this.cbAudio.Name = "cbAudio";
            this.cbAudio.Location = new System.Drawing.Point(232, 262);
            this.cbAudio.Size = new System.Drawing.Size(76, 20);
            this.cbAudio.Text = "Audio";
            this.cbAudio.Checked = true;
            this.cbAudio.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAudio.TabIndex = 21;
            // 
            // cbRX
            // 
            this.cbRX.Name = "cbRX";
            this.cbRX.Location = new System.Drawing.Point(310, 262);
            this.cbRX.Size = new System.Drawing.Size(76, 20);
            this.cbRX.Text = "Receiver";
            this.cbRX.Checked = true;
            this.cbRX.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbRX.TabIndex = 22;
            // 
            // cbDMM
            // 
            this.cbDMM.Name = "cbDMM";
            this.cbDMM.Location = new System.Drawing.Point(388, 262);
            this.cbDMM.Size = new System.Drawing.Size(76, 20);
            this.cbDMM.Text = "Meter";
            this.cbDMM.Checked = true;
            this.cbDMM.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbDMM.TabIndex = 23;
            // 
            // labelDirectory
            // 
            this.labelDirectory.Name = "labelDirectory";
            this.labelDirectory.Location = new System.Drawing.Point(12, 290);
            this.labelDirectory.Size = new System.Drawing.Size(60, 20);
            this.labelDirectory.Text = "Save to:";
            this.labelDirectory.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelDirectory.TabIndex = 24;
            // 
            // tbDirectory
            // 
            this.tbDirectory.Name = "tbDirectory";
            this.tbDirectory.Location = new System.Drawing.Point(76, 290);
            this.tbDirectory.Size = new System.Drawing.Size(298, 20);
            this.tbDirectory.TabIndex = 25;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(380, 289);
            this.buttonBrowse.Size = new System.Drawing.Size(88, 23);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Text = "Browse...";
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            this.buttonBrowse.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.buttonBrowse.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonBrowse.UseVisualStyleBackColor = false;
            this.buttonBrowse.TabIndex = 26;
            // 
            // labelError
            // 
            this.labelError.Name = "labelError";
            this.labelError.Location = new System.Drawing.Point(12, 326);
            this.labelError.Size = new System.Drawing.Size(272, 20);
            this.labelError.ForeColor = System.Drawing.Color.Red;
            this.labelError.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelError.TabIndex = 27;
            // 
            // buttonStart
            // 
            this.buttonStart.Location = new System.Drawing.Point(290, 324);
            this.buttonStart.Size = new System.Drawing.Size(100, 23);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Text = "Start Recording";
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            this.buttonStart.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.buttonStart.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonStart.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonStart.UseVisualStyleBackColor = false;
            this.buttonStart.TabIndex = 28;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(396, 324);
            this.buttonCancel.Size = new System.Drawing.Size(72, 23);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.buttonCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.buttonCancel.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.TabIndex = 29;
            // 
            // RecordingSetupForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(480, 359);
            this.Controls.Add(this.groupUser);
            this.Controls.Add(this.labelNodes);
            this.Controls.Add(this.cbNodes);
            this.Controls.Add(this.labelStart);
            this.Controls.Add(this.dtpStart);
            this.Controls.Add(this.labelDuration);
            this.Controls.Add(this.nudDays);
            this.Controls.Add(this.nudHours);
            this.Controls.Add(this.cbDVR);
            this.Controls.Add(this.labelChunk);
            this.Controls.Add(this.nudChunk);
            this.Controls.Add(this.labelData);
            this.Controls.Add(this.cbSA);
            this.Controls.Add(this.cbDF);
            this.Controls.Add(this.cbAudio);
            this.Controls.Add(this.cbRX);
            this.Controls.Add(this.cbDMM);
            this.Controls.Add(this.labelDirectory);
            this.Controls.Add(this.tbDirectory);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.labelError);
            this.Controls.Add(this.buttonStart);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RecordingSetupForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Begin Recording";
            ((System.ComponentModel.ISupportInitialize)(this.nudDays)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHours)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudChunk)).EndInit();
            this.groupUser.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
