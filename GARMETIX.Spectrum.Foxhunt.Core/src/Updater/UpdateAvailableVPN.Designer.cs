namespace GARMETIX.Spectrum.Foxhunt.Core.Updater
{
    partial class UpdateAvailableVPN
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

        private void InitializeComponent()
        {
            this.labelInfo = new System.Windows.Forms.Label();
            this.textBoxChangeLog = new System.Windows.Forms.TextBox();
            this.buttonDownload = new System.Windows.Forms.Button();
            this.buttonRemindMeLater = new System.Windows.Forms.Button();
            this.buttonDoNotDownload = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelInfo
            // 
            this.labelInfo.Location = new System.Drawing.Point(12, 9);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(460, 18);
            this.labelInfo.TabIndex = 0;
            this.labelInfo.Text = "A new version is available. Changes since your version:";
            // 
            // textBoxChangeLog
            // 
            this.textBoxChangeLog.Location = new System.Drawing.Point(12, 30);
            this.textBoxChangeLog.Multiline = true;
            this.textBoxChangeLog.Name = "textBoxChangeLog";
            this.textBoxChangeLog.ReadOnly = true;
            this.textBoxChangeLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxChangeLog.Size = new System.Drawing.Size(460, 260);
            this.textBoxChangeLog.TabIndex = 1;
            // 
            // buttonDownload
            // 
            this.buttonDownload.Location = new System.Drawing.Point(12, 300);
            this.buttonDownload.Name = "buttonDownload";
            this.buttonDownload.Size = new System.Drawing.Size(145, 27);
            this.buttonDownload.TabIndex = 2;
            this.buttonDownload.Text = "Download and Install";
            this.buttonDownload.Click += new System.EventHandler(this.buttonDownload_Click);
            // 
            // buttonRemindMeLater
            // 
            this.buttonRemindMeLater.Location = new System.Drawing.Point(169, 300);
            this.buttonRemindMeLater.Name = "buttonRemindMeLater";
            this.buttonRemindMeLater.Size = new System.Drawing.Size(145, 27);
            this.buttonRemindMeLater.TabIndex = 3;
            this.buttonRemindMeLater.Text = "Remind Me Later";
            this.buttonRemindMeLater.Click += new System.EventHandler(this.buttonRemindMeLater_Click);
            // 
            // buttonDoNotDownload
            // 
            this.buttonDoNotDownload.Location = new System.Drawing.Point(327, 300);
            this.buttonDoNotDownload.Name = "buttonDoNotDownload";
            this.buttonDoNotDownload.Size = new System.Drawing.Size(145, 27);
            this.buttonDoNotDownload.TabIndex = 4;
            this.buttonDoNotDownload.Text = "Do Not Download";
            this.buttonDoNotDownload.Click += new System.EventHandler(this.buttonDoNotDownload_Click);
            // 
            // UpdateAvailableVPN
            // 
            this.ClientSize = new System.Drawing.Size(484, 339);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.textBoxChangeLog);
            this.Controls.Add(this.buttonDownload);
            this.Controls.Add(this.buttonRemindMeLater);
            this.Controls.Add(this.buttonDoNotDownload);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateAvailableVPN";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelInfo;
        private System.Windows.Forms.TextBox textBoxChangeLog;
        private System.Windows.Forms.Button buttonDownload;
        private System.Windows.Forms.Button buttonRemindMeLater;
        private System.Windows.Forms.Button buttonDoNotDownload;
    }
}
