namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.Receiver
{
    partial class ReceiverDataWindow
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
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.StripLine currentTimeLine = new System.Windows.Forms.DataVisualization.Charting.StripLine();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            this.view = new System.Windows.Forms.DataVisualization.Charting.Chart();
            ((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
            this.SuspendLayout();
            // 
            // view
            // 
            currentTimeLine.BackColor = System.Drawing.Color.Red;
            currentTimeLine.StripWidth = 0.2D;
            chartArea1.AxisX.StripLines.Add(currentTimeLine);
            chartArea1.AxisX.Title = "Record";
            chartArea1.AxisY.Title = "S-Meter";
            chartArea1.Name = "ChartArea1";
            legend1.Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Top;
            legend1.Name = "Legend1";
            this.view.ChartAreas.Add(chartArea1);
            this.view.Legends.Add(legend1);
            this.view.Dock = System.Windows.Forms.DockStyle.Fill;
            this.view.Name = "view";
            this.view.TabIndex = 0;
            // 
            // ReceiverDataWindow
            // 
            this.Controls.Add(this.view);
            this.Name = "ReceiverDataWindow";
            this.Size = new System.Drawing.Size(800, 600);
            ((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataVisualization.Charting.Chart view;
    }
}
