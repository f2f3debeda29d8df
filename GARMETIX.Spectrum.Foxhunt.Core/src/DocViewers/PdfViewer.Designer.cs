namespace GARMETIX.Spectrum.Foxhunt.Core.DocViewers
{
    partial class PdfViewer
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
            this.labelPath = new System.Windows.Forms.Label();
            this.buttonOpen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelInfo
            // 
            this.labelInfo.Location = new System.Drawing.Point(12, 12);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(420, 18);
            this.labelInfo.TabIndex = 0;
            this.labelInfo.Text = "The user manual has been saved as:";
            // 
            // labelPath
            // 
            this.labelPath.Location = new System.Drawing.Point(12, 34);
            this.labelPath.Name = "labelPath";
            this.labelPath.Size = new System.Drawing.Size(420, 36);
            this.labelPath.TabIndex = 1;
            // 
            // buttonOpen
            // 
            this.buttonOpen.Location = new System.Drawing.Point(312, 76);
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.Size = new System.Drawing.Size(120, 25);
            this.buttonOpen.TabIndex = 2;
            this.buttonOpen.Text = "Open in PDF Reader";
            this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
            // 
            // PdfViewer
            // 
            this.AcceptButton = this.buttonOpen;
            this.ClientSize = new System.Drawing.Size(444, 113);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.labelPath);
            this.Controls.Add(this.buttonOpen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "PdfViewer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "User Manual";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label labelInfo;
        private System.Windows.Forms.Label labelPath;
        private System.Windows.Forms.Button buttonOpen;
    }
}
