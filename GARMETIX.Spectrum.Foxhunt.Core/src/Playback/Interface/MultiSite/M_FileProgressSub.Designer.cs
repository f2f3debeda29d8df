namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.MultiSite
{
    partial class M_FileProgressSub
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
            this.labelFile = new System.Windows.Forms.Label();
            this.labelStart = new System.Windows.Forms.Label();
            this.labelStop = new System.Windows.Forms.Label();
            this.trackBar = new GARMETIX.Spectrum.UI.RangeBarTrackbar();
            this.SuspendLayout();
            // 
            // labelFile
            // 
            this.labelFile.AutoEllipsis = true;
            this.labelFile.Location = new System.Drawing.Point(14, 0);
            this.labelFile.Name = "labelFile";
            this.labelFile.Size = new System.Drawing.Size(375, 13);
            this.labelFile.TabIndex = 0;
            // 
            // trackBar
            // 
            this.trackBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trackBar.HeightOfBar = 6;
            this.trackBar.HeightOfMark = 14;
            this.trackBar.InnerColor = System.Drawing.Color.LightSkyBlue;
            this.trackBar.Location = new System.Drawing.Point(3, 13);
            this.trackBar.Name = "trackBar";
            this.trackBar.Size = new System.Drawing.Size(386, 16);
            this.trackBar.TabIndex = 1;
            // 
            // labelStart
            // 
            this.labelStart.Location = new System.Drawing.Point(0, 29);
            this.labelStart.Name = "labelStart";
            this.labelStart.Size = new System.Drawing.Size(203, 13);
            this.labelStart.TabIndex = 2;
            // 
            // labelStop
            // 
            this.labelStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelStop.Location = new System.Drawing.Point(222, 29);
            this.labelStop.Name = "labelStop";
            this.labelStop.Size = new System.Drawing.Size(167, 13);
            this.labelStop.TabIndex = 3;
            this.labelStop.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // M_FileProgressSub
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.labelFile);
            this.Controls.Add(this.trackBar);
            this.Controls.Add(this.labelStart);
            this.Controls.Add(this.labelStop);
            this.Name = "M_FileProgressSub";
            this.Size = new System.Drawing.Size(394, 42);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label labelFile;
        private System.Windows.Forms.Label labelStart;
        private System.Windows.Forms.Label labelStop;
        private GARMETIX.Spectrum.UI.RangeBarTrackbar trackBar;
    }
}
