namespace GARMETIX.Spectrum.Foxhunt.RT.Forms
{
    partial class NodeConnection
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelAddress;
        private System.Windows.Forms.TextBox tbAddress;
        private System.Windows.Forms.Label labelAddressError;
        private System.Windows.Forms.Label labelDataPort;
        private System.Windows.Forms.NumericUpDown nudDataPort;
        private System.Windows.Forms.Label labelAudioPort;
        private System.Windows.Forms.NumericUpDown nudAudioPort;
        private System.Windows.Forms.Label labelFtpPort;
        private System.Windows.Forms.NumericUpDown nudFtpPort;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.TextBox tbDescription;
        private GARMETIX.Spectrum.UI.NFCButton buttonConnect;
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
            this.labelAddress = new System.Windows.Forms.Label();
            this.tbAddress = new System.Windows.Forms.TextBox();
            this.labelAddressError = new System.Windows.Forms.Label();
            this.labelDataPort = new System.Windows.Forms.Label();
            this.nudDataPort = new System.Windows.Forms.NumericUpDown();
            this.labelAudioPort = new System.Windows.Forms.Label();
            this.nudAudioPort = new System.Windows.Forms.NumericUpDown();
            this.labelFtpPort = new System.Windows.Forms.Label();
            this.nudFtpPort = new System.Windows.Forms.NumericUpDown();
            this.labelDescription = new System.Windows.Forms.Label();
            this.tbDescription = new System.Windows.Forms.TextBox();
            this.buttonConnect = new GARMETIX.Spectrum.UI.NFCButton();
            this.buttonCancel = new GARMETIX.Spectrum.UI.NFCButton();
            ((System.ComponentModel.ISupportInitialize)(this.nudDataPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAudioPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFtpPort)).BeginInit();
            this.SuspendLayout();
            // 
            // labelAddress
            // 
            this.labelAddress.Location = new System.Drawing.Point(12, 15);
            this.labelAddress.Name = "labelAddress";
            this.labelAddress.Size = new System.Drawing.Size(90, 20);
            this.labelAddress.Text = "IP Address";
            this.labelAddress.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbAddress
            // 
            this.tbAddress.Location = new System.Drawing.Point(108, 15);
            this.tbAddress.Name = "tbAddress";
            this.tbAddress.Size = new System.Drawing.Size(120, 20);
            this.tbAddress.TabIndex = 0;
            // 
            // labelAddressError
            // 
            this.labelAddressError.ForeColor = System.Drawing.Color.Red;
            this.labelAddressError.Location = new System.Drawing.Point(234, 15);
            this.labelAddressError.Name = "labelAddressError";
            this.labelAddressError.Size = new System.Drawing.Size(100, 20);
            this.labelAddressError.Text = "Invalid Address";
            this.labelAddressError.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelAddressError.Visible = false;
            // 
            // labelDataPort
            // 
            this.labelDataPort.Location = new System.Drawing.Point(12, 41);
            this.labelDataPort.Name = "labelDataPort";
            this.labelDataPort.Size = new System.Drawing.Size(90, 20);
            this.labelDataPort.Text = "Data Port";
            this.labelDataPort.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // nudDataPort
            // 
            this.nudDataPort.Location = new System.Drawing.Point(108, 41);
            this.nudDataPort.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
            this.nudDataPort.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
            this.nudDataPort.Name = "nudDataPort";
            this.nudDataPort.Size = new System.Drawing.Size(70, 20);
            this.nudDataPort.TabIndex = 1;
            this.nudDataPort.Value = new decimal(new int[] { 9202, 0, 0, 0 });
            // 
            // labelAudioPort
            // 
            this.labelAudioPort.Location = new System.Drawing.Point(12, 67);
            this.labelAudioPort.Name = "labelAudioPort";
            this.labelAudioPort.Size = new System.Drawing.Size(90, 20);
            this.labelAudioPort.Text = "Audio Port";
            this.labelAudioPort.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // nudAudioPort
            // 
            this.nudAudioPort.Location = new System.Drawing.Point(108, 67);
            this.nudAudioPort.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
            this.nudAudioPort.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
            this.nudAudioPort.Name = "nudAudioPort";
            this.nudAudioPort.Size = new System.Drawing.Size(70, 20);
            this.nudAudioPort.TabIndex = 2;
            this.nudAudioPort.Value = new decimal(new int[] { 9300, 0, 0, 0 });
            // 
            // labelFtpPort
            // 
            this.labelFtpPort.Location = new System.Drawing.Point(12, 93);
            this.labelFtpPort.Name = "labelFtpPort";
            this.labelFtpPort.Size = new System.Drawing.Size(90, 20);
            this.labelFtpPort.Text = "FTP Port";
            this.labelFtpPort.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // nudFtpPort
            // 
            this.nudFtpPort.Location = new System.Drawing.Point(108, 93);
            this.nudFtpPort.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
            this.nudFtpPort.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
            this.nudFtpPort.Name = "nudFtpPort";
            this.nudFtpPort.Size = new System.Drawing.Size(70, 20);
            this.nudFtpPort.TabIndex = 3;
            this.nudFtpPort.Value = new decimal(new int[] { 9300, 0, 0, 0 });
            // 
            // labelDescription
            // 
            this.labelDescription.Location = new System.Drawing.Point(12, 119);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(90, 20);
            this.labelDescription.Text = "Description";
            this.labelDescription.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbDescription
            // 
            this.tbDescription.Location = new System.Drawing.Point(108, 119);
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.Size = new System.Drawing.Size(226, 20);
            this.tbDescription.TabIndex = 4;
            // 
            // buttonConnect
            // 
            this.buttonConnect.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.buttonConnect.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonConnect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonConnect.Location = new System.Drawing.Point(178, 152);
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Size = new System.Drawing.Size(75, 23);
            this.buttonConnect.TabIndex = 5;
            this.buttonConnect.Text = "Connect";
            this.buttonConnect.UseVisualStyleBackColor = false;
            this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.Location = new System.Drawing.Point(259, 152);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            // 
            // NodeConnection
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(346, 187);
            this.Controls.Add(this.labelAddress);
            this.Controls.Add(this.tbAddress);
            this.Controls.Add(this.labelAddressError);
            this.Controls.Add(this.labelDataPort);
            this.Controls.Add(this.nudDataPort);
            this.Controls.Add(this.labelAudioPort);
            this.Controls.Add(this.nudAudioPort);
            this.Controls.Add(this.labelFtpPort);
            this.Controls.Add(this.nudFtpPort);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.tbDescription);
            this.Controls.Add(this.buttonConnect);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NodeConnection";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add New Node";
            ((System.ComponentModel.ISupportInitialize)(this.nudDataPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAudioPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFtpPort)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
