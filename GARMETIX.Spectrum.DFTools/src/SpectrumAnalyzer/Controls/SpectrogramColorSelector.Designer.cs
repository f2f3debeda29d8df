namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Controls
{
    partial class SpectrogramColorSelector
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
            this.legendsPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // legendsPanel
            // 
            this.legendsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.legendsPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.legendsPanel.Location = new System.Drawing.Point(0, 0);
            this.legendsPanel.Name = "legendsPanel";
            this.legendsPanel.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.legendsPanel.Size = new System.Drawing.Size(300, 196);
            this.legendsPanel.TabIndex = 0;
            this.legendsPanel.WrapContents = false;
            // 
            // SpectrogramColorSelector
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.legendsPanel);
            this.Name = "SpectrogramColorSelector";
            this.Size = new System.Drawing.Size(300, 196);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.FlowLayoutPanel legendsPanel;
    }
}
