namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.MultiSite
{
    partial class M_FileProgress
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
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelActive = new System.Windows.Forms.Label();
            this.labelStart = new System.Windows.Forms.Label();
            this.labelStop = new System.Windows.Forms.Label();
            this.trackBar = new GARMETIX.Spectrum.UI.RangeBarTrackbar();
            this.expandCollapse1 = new GARMETIX.Spectrum.UI.ExpandCollapse();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.panelHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Location = new System.Drawing.Point(14, 1);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(125, 13);
            this.labelTitle.TabIndex = 1;
            this.labelTitle.Text = "Node X: Description Title";
            // 
            // labelActive
            // 
            this.labelActive.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelActive.Location = new System.Drawing.Point(301, 1);
            this.labelActive.Name = "labelActive";
            this.labelActive.Size = new System.Drawing.Size(93, 13);
            this.labelActive.TabIndex = 2;
            this.labelActive.Text = "Inactive";
            this.labelActive.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelStart
            // 
            this.labelStart.Location = new System.Drawing.Point(0, 41);
            this.labelStart.Name = "labelStart";
            this.labelStart.Size = new System.Drawing.Size(203, 13);
            this.labelStart.TabIndex = 4;
            this.labelStart.Text = "XXXX/XX/XX @ XX:XX:XX.xxx";
            // 
            // labelStop
            // 
            this.labelStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelStop.Location = new System.Drawing.Point(227, 41);
            this.labelStop.Name = "labelStop";
            this.labelStop.Size = new System.Drawing.Size(167, 13);
            this.labelStop.TabIndex = 5;
            this.labelStop.Text = "XXXX/XX/XX @ XX:XX:XX.xxx";
            this.labelStop.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // trackBar
            // 
            this.trackBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trackBar.HeightOfBar = 8;
            this.trackBar.HeightOfMark = 24;
            this.trackBar.IndicatorValue = 4;
            this.trackBar.InnerColor = System.Drawing.Color.LightGreen;
            this.trackBar.Location = new System.Drawing.Point(3, 13);
            this.trackBar.Name = "trackBar";
            this.trackBar.RangeMaximum = 10;
            this.trackBar.RangeMinimum = 0;
            this.trackBar.Size = new System.Drawing.Size(386, 29);
            this.trackBar.TabIndex = 3;
            this.trackBar.TotalMaximum = 10;
            this.trackBar.TotalMinimum = 0;
            // 
            // expandCollapse1
            // 
            this.expandCollapse1.DisableExpandCollapse = false;
            this.expandCollapse1.Location = new System.Drawing.Point(3, 4);
            this.expandCollapse1.MaximumSize = new System.Drawing.Size(10, 10);
            this.expandCollapse1.MinimumSize = new System.Drawing.Size(10, 10);
            this.expandCollapse1.Mode = GARMETIX.Spectrum.UI.ExpandCollapseMode.Collapsed;
            this.expandCollapse1.Name = "expandCollapse1";
            this.expandCollapse1.Size = new System.Drawing.Size(10, 10);
            this.expandCollapse1.TabIndex = 0;
            this.expandCollapse1.ModeChanged += new GARMETIX.Spectrum.UI.ExpandCollapseEventHandler(this.ExpandCollapse1_ModeChanged);
            // 
            // panelHeader
            // 
            this.panelHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelHeader.Controls.Add(this.labelTitle);
            this.panelHeader.Controls.Add(this.expandCollapse1);
            this.panelHeader.Controls.Add(this.labelActive);
            this.panelHeader.Controls.Add(this.labelStop);
            this.panelHeader.Controls.Add(this.trackBar);
            this.panelHeader.Controls.Add(this.labelStart);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Location = new System.Drawing.Point(0, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(396, 57);
            this.panelHeader.TabIndex = 8;
            // 
            // M_FileProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.panelHeader);
            this.Name = "M_FileProgress";
            this.Size = new System.Drawing.Size(396, 59);
            this.Tag = "15";
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            this.ResumeLayout(false);
        }

        private GARMETIX.Spectrum.UI.ExpandCollapse expandCollapse1;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Label labelActive;
        private GARMETIX.Spectrum.UI.RangeBarTrackbar trackBar;
        private System.Windows.Forms.Label labelStart;
        private System.Windows.Forms.Label labelStop;
        private System.Windows.Forms.Panel panelHeader;
    }
}
