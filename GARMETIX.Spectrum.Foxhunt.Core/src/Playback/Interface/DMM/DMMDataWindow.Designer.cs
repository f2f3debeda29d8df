namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.DMM
{
    partial class DMMDataWindow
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
            System.Windows.Forms.DataVisualization.Charting.StripLine stripLine1 = new System.Windows.Forms.DataVisualization.Charting.StripLine();
            System.Windows.Forms.DataVisualization.Charting.StripLine stripLine2 = new System.Windows.Forms.DataVisualization.Charting.StripLine();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.lblPresent = new GARMETIX.Spectrum.UI.VerticalLabel();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.lblMinTime = new System.Windows.Forms.Label();
            this.lblMaxTime = new System.Windows.Forms.Label();
            this.lblTooltip = new System.Windows.Forms.Label();
            this.view = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.panelTitle = new System.Windows.Forms.Panel();
            this.panelUnderline = new System.Windows.Forms.Panel();
            this.labelTitle = new System.Windows.Forms.Label();
            this.panelControlSurface = new System.Windows.Forms.Panel();
            this.panelReceiver = new System.Windows.Forms.Panel();
            this.lblCalculatedResults = new System.Windows.Forms.Label();
            this.tableLayoutPanel5.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
            this.panelTitle.SuspendLayout();
            this.panelControlSurface.SuspendLayout();
            this.panelReceiver.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 1;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.Controls.Add(this.lblPresent, 0, 1);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Right;
            this.tableLayoutPanel5.Location = new System.Drawing.Point(513, 0);
            this.tableLayoutPanel5.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 3;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(25, 249);
            this.tableLayoutPanel5.TabIndex = 11;
            // 
            // lblPresent
            // 
            this.lblPresent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPresent.ForeColor = System.Drawing.Color.Black;
            this.lblPresent.Location = new System.Drawing.Point(0, 79);
            this.lblPresent.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.lblPresent.Name = "lblPresent";
            this.lblPresent.RenderingMode = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.lblPresent.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblPresent.Size = new System.Drawing.Size(15, 90);
            this.lblPresent.TabIndex = 7;
            this.lblPresent.Text = " Voltage";
            this.lblPresent.TextDrawMode = GARMETIX.Spectrum.UI.DrawMode.BottomUp;
            this.lblPresent.TransparentBackground = false;
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.ColumnCount = 3;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 225F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 225F));
            this.tableLayoutPanel6.Controls.Add(this.lblMinTime, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.lblMaxTime, 2, 0);
            this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel6.Location = new System.Drawing.Point(0, 249);
            this.tableLayoutPanel6.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 1;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel6.Size = new System.Drawing.Size(538, 17);
            this.tableLayoutPanel6.TabIndex = 10;
            // 
            // lblMinTime
            // 
            this.lblMinTime.AutoSize = true;
            this.lblMinTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMinTime.Location = new System.Drawing.Point(3, 0);
            this.lblMinTime.Name = "lblMinTime";
            this.lblMinTime.Size = new System.Drawing.Size(219, 17);
            this.lblMinTime.TabIndex = 2;
            this.lblMinTime.Text = "Time Min";
            this.lblMinTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMaxTime
            // 
            this.lblMaxTime.AutoSize = true;
            this.lblMaxTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMaxTime.Location = new System.Drawing.Point(316, 0);
            this.lblMaxTime.Name = "lblMaxTime";
            this.lblMaxTime.Size = new System.Drawing.Size(219, 17);
            this.lblMaxTime.TabIndex = 4;
            this.lblMaxTime.Text = "Time Max";
            this.lblMaxTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTooltip
            // 
            this.lblTooltip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTooltip.BackColor = System.Drawing.SystemColors.Control;
            this.lblTooltip.ForeColor = System.Drawing.Color.Black;
            this.lblTooltip.Location = new System.Drawing.Point(393, 313);
            this.lblTooltip.Name = "lblTooltip";
            this.lblTooltip.Size = new System.Drawing.Size(145, 26);
            this.lblTooltip.TabIndex = 13;
            this.lblTooltip.Text = "00/00/0000, 0";
            this.lblTooltip.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // view
            // 
            this.view.BackColor = System.Drawing.SystemColors.Control;
            this.view.BorderlineColor = System.Drawing.SystemColors.Control;
            this.view.BorderlineWidth = 0;
            chartArea1.AxisX.InterlacedColor = System.Drawing.Color.Black;
            chartArea1.AxisX.LabelStyle.Enabled = false;
            chartArea1.AxisX.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            chartArea1.AxisX.MajorGrid.Interval = 10D;
            chartArea1.AxisX.MajorTickMark.Enabled = false;
            chartArea1.AxisX.Maximum = 100D;
            chartArea1.AxisX.Minimum = 0D;
            stripLine1.BackColor = System.Drawing.Color.Red;
            stripLine1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            stripLine1.ForeColor = System.Drawing.Color.Red;
            stripLine1.StripWidth = 1E-06D;
            stripLine2.BackColor = System.Drawing.Color.MediumBlue;
            stripLine2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            stripLine2.ForeColor = System.Drawing.Color.MediumBlue;
            stripLine2.StripWidth = 1E-06D;
            chartArea1.AxisX.StripLines.Add(stripLine1);
            chartArea1.AxisX.StripLines.Add(stripLine2);
            chartArea1.AxisY.InterlacedColor = System.Drawing.Color.DimGray;
            chartArea1.AxisY.Interval = 10D;
            chartArea1.AxisY.IsMarginVisible = false;
            chartArea1.AxisY.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            chartArea1.AxisY.LabelStyle.Interval = 20D;
            chartArea1.AxisY.LineColor = System.Drawing.Color.DimGray;
            chartArea1.AxisY.MajorTickMark.Enabled = false;
            chartArea1.AxisY.Maximum = 100D;
            chartArea1.AxisY.MaximumAutoSize = 20F;
            chartArea1.AxisY.Minimum = 0D;
            chartArea1.BackColor = System.Drawing.Color.White;
            chartArea1.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            chartArea1.Name = "ChartArea1";
            chartArea1.Position.Auto = false;
            chartArea1.Position.Height = 100F;
            chartArea1.Position.Width = 100F;
            this.view.ChartAreas.Add(chartArea1);
            this.view.Dock = System.Windows.Forms.DockStyle.Fill;
            legend1.Name = "Legend1";
            this.view.Legends.Add(legend1);
            this.view.Location = new System.Drawing.Point(0, 0);
            this.view.Name = "view";
            this.view.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.Pastel;
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.view.Series.Add(series1);
            this.view.Size = new System.Drawing.Size(513, 249);
            this.view.TabIndex = 12;
            this.view.Text = "chartMaxEnv";
            this.view.FormatNumber += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.FormatNumberEventArgs>(this.view_FormatNumber);
            this.view.Paint += new System.Windows.Forms.PaintEventHandler(this.view_Paint);
            this.view.MouseDown += new System.Windows.Forms.MouseEventHandler(this.view_MouseDown);
            this.view.MouseEnter += new System.EventHandler(this.View_MouseEnter);
            this.view.MouseLeave += new System.EventHandler(this.View_MouseLeave);
            this.view.MouseMove += new System.Windows.Forms.MouseEventHandler(this.View_MouseMove);
            this.view.MouseUp += new System.Windows.Forms.MouseEventHandler(this.view_MouseUp);
            // 
            // panelTitle
            // 
            this.panelTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(71)))), ((int)(((byte)(83)))));
            this.panelTitle.Controls.Add(this.panelUnderline);
            this.panelTitle.Controls.Add(this.labelTitle);
            this.panelTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTitle.Location = new System.Drawing.Point(0, 0);
            this.panelTitle.Name = "panelTitle";
            this.panelTitle.Size = new System.Drawing.Size(538, 41);
            this.panelTitle.TabIndex = 14;
            // 
            // panelUnderline
            // 
            this.panelUnderline.BackColor = System.Drawing.Color.White;
            this.panelUnderline.Location = new System.Drawing.Point(5, 33);
            this.panelUnderline.Name = "panelUnderline";
            this.panelUnderline.Size = new System.Drawing.Size(250, 2);
            this.panelUnderline.TabIndex = 2;
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.ForeColor = System.Drawing.Color.White;
            this.labelTitle.Location = new System.Drawing.Point(1, 11);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(120, 18);
            this.labelTitle.TabIndex = 9;
            this.labelTitle.Text = "Voltage Analysis";
            // 
            // panelControlSurface
            // 
            this.panelControlSurface.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelControlSurface.Controls.Add(this.panelReceiver);
            this.panelControlSurface.Location = new System.Drawing.Point(0, 41);
            this.panelControlSurface.Name = "panelControlSurface";
            this.panelControlSurface.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.panelControlSurface.Size = new System.Drawing.Size(538, 271);
            this.panelControlSurface.TabIndex = 15;
            // 
            // panelReceiver
            // 
            this.panelReceiver.Controls.Add(this.view);
            this.panelReceiver.Controls.Add(this.tableLayoutPanel5);
            this.panelReceiver.Controls.Add(this.tableLayoutPanel6);
            this.panelReceiver.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelReceiver.Location = new System.Drawing.Point(0, 5);
            this.panelReceiver.Name = "panelReceiver";
            this.panelReceiver.Size = new System.Drawing.Size(538, 266);
            this.panelReceiver.TabIndex = 13;
            // 
            // lblCalculatedResults
            // 
            this.lblCalculatedResults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblCalculatedResults.BackColor = System.Drawing.SystemColors.Control;
            this.lblCalculatedResults.ForeColor = System.Drawing.Color.Black;
            this.lblCalculatedResults.Location = new System.Drawing.Point(-3, 315);
            this.lblCalculatedResults.Name = "lblCalculatedResults";
            this.lblCalculatedResults.Size = new System.Drawing.Size(145, 26);
            this.lblCalculatedResults.TabIndex = 16;
            // 
            // DMMDataWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblCalculatedResults);
            this.Controls.Add(this.lblTooltip);
            this.Controls.Add(this.panelControlSurface);
            this.Controls.Add(this.panelTitle);
            this.Name = "DMMDataWindow";
            this.Size = new System.Drawing.Size(538, 341);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
            this.panelTitle.ResumeLayout(false);
            this.panelTitle.PerformLayout();
            this.panelControlSurface.ResumeLayout(false);
            this.panelReceiver.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private GARMETIX.Spectrum.UI.VerticalLabel lblPresent;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.Label lblMinTime;
        private System.Windows.Forms.Label lblMaxTime;
        private System.Windows.Forms.Label lblTooltip;
        private System.Windows.Forms.DataVisualization.Charting.Chart view;
        private System.Windows.Forms.Panel panelTitle;
        private System.Windows.Forms.Panel panelUnderline;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Panel panelControlSurface;
        private System.Windows.Forms.Panel panelReceiver;
        private System.Windows.Forms.Label lblCalculatedResults;
    }
}
