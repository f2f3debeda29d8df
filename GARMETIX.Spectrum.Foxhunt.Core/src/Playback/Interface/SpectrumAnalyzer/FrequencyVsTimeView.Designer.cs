using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.SpectrumAnalyzer {
  partial class FrequencyVsTimeView {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    private void InitializeComponent() {
      ChartArea chartArea1 = new ChartArea();
      StripLine currentTimeLine = new StripLine();
      StripLine markerLine = new StripLine();
      Series series1 = new Series();
      view = new Chart();
      tableLayoutPanel6 = new TableLayoutPanel();
      lblMinTime = new Label();
      lblMaxTime = new Label();
      tableLayoutPanel5 = new TableLayoutPanel();
      lblPresent = new GARMETIX.Spectrum.UI.VerticalLabel();
      tableLayoutPanel1 = new TableLayoutPanel();
      tableLayoutPanel2 = new TableLayoutPanel();
      lblFrequency = new Label();
      lblTooltip = new Label();
      ((System.ComponentModel.ISupportInitialize)(view)).BeginInit();
      tableLayoutPanel6.SuspendLayout();
      tableLayoutPanel5.SuspendLayout();
      tableLayoutPanel1.SuspendLayout();
      tableLayoutPanel2.SuspendLayout();
      SuspendLayout();
      // 
      // view
      // 
      view.BackColor = SystemColors.Control;
      view.BorderlineWidth = 0;
      chartArea1.AxisX.LabelStyle.Enabled = false;
      chartArea1.AxisX.MajorTickMark.Enabled = false;
      currentTimeLine.BackColor = Color.Red;
      currentTimeLine.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
      currentTimeLine.ForeColor = Color.Red;
      currentTimeLine.StripWidth = 1D;
      currentTimeLine.Text = "Current Time";
      markerLine.BackColor = Color.DarkBlue;
      markerLine.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
      markerLine.ForeColor = Color.DarkBlue;
      markerLine.StripWidth = 1D;
      markerLine.Text = "Marker";
      chartArea1.AxisX.StripLines.Add(currentTimeLine);
      chartArea1.AxisX.StripLines.Add(markerLine);
      chartArea1.AxisY.IsLabelAutoFit = false;
      chartArea1.AxisY.LabelStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      chartArea1.AxisY.MajorTickMark.Enabled = false;
      chartArea1.Name = "ChartArea1";
      chartArea1.Position.Auto = false;
      chartArea1.Position.Height = 100F;
      chartArea1.Position.Width = 100F;
      view.ChartAreas.Add(chartArea1);
      view.Dock = DockStyle.Fill;
      view.Location = new Point(0, 20);
      view.Name = "view";
      series1.ChartArea = "ChartArea1";
      series1.ChartType = SeriesChartType.Line;
      series1.Name = "Series1";
      view.Series.Add(series1);
      view.Size = new Size(494, 341);
      view.TabIndex = 1;
      view.Text = "chart1";
      view.MouseEnter += new System.EventHandler(View_MouseEnter);
      view.MouseLeave += new System.EventHandler(View_MouseLeave);
      view.MouseMove += new MouseEventHandler(View_MouseMove);
      // 
      // tableLayoutPanel6
      // 
      tableLayoutPanel6.ColumnCount = 3;
      tableLayoutPanel6.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 225F));
      tableLayoutPanel6.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      tableLayoutPanel6.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 225F));
      tableLayoutPanel6.Controls.Add(lblMinTime, 0, 0);
      tableLayoutPanel6.Controls.Add(lblMaxTime, 2, 0);
      tableLayoutPanel6.Dock = DockStyle.Bottom;
      tableLayoutPanel6.Location = new Point(0, 361);
      tableLayoutPanel6.Margin = new Padding(0);
      tableLayoutPanel6.Name = "tableLayoutPanel6";
      tableLayoutPanel6.RowCount = 1;
      tableLayoutPanel6.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
      tableLayoutPanel6.Size = new Size(519, 17);
      tableLayoutPanel6.TabIndex = 6;
      // 
      // lblMinTime
      // 
      lblMinTime.AutoSize = true;
      lblMinTime.Dock = DockStyle.Fill;
      lblMinTime.Location = new Point(3, 0);
      lblMinTime.Name = "lblMinTime";
      lblMinTime.Size = new Size(219, 17);
      lblMinTime.TabIndex = 2;
      lblMinTime.Text = "Time Min";
      lblMinTime.TextAlign = ContentAlignment.MiddleLeft;
      // 
      // lblMaxTime
      // 
      lblMaxTime.AutoSize = true;
      lblMaxTime.Dock = DockStyle.Fill;
      lblMaxTime.Location = new Point(297, 0);
      lblMaxTime.Name = "lblMaxTime";
      lblMaxTime.Size = new Size(219, 17);
      lblMaxTime.TabIndex = 4;
      lblMaxTime.Text = "Time Max";
      lblMaxTime.TextAlign = ContentAlignment.MiddleRight;
      // 
      // tableLayoutPanel5
      // 
      tableLayoutPanel5.ColumnCount = 1;
      tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      tableLayoutPanel5.Controls.Add(lblPresent, 0, 1);
      tableLayoutPanel5.Dock = DockStyle.Right;
      tableLayoutPanel5.Location = new Point(494, 20);
      tableLayoutPanel5.Margin = new Padding(0);
      tableLayoutPanel5.Name = "tableLayoutPanel5";
      tableLayoutPanel5.RowCount = 3;
      tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
      tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Absolute, 70F));
      tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
      tableLayoutPanel5.Size = new Size(25, 341);
      tableLayoutPanel5.TabIndex = 8;
      // 
      // lblPresent
      // 
      lblPresent.ForeColor = Color.Black;
      lblPresent.Location = new Point(0, 135);
      lblPresent.Margin = new Padding(0, 0, 10, 0);
      lblPresent.Name = "lblPresent";
      lblPresent.RenderingMode = System.Drawing.Text.TextRenderingHint.SystemDefault;
      lblPresent.RightToLeft = RightToLeft.No;
      lblPresent.Size = new Size(15, 70);
      lblPresent.TabIndex = 7;
      lblPresent.Text = "Power in dBm";
      lblPresent.TextDrawMode = GARMETIX.Spectrum.UI.DrawMode.TopBottom;
      lblPresent.TransparentBackground = false;
      // 
      // tableLayoutPanel1
      // 
      tableLayoutPanel1.ColumnCount = 1;
      tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      tableLayoutPanel1.Controls.Add(tableLayoutPanel2, 0, 0);
      tableLayoutPanel1.Dock = DockStyle.Top;
      tableLayoutPanel1.Location = new Point(0, 0);
      tableLayoutPanel1.Name = "tableLayoutPanel1";
      tableLayoutPanel1.RowCount = 1;
      tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
      tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
      tableLayoutPanel1.Size = new Size(519, 20);
      tableLayoutPanel1.TabIndex = 9;
      // 
      // tableLayoutPanel2
      // 
      tableLayoutPanel2.ColumnCount = 3;
      tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
      tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 350F));
      tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
      tableLayoutPanel2.Controls.Add(lblFrequency, 1, 0);
      tableLayoutPanel2.Dock = DockStyle.Fill;
      tableLayoutPanel2.Location = new Point(0, 0);
      tableLayoutPanel2.Margin = new Padding(0);
      tableLayoutPanel2.Name = "tableLayoutPanel2";
      tableLayoutPanel2.RowCount = 1;
      tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
      tableLayoutPanel2.Size = new Size(519, 20);
      tableLayoutPanel2.TabIndex = 2;
      // 
      // lblFrequency
      // 
      lblFrequency.AutoSize = true;
      lblFrequency.Dock = DockStyle.Fill;
      lblFrequency.Location = new Point(87, 0);
      lblFrequency.Name = "lblFrequency";
      lblFrequency.Size = new Size(344, 20);
      lblFrequency.TabIndex = 2;
      lblFrequency.Text = "000.000 MHz";
      lblFrequency.TextAlign = ContentAlignment.MiddleCenter;
      // 
      // lblTooltip
      // 
      lblTooltip.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      lblTooltip.BackColor = Color.Black;
      lblTooltip.ForeColor = Color.White;
      lblTooltip.Location = new Point(399, 28);
      lblTooltip.Name = "lblTooltip";
      lblTooltip.Size = new Size(95, 26);
      lblTooltip.TabIndex = 10;
      lblTooltip.Text = "00:00:00.000 AM\r\n000.0 dBm";
      lblTooltip.TextAlign = ContentAlignment.TopRight;
      lblTooltip.Visible = false;
      // 
      // FrequencyVsTimeView
      // 
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add(lblTooltip);
      Controls.Add(view);
      Controls.Add(tableLayoutPanel5);
      Controls.Add(tableLayoutPanel1);
      Controls.Add(tableLayoutPanel6);
      Name = "FrequencyVsTimeView";
      Size = new Size(519, 378);
      ((System.ComponentModel.ISupportInitialize)(view)).EndInit();
      tableLayoutPanel6.ResumeLayout(false);
      tableLayoutPanel6.PerformLayout();
      tableLayoutPanel5.ResumeLayout(false);
      tableLayoutPanel1.ResumeLayout(false);
      tableLayoutPanel2.ResumeLayout(false);
      tableLayoutPanel2.PerformLayout();
      ResumeLayout(false);
    }
    #endregion

    private Chart view;
    private TableLayoutPanel tableLayoutPanel6;
    private Label lblMinTime;
    private Label lblMaxTime;
    private TableLayoutPanel tableLayoutPanel5;
    private GARMETIX.Spectrum.UI.VerticalLabel lblPresent;
    private TableLayoutPanel tableLayoutPanel1;
    private TableLayoutPanel tableLayoutPanel2;
    private Label lblFrequency;
    private Label lblTooltip;
  }
}
