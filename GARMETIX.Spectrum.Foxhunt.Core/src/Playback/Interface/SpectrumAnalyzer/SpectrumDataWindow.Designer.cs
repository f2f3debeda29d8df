namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.SpectrumAnalyzer
{
    partial class SpectrumDataWindow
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
            this.labelFrequency = new System.Windows.Forms.Label();
            this.numFrequency = new System.Windows.Forms.NumericUpDown();
            this.frequencyVsTimeView = new GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.SpectrumAnalyzer.FrequencyVsTimeView();
            ((System.ComponentModel.ISupportInitialize)(this.numFrequency)).BeginInit();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.labelFrequency);
            this.panelTop.Controls.Add(this.numFrequency);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(800, 30);
            this.panelTop.TabIndex = 0;
            // 
            // labelFrequency
            // 
            this.labelFrequency.Location = new System.Drawing.Point(4, 7);
            this.labelFrequency.Name = "labelFrequency";
            this.labelFrequency.Size = new System.Drawing.Size(100, 18);
            this.labelFrequency.Text = "Frequency (MHz):";
            // 
            // numFrequency
            // 
            this.numFrequency.DecimalPlaces = 6;
            this.numFrequency.Increment = new decimal(new int[] { 1, 0, 0, 196608 });
            this.numFrequency.Location = new System.Drawing.Point(108, 5);
            this.numFrequency.Name = "numFrequency";
            this.numFrequency.Size = new System.Drawing.Size(110, 20);
            this.numFrequency.TabIndex = 1;
            this.numFrequency.ValueChanged += new System.EventHandler(this.NumFrequency_ValueChanged);
            // 
            // frequencyVsTimeView
            // 
            this.frequencyVsTimeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.frequencyVsTimeView.Name = "frequencyVsTimeView";
            this.frequencyVsTimeView.TabIndex = 2;
            // 
            // SpectrumDataWindow
            // 
            this.Controls.Add(this.frequencyVsTimeView);
            this.Controls.Add(this.panelTop);
            this.Name = "SpectrumDataWindow";
            this.Size = new System.Drawing.Size(800, 600);
            ((System.ComponentModel.ISupportInitialize)(this.numFrequency)).EndInit();
            this.panelTop.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Label labelFrequency;
        private System.Windows.Forms.NumericUpDown numFrequency;
        private GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.SpectrumAnalyzer.FrequencyVsTimeView frequencyVsTimeView;
    }
}
