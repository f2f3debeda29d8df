namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.DirectionFinder
{
    partial class DFDataWindow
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
            this.panelTop = new System.Windows.Forms.Panel();
            this.btnFilterAnalysis = new GARMETIX.Spectrum.UI.NFCButton();
            this.panelFilter = new System.Windows.Forms.Panel();
            this.zoomedDFView = new GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.DirectionFinder.ZoomedDFView();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.btnFilterAnalysis);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(800, 32);
            this.panelTop.TabIndex = 0;
            // 
            // btnFilterAnalysis
            // 
            this.btnFilterAnalysis.Location = new System.Drawing.Point(4, 4);
            this.btnFilterAnalysis.Name = "btnFilterAnalysis";
            this.btnFilterAnalysis.Size = new System.Drawing.Size(130, 24);
            this.btnFilterAnalysis.TabIndex = 0;
            this.btnFilterAnalysis.Text = "Filter Analysis";
            // 
            // panelFilter
            // 
            this.panelFilter.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelFilter.Name = "panelFilter";
            this.panelFilter.Size = new System.Drawing.Size(230, 568);
            this.panelFilter.TabIndex = 1;
            this.panelFilter.Visible = false;
            // 
            // zoomedDFView
            // 
            this.zoomedDFView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zoomedDFView.Name = "zoomedDFView";
            this.zoomedDFView.TabIndex = 2;
            // 
            // DFDataWindow
            // 
            this.Controls.Add(this.zoomedDFView);
            this.Controls.Add(this.panelFilter);
            this.Controls.Add(this.panelTop);
            this.Name = "DFDataWindow";
            this.Size = new System.Drawing.Size(800, 600);
            this.panelTop.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelTop;
        public GARMETIX.Spectrum.UI.NFCButton btnFilterAnalysis;
        private System.Windows.Forms.Panel panelFilter;
        private GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.DirectionFinder.ZoomedDFView zoomedDFView;
    }
}
