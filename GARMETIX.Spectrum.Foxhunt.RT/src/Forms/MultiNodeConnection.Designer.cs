namespace GARMETIX.Spectrum.Foxhunt.RT.Forms
{
    partial class MultiNodeConnection
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelGeneral;
        private System.Windows.Forms.DataGridView gridNodes;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnDataPort;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAudioPort;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnFtpPort;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnDescription;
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
            this.labelGeneral = new System.Windows.Forms.Label();
            this.gridNodes = new System.Windows.Forms.DataGridView();
            this.columnAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnDataPort = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAudioPort = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnFtpPort = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonConnect = new GARMETIX.Spectrum.UI.NFCButton();
            this.buttonCancel = new GARMETIX.Spectrum.UI.NFCButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridNodes)).BeginInit();
            this.SuspendLayout();
            // 
            // labelGeneral
            // 
            this.labelGeneral.Location = new System.Drawing.Point(12, 9);
            this.labelGeneral.Name = "labelGeneral";
            this.labelGeneral.Size = new System.Drawing.Size(560, 20);
            this.labelGeneral.Text = "Enter one node a row: IP address, ports and a description.";
            // 
            // columnAddress
            // 
            this.columnAddress.HeaderText = "IP Address";
            this.columnAddress.Name = "columnAddress";
            this.columnAddress.Width = 120;
            // 
            // columnDataPort
            // 
            this.columnDataPort.HeaderText = "Data Port";
            this.columnDataPort.Name = "columnDataPort";
            this.columnDataPort.Width = 70;
            // 
            // columnAudioPort
            // 
            this.columnAudioPort.HeaderText = "Audio Port";
            this.columnAudioPort.Name = "columnAudioPort";
            this.columnAudioPort.Width = 70;
            // 
            // columnFtpPort
            // 
            this.columnFtpPort.HeaderText = "FTP Port";
            this.columnFtpPort.Name = "columnFtpPort";
            this.columnFtpPort.Width = 70;
            // 
            // columnDescription
            // 
            this.columnDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnDescription.HeaderText = "Description";
            this.columnDescription.Name = "columnDescription";
            // 
            // gridNodes
            // 
            this.gridNodes.AllowUserToResizeRows = false;
            this.gridNodes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridNodes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnAddress,
            this.columnDataPort,
            this.columnAudioPort,
            this.columnFtpPort,
            this.columnDescription});
            this.gridNodes.Location = new System.Drawing.Point(12, 32);
            this.gridNodes.Name = "gridNodes";
            this.gridNodes.RowHeadersWidth = 24;
            this.gridNodes.Size = new System.Drawing.Size(560, 220);
            this.gridNodes.TabIndex = 0;
            this.gridNodes.DefaultValuesNeeded += new System.Windows.Forms.DataGridViewRowEventHandler(this.gridNodes_DefaultValuesNeeded);
            // 
            // buttonConnect
            // 
            this.buttonConnect.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.buttonConnect.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonConnect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonConnect.Location = new System.Drawing.Point(416, 262);
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Size = new System.Drawing.Size(75, 23);
            this.buttonConnect.TabIndex = 1;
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
            this.buttonCancel.Location = new System.Drawing.Point(497, 262);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            // 
            // MultiNodeConnection
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(584, 297);
            this.Controls.Add(this.labelGeneral);
            this.Controls.Add(this.gridNodes);
            this.Controls.Add(this.buttonConnect);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MultiNodeConnection";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Multiple New Nodes";
            ((System.ComponentModel.ISupportInitialize)(this.gridNodes)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
