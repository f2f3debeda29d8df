namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.GPS
{
    partial class GPSDataWindow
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
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.tableColorMap = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lblMinMidVal = new System.Windows.Forms.Label();
            this.lblMinVal = new System.Windows.Forms.Label();
            this.lblMaxMidVal = new System.Windows.Forms.Label();
            this.lblMaxVal = new System.Windows.Forms.Label();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.pbColorMapLegend = new System.Windows.Forms.PictureBox();
            this.view = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.buttonRX = new GARMETIX.Spectrum.UI.NFCRadioButton();
            this.buttonDF = new GARMETIX.Spectrum.UI.NFCRadioButton();
            this.buttonSA = new GARMETIX.Spectrum.UI.NFCRadioButton();
            this.buttonGPS = new GARMETIX.Spectrum.UI.NFCRadioButton();
            this.lblCurrentStats = new System.Windows.Forms.Label();
            this.panelTitle = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panelUnderline = new System.Windows.Forms.Panel();
            this.labelTitle = new System.Windows.Forms.Label();
            this.panelControlSurface = new System.Windows.Forms.Panel();
            this.panelGPS = new System.Windows.Forms.Panel();
            this.tableColorMap.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbColorMapLegend)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.view)).BeginInit();
            this.panelTitle.SuspendLayout();
            this.panelControlSurface.SuspendLayout();
            this.panelGPS.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableColorMap
            // 
            this.tableColorMap.ColumnCount = 1;
            this.tableColorMap.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableColorMap.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableColorMap.Controls.Add(this.tableLayoutPanel3, 0, 1);
            this.tableColorMap.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableColorMap.Location = new System.Drawing.Point(0, 0);
            this.tableColorMap.Name = "tableColorMap";
            this.tableColorMap.RowCount = 2;
            this.tableColorMap.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableColorMap.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableColorMap.Size = new System.Drawing.Size(609, 39);
            this.tableColorMap.TabIndex = 7;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 7;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 81F));
            this.tableLayoutPanel2.Controls.Add(this.lblMinMidVal, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblMinVal, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblMaxMidVal, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblMaxVal, 6, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(609, 19);
            this.tableLayoutPanel2.TabIndex = 2;
            // 
            // lblMinMidVal
            // 
            this.lblMinMidVal.AutoSize = true;
            this.lblMinMidVal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMinMidVal.Location = new System.Drawing.Point(179, 0);
            this.lblMinMidVal.Name = "lblMinMidVal";
            this.lblMinMidVal.Size = new System.Drawing.Size(69, 19);
            this.lblMinMidVal.TabIndex = 3;
            this.lblMinMidVal.Text = "-100 dB";
            this.lblMinMidVal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblMinVal
            // 
            this.lblMinVal.AutoSize = true;
            this.lblMinVal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMinVal.Location = new System.Drawing.Point(3, 0);
            this.lblMinVal.Name = "lblMinVal";
            this.lblMinVal.Size = new System.Drawing.Size(69, 19);
            this.lblMinVal.TabIndex = 2;
            this.lblMinVal.Text = "-150 dB";
            this.lblMinVal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblMaxMidVal
            // 
            this.lblMaxMidVal.AutoSize = true;
            this.lblMaxMidVal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMaxMidVal.Location = new System.Drawing.Point(355, 0);
            this.lblMaxMidVal.Name = "lblMaxMidVal";
            this.lblMaxMidVal.Size = new System.Drawing.Size(69, 19);
            this.lblMaxMidVal.TabIndex = 4;
            this.lblMaxMidVal.Text = "-50 dB";
            this.lblMaxMidVal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblMaxVal
            // 
            this.lblMaxVal.AutoSize = true;
            this.lblMaxVal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMaxVal.Location = new System.Drawing.Point(531, 0);
            this.lblMaxVal.Name = "lblMaxVal";
            this.lblMaxVal.Size = new System.Drawing.Size(75, 19);
            this.lblMaxVal.TabIndex = 5;
            this.lblMaxVal.Text = "0 dB";
            this.lblMaxVal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 3;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel3.Controls.Add(this.pbColorMapLegend, 1, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 19);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(609, 20);
            this.tableLayoutPanel3.TabIndex = 3;
            // 
            // pbColorMapLegend
            // 
            this.pbColorMapLegend.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbColorMapLegend.Location = new System.Drawing.Point(25, 0);
            this.pbColorMapLegend.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.pbColorMapLegend.Name = "pbColorMapLegend";
            this.pbColorMapLegend.Size = new System.Drawing.Size(558, 17);
            this.pbColorMapLegend.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbColorMapLegend.TabIndex = 0;
            this.pbColorMapLegend.TabStop = false;
            this.pbColorMapLegend.Click += new System.EventHandler(this.pbColorMapLegend_Click);
            // 
            // view
            // 
            this.view.BackColor = System.Drawing.SystemColors.Control;
            this.view.BorderlineColor = System.Drawing.SystemColors.Control;
            chartArea1.AxisX.LabelStyle.Enabled = false;
            chartArea1.AxisX.LineColor = System.Drawing.SystemColors.Control;
            chartArea1.AxisX.LineWidth = 0;
            chartArea1.AxisX.MajorGrid.Enabled = false;
            chartArea1.AxisX.MajorTickMark.Enabled = false;
            chartArea1.AxisY.LabelStyle.Enabled = false;
            chartArea1.AxisY.LineColor = System.Drawing.SystemColors.Control;
            chartArea1.AxisY.LineWidth = 0;
            chartArea1.AxisY.MajorGrid.Enabled = false;
            chartArea1.AxisY.MajorTickMark.Enabled = false;
            chartArea1.BackColor = System.Drawing.SystemColors.Control;
            chartArea1.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            chartArea1.BorderWidth = 0;
            chartArea1.InnerPlotPosition.Auto = false;
            chartArea1.InnerPlotPosition.Height = 100F;
            chartArea1.InnerPlotPosition.Width = 100F;
            chartArea1.Name = "ChartArea1";
            chartArea1.Position.Auto = false;
            chartArea1.Position.Height = 100F;
            chartArea1.Position.Width = 100F;
            this.view.ChartAreas.Add(chartArea1);
            this.view.Dock = System.Windows.Forms.DockStyle.Fill;
            this.view.Location = new System.Drawing.Point(0, 39);
            this.view.Name = "view";
            series1.ChartArea = "ChartArea1";
            series1.Name = "Series1";
            this.view.Series.Add(series1);
            this.view.Size = new System.Drawing.Size(609, 266);
            this.view.TabIndex = 10;
            this.view.Text = "chart1";
            this.view.SizeChanged += new System.EventHandler(this.view_SizeChanged);
            // 
            // buttonRX
            // 
            this.buttonRX.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonRX.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.buttonRX.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonRX.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonRX.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.buttonRX.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.buttonRX.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRX.ForeColor = System.Drawing.Color.Black;
            this.buttonRX.Location = new System.Drawing.Point(537, 0);
            this.buttonRX.Margin = new System.Windows.Forms.Padding(0, 2, 2, 2);
            this.buttonRX.Name = "buttonRX";
            this.buttonRX.Size = new System.Drawing.Size(74, 41);
            this.buttonRX.TabIndex = 6;
            this.buttonRX.TabStop = true;
            this.buttonRX.Text = "RX Power";
            this.buttonRX.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonRX.UseVisualStyleBackColor = false;
            this.buttonRX.Click += new System.EventHandler(this.ButtonRX_Click);
            // 
            // buttonDF
            // 
            this.buttonDF.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonDF.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.buttonDF.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonDF.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonDF.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.buttonDF.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.buttonDF.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDF.ForeColor = System.Drawing.Color.Black;
            this.buttonDF.Location = new System.Drawing.Point(379, 0);
            this.buttonDF.Margin = new System.Windows.Forms.Padding(0, 2, 2, 2);
            this.buttonDF.Name = "buttonDF";
            this.buttonDF.Size = new System.Drawing.Size(74, 41);
            this.buttonDF.TabIndex = 7;
            this.buttonDF.TabStop = true;
            this.buttonDF.Text = "DF Power";
            this.buttonDF.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonDF.UseVisualStyleBackColor = false;
            this.buttonDF.Click += new System.EventHandler(this.ButtonDF_Click);
            // 
            // buttonSA
            // 
            this.buttonSA.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonSA.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.buttonSA.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonSA.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonSA.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.buttonSA.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.buttonSA.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSA.ForeColor = System.Drawing.Color.Black;
            this.buttonSA.Location = new System.Drawing.Point(458, 0);
            this.buttonSA.Margin = new System.Windows.Forms.Padding(0, 2, 2, 2);
            this.buttonSA.Name = "buttonSA";
            this.buttonSA.Size = new System.Drawing.Size(74, 41);
            this.buttonSA.TabIndex = 5;
            this.buttonSA.TabStop = true;
            this.buttonSA.Text = "SA Power";
            this.buttonSA.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonSA.UseVisualStyleBackColor = false;
            this.buttonSA.Click += new System.EventHandler(this.ButtonSA_Click);
            // 
            // buttonGPS
            // 
            this.buttonGPS.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonGPS.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.buttonGPS.Checked = true;
            this.buttonGPS.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonGPS.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonGPS.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.buttonGPS.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.buttonGPS.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonGPS.ForeColor = System.Drawing.Color.Black;
            this.buttonGPS.Location = new System.Drawing.Point(300, 0);
            this.buttonGPS.Margin = new System.Windows.Forms.Padding(0, 0, 2, 2);
            this.buttonGPS.Name = "buttonGPS";
            this.buttonGPS.Size = new System.Drawing.Size(74, 41);
            this.buttonGPS.TabIndex = 4;
            this.buttonGPS.TabStop = true;
            this.buttonGPS.Text = "Plain GPS";
            this.buttonGPS.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonGPS.UseVisualStyleBackColor = false;
            this.buttonGPS.Click += new System.EventHandler(this.ButtonGPS_Click);
            // 
            // lblCurrentStats
            // 
            this.lblCurrentStats.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblCurrentStats.Location = new System.Drawing.Point(0, 305);
            this.lblCurrentStats.Margin = new System.Windows.Forms.Padding(0);
            this.lblCurrentStats.Name = "lblCurrentStats";
            this.lblCurrentStats.Size = new System.Drawing.Size(609, 15);
            this.lblCurrentStats.TabIndex = 8;
            this.lblCurrentStats.Text = "label1";
            this.lblCurrentStats.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // panelTitle
            // 
            this.panelTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(71)))), ((int)(((byte)(83)))));
            this.panelTitle.Controls.Add(this.panel4);
            this.panelTitle.Controls.Add(this.buttonGPS);
            this.panelTitle.Controls.Add(this.panel1);
            this.panelTitle.Controls.Add(this.buttonDF);
            this.panelTitle.Controls.Add(this.panel3);
            this.panelTitle.Controls.Add(this.buttonSA);
            this.panelTitle.Controls.Add(this.panel2);
            this.panelTitle.Controls.Add(this.buttonRX);
            this.panelTitle.Controls.Add(this.panelUnderline);
            this.panelTitle.Controls.Add(this.labelTitle);
            this.panelTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTitle.Location = new System.Drawing.Point(0, 0);
            this.panelTitle.Name = "panelTitle";
            this.panelTitle.Size = new System.Drawing.Size(611, 41);
            this.panelTitle.TabIndex = 13;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.SystemColors.Control;
            this.panel4.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel4.Location = new System.Drawing.Point(295, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(5, 41);
            this.panel4.TabIndex = 11;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(374, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(5, 41);
            this.panel1.TabIndex = 10;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.SystemColors.Control;
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(453, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(5, 41);
            this.panel3.TabIndex = 8;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(532, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(5, 41);
            this.panel2.TabIndex = 7;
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
            this.labelTitle.Size = new System.Drawing.Size(100, 18);
            this.labelTitle.TabIndex = 9;
            this.labelTitle.Text = "GPS Analysis";
            // 
            // panelControlSurface
            // 
            this.panelControlSurface.Controls.Add(this.panelGPS);
            this.panelControlSurface.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControlSurface.Location = new System.Drawing.Point(0, 41);
            this.panelControlSurface.Name = "panelControlSurface";
            this.panelControlSurface.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.panelControlSurface.Size = new System.Drawing.Size(611, 327);
            this.panelControlSurface.TabIndex = 14;
            // 
            // panelGPS
            // 
            this.panelGPS.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelGPS.Controls.Add(this.view);
            this.panelGPS.Controls.Add(this.lblCurrentStats);
            this.panelGPS.Controls.Add(this.tableColorMap);
            this.panelGPS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelGPS.Location = new System.Drawing.Point(0, 5);
            this.panelGPS.Name = "panelGPS";
            this.panelGPS.Size = new System.Drawing.Size(611, 322);
            this.panelGPS.TabIndex = 0;
            // 
            // GPSDataWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelControlSurface);
            this.Controls.Add(this.panelTitle);
            this.Name = "GPSDataWindow";
            this.Size = new System.Drawing.Size(611, 368);
            this.tableColorMap.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbColorMapLegend)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.view)).EndInit();
            this.panelTitle.ResumeLayout(false);
            this.panelTitle.PerformLayout();
            this.panelControlSurface.ResumeLayout(false);
            this.panelGPS.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableColorMap;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label lblMinMidVal;
        private System.Windows.Forms.Label lblMinVal;
        private System.Windows.Forms.Label lblMaxMidVal;
        private System.Windows.Forms.Label lblMaxVal;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.PictureBox pbColorMapLegend;
        private System.Windows.Forms.DataVisualization.Charting.Chart view;
        private GARMETIX.Spectrum.UI.NFCRadioButton buttonDF;
        private GARMETIX.Spectrum.UI.NFCRadioButton buttonRX;
        private GARMETIX.Spectrum.UI.NFCRadioButton buttonSA;
        private GARMETIX.Spectrum.UI.NFCRadioButton buttonGPS;
        private System.Windows.Forms.Label lblCurrentStats;
        private System.Windows.Forms.Panel panelTitle;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panelUnderline;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Panel panelControlSurface;
        private System.Windows.Forms.Panel panelGPS;
    }
}
