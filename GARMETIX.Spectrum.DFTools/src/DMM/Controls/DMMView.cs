/*
 * Keeps a rolling, time-stamped table of multi-channel readings and plots it as line series on a
 * chart, with labels for the current value, the last peak and the history span. The constructor
 * runs the parameterless configure, and configure with a channel dictionary later rebuilds
 * DataHistory with a DateTime column plus one double column per channel. It also builds a matching
 * series for each column and picks MarkerChannel, whose values drive the labels, the bold legend
 * entry and the Max/Average/Median/Min strip lines. AddVoltage and AddVoltages append rows, trim
 * rows older than HistoryLength minutes and, unless Paused, bind a time-sorted copy to the chart;
 * UpdateCalculatedtripLines recomputes statistics from the stored marker column.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Linq;
using System.Runtime.CompilerServices;

using GARMETIX.Spectrum.DFTools.DMM.Hardware;
using GARMETIX.Spectrum.DFTools.DMM.Classes;
using GARMETIX.Spectrum.DFTools.Classes;
using DMMChannels = GARMETIX.Spectrum.DFTools.DMM.Hardware.DMMHardware.DMMChannels;


namespace GARMETIX.Spectrum.DFTools.DMM.Controls
{
    /// <summary>
    /// User control holding one chart and three labels; every public entry point works on the
    /// shared DataHistory table and the MarkerChannel chosen by configure.
    /// </summary>
    public class DMMView : UserControl
    {
        public DMMView()
        {
            InitializeComponent();
            configure();
        }

        /// <summary>
        /// Single-column setup: the table gets a DateTime column and one double column named after
        /// DMMChannels.None, plotted by one black series with the legend hidden.
        /// </summary>
        internal void configure()
        {
            // These bindings apply to the designer series, which is removed from the chart by the
            // Series.Clear call below.
            chartVoltageHistory.Series["seriesVoltageHistory"].XValueMember = "DateTime";
            chartVoltageHistory.Series["seriesVoltageHistory"].YValueMembers = "Voltage";
            DataHistory = new DataTable("DataHistory");
            DataColumn dt = new DataColumn("DateTime", typeof(System.DateTime));
            DataHistory.Columns.Add(dt);

            chartVoltageHistory.Series.Clear();
            DataColumn col = new DataColumn(DMMChannels.None.ToString(), typeof(System.Double));
            DataHistory.Columns.Add(col);

            Series src = new Series("Voltage");
            {
                src.Color = Color.Black;
                src.BorderDashStyle = ChartDashStyle.Solid;
                src.ChartType = SeriesChartType.FastLine;
                src.XValueMember = "DateTime";
                src.XValueType = ChartValueType.Time;
                src.YValueMembers = DMMChannels.None.ToString();
                src.YValueType = ChartValueType.Double;
            }
            chartVoltageHistory.Series.Add(src);
            chartVoltageHistory.Legends[0].Enabled = false;

            MarkerChannel = DMMChannels.None;

            HistoryLength = 60;
            Paused = false;

            AddStripLines();
        }

        /// <summary>
        /// Rebuilds the table and chart for the given channels, one column and one series per key,
        /// both named by the key's ToString so that YValueMembers, Series lookups and DataHistory
        /// lookups all agree.
        /// </summary>
        public void configure(Dictionary<DMMChannels, DMMChanConfig> _cConf)
        {
            DataHistory = new DataTable("DataHistory");
            DataColumn dt = new DataColumn("DateTime", typeof(System.DateTime));
            DataHistory.Columns.Add(dt);

            chartVoltageHistory.Series.Clear();
            // The legend is turned on only when two or more channels are plotted.
            if (_cConf.Count >= 2)
                chartVoltageHistory.Legends[0].Enabled = true;

            foreach (var cChan in _cConf)
            {
                DataColumn col = new DataColumn(cChan.Key.ToString(), typeof(double));
                DataHistory.Columns.Add(col);

                Series src = new Series(cChan.Key.ToString());
                {
                    src.Color = cChan.Value.LineColor;
                    src.LegendText = cChan.Key.ToString();
                    // R1 and R2 legend entries also show their source description, so an R1 entry
                    // reads "R1 (source) (value)".
                    if (cChan.Key == DMMChannels.R1 | cChan.Key == DMMChannels.R2)
                        src.LegendText += " (" + cChan.Value.SourceDesc + ")";
                    src.LegendText += " (" + cChan.Value.ValueDesc + ")";
                    src.BorderDashStyle = cChan.Value.lnStyle;
                    src.ChartType = SeriesChartType.FastLine;
                    src.XValueMember = "DateTime";
                    src.XValueType = ChartValueType.DateTime;
                    src.YValueMembers = cChan.Key.ToString();
                    src.YValueType = ChartValueType.Double;
                    src.BorderWidth = 2;
                }
                chartVoltageHistory.Series.Add(src);
            }

            ChannelConfigs = _cConf;
            // Marker priority: Relative when both Absolute and Relative exist, else Absolute, else
            // R1, else R2, else the dictionary's first key; an empty dictionary makes First throw
            // here.
            if (_cConf.ContainsKey(DMMChannels.Absolute))
            {
                if (_cConf.ContainsKey(DMMChannels.Relative))
                    MarkerChannel = DMMChannels.Relative;
                else
                    MarkerChannel = DMMChannels.Absolute;
            }
            else if (_cConf.ContainsKey(DMMChannels.R1))
                MarkerChannel = DMMChannels.R1;
            else if (_cConf.ContainsKey(DMMChannels.R2))
                MarkerChannel = DMMChannels.R2;
            else
                MarkerChannel = _cConf.First().Key;
            // The marker series is drawn one pixel wider than the others, which use a BorderWidth
            // of 2.
            chartVoltageHistory.Series[MarkerChannel.ToString()].BorderWidth = 3;
            chartVoltageHistory.ChartAreas[0].AxisY.Title = _cConf[MarkerChannel].ValueDesc;
            // "SINumber" is not a .NET format; chartVoltageHistory_FormatNumber looks for this
            // exact string and replaces the axis labels with SI-formatted text.
            chartVoltageHistory.ChartAreas[0].AxisY.LabelStyle.Format = "SINumber";

            HistoryLength = 60;
            Paused = false;

            AddStripLines();
        }

        /// <summary>
        /// Recreates the statistic lines; any existing strip lines are removed first, which also
        /// clears the legend's custom items, so repeated calls never duplicate entries.
        /// </summary>
        private void AddStripLines()
        {
            if (chartVoltageHistory.ChartAreas[0].AxisY.StripLines.Any())
                RemoveStripLines();

            // The order Max, Average, Median, Min matters: UpdateCalculatedtripLines writes its
            // values to StripLines by index in that same order.
            addStripline("Max", Color.Magenta, ChartDashStyle.Dot, StringAlignment.Far, StringAlignment.Far);
            addStripline("Average", Color.Blue, ChartDashStyle.Dot, StringAlignment.Near, StringAlignment.Near);
            addStripline("Median", Color.DarkGray, ChartDashStyle.DashDotDot, StringAlignment.Near, StringAlignment.Far);
            addStripline("Min", Color.Magenta, ChartDashStyle.Dot, StringAlignment.Far, StringAlignment.Near);
            chartVoltageHistory.Invalidate();

            // Min and Max share one legend entry because both lines use the same magenta dotted
            // style.
            addLegendline("Min/Max", Color.Magenta, ChartDashStyle.Dot);
            addLegendline("Average", Color.Blue, ChartDashStyle.Dot);
            addLegendline("Median", Color.DarkGray, ChartDashStyle.DashDotDot);
            chartVoltageHistory.Invalidate();
        }

        private void RemoveStripLines()
        {
            chartVoltageHistory.ChartAreas[0].AxisY.StripLines.Clear();
            chartVoltageHistory.Legends[0].CustomItems.Clear();
            chartVoltageHistory.Invalidate();
        }

        /// <summary>
        /// With no Interval set, a StripLine is drawn once at IntervalOffset, so the offset is the
        /// line's Y value; 5 is only the starting position until UpdateCalculatedtripLines moves
        /// it.
        /// </summary>
        private void addStripline(string text, Color color, ChartDashStyle style, StringAlignment sa, StringAlignment sb)
        {
            StripLine striplineThreshold = new StripLine();
            {
                striplineThreshold.BorderColor = color;
                striplineThreshold.BorderDashStyle = style;
                striplineThreshold.IntervalOffset = 5;
                striplineThreshold.Text = text;
                striplineThreshold.TextAlignment = sa;
                striplineThreshold.TextLineAlignment = sb;
            }
            chartVoltageHistory.ChartAreas[0].AxisY.StripLines.Add(striplineThreshold);
        }

        private void addLegendline(string text, Color color, ChartDashStyle style)
        {
            LegendItem li = new LegendItem();
            {
                li.Color = color;
                li.Name = text;
                li.MarkerStyle = MarkerStyle.None;
                li.ImageStyle = LegendImageStyle.Line;
                li.BorderDashStyle = style;
                li.Enabled = true;
            }
            chartVoltageHistory.Legends[0].CustomItems.Add(li);
        }

        /// <summary>
        /// Empties the rows but keeps the columns and series, then rebinds so the chart shows no
        /// points.
        /// </summary>
        public void ClearHistory()
        {
            DataHistory.Clear();
            chartVoltageHistory.DataBind();
        }

        public bool Paused { get; set; }

        /// <summary>
        /// Length is in minutes (ReduceHistory builds a TimeSpan of _historyLength minutes); both
        /// configure overloads set it to 60.
        /// </summary>
        public int HistoryLength
        {
            get
            {
                return _historyLength;
            }

            set
            {
                int curX = _historyLength;
                // The new length is stored before ReduceHistory runs because that method reads
                // _historyLength to find its cutoff; rows are trimmed only when the length
                // shrinks.
                _historyLength = value;
                if (_historyLength < curX)
                    ReduceHistory();
                _historyLength = value;

                // adjust the history length label accordingly
                string hours = string.Empty;
                // Only 30, 60 and 90 get their own text; any other value, such as 45 or 120, is
                // shown as 2.0 hours.
                switch (_historyLength)
                {
                    case 30:
                        hours = "0.5";
                        break;
                    case 60:
                        hours = "1.0";
                        break;
                    case 90:
                        hours = "1.5";
                        break;
                    default:
                        hours = "2.0";
                        break;
                }
                lblHistoryLength.Text = "History: " + hours + " Hours";
            }
        }

        /// <summary>
        /// Drops every row at or before the cutoff measured back from the newest timestamp: with
        /// newest 12:00 and a 30-minute length the cutoff is 11:30, so a row at 11:30 goes.
        /// </summary>
        private void ReduceHistory()
        {
            if (DataHistory == null || DataHistory.Rows.Count == 0)
                return;
            // Paused is set while rows are removed so that AddVoltage skips its chart rebinding
            // meanwhile; it is cleared again at the end.
            Paused = true;
            DateTime maxDateTime = DataHistory.AsEnumerable().Select(r => r.Field<DateTime>("DateTime")).ToArray().Max();
            DateTime minDateTime = maxDateTime.Subtract(new TimeSpan(0, _historyLength, 0));

            // Rows are collected first and removed in a second loop, since removing from
            // DataHistory.Rows while enumerating it would throw.
            List<DataRow> delRows = new List<DataRow>();
            foreach (DataRow dr in DataHistory.Rows)
            {
                if (dr.Field<DateTime>("DateTime") <= minDateTime)
                    delRows.Add(dr);
            }

            foreach (DataRow dr in delRows)
            {
                DataHistory.Rows.Remove(dr);
            }
            DataHistory.AcceptChanges();
            chartVoltageHistory.Invalidate();
            Paused = false;
        }

        public bool MeasurementsVisible
        {
            get
            {
                return _measurementsVisible;
            }
            set
            {
                // Turning measurements on re-adds the four strip lines at offset 5; they stay
                // there until the next UpdateCalculatedtripLines call.
                _measurementsVisible = value;
                if (value)
                    AddStripLines();
                else
                    RemoveStripLines();
            }
        }

        /// <summary>
        /// Appends one reading set as a row, updates the current-value label from the marker
        /// channel, and refreshes the chart unless Paused; any exception is written to the console
        /// and the call returns.
        /// </summary>
        public void AddVoltage(DMMData data)
        {
            try
            {
                if (data.Meters.Count(x => x.DMMChannel == MarkerChannel) > 0)
                {
                    // Single throws if two readings carry the marker channel; the catch below then
                    // ends the call before the row is added.
                    DMMDataValue dv = data.Meters.Where(x => x.DMMChannel == MarkerChannel).Single();
                    CurrentVoltage = dv.DMMLevel;

                    string curLevel = string.Empty;
                    double level = this.CurrentVoltage;
                    string format = "{0:S}" + ChannelConfigs[MarkerChannel].ValueDesc;
                    curLevel = string.Format(new SIFormatter(), format, level);
                    labelCurrentVoltage.Text = chartVoltageHistory.Series[MarkerChannel.ToString()].LegendText + ": " + curLevel;
                }

                DataRow dr = DataHistory.NewRow();
                dr["DateTime"] = data.AddedTime;
                foreach (DMMDataValue dv in data.Meters)
                {
                    // Readings for channels without a column are ignored; channels missing from
                    // this reading stay DBNull in the row.
                    if (DataHistory.Columns.Contains(dv.DMMChannel.ToString()))
                        dr[dv.DMMChannel.ToString()] = dv.DMMLevel;
                }
                DataHistory.Rows.Add(dr);

                // At most one row is removed per call: with a 60-minute length, an oldest time of
                // 10:00 and a new time of 11:00:30 the span is 60.5 minutes, so the row at index 0
                // is dropped.
                DateTime minDateTime = DataHistory.AsEnumerable().Select(r => r.Field<DateTime>("DateTime")).ToArray().Min();
                TimeSpan ageSpan = data.AddedTime.Subtract(minDateTime);
                if (ageSpan.TotalMinutes > _historyLength)
                    DataHistory.Rows.RemoveAt(0);

                if (!Paused)
                {
                    // The chart gets a sorted copy, so DataHistory itself keeps its insertion
                    // order.
                    DataView dv = DataHistory.DefaultView;
                    dv.Sort = "DateTime asc";
                    DataTable sortedDT = dv.ToTable();
                    chartVoltageHistory.DataSource = sortedDT;

                    // The axis starts 5 seconds before the first point and ends a minute after the
                    // last point, with the seconds then fixed at 5.
                    DateTime firstDateTime = sortedDT.Rows[0].Field<DateTime>("DateTime").AddSeconds(-5);
                    DateTime lastDateTime = sortedDT.Rows[sortedDT.Rows.Count - 1].Field<DateTime>("DateTime").AddMinutes(1); ;

                    // Rebuilding the DateTime drops fractions of a second: a first time of
                    // 10:00:02.7 gives a minimum of 09:59:57, and a last time of 10:14:40 gives
                    // 10:15:40, then a maximum of 10:15:05.
                    DateTime dt1 = new DateTime(firstDateTime.Year, firstDateTime.Month, firstDateTime.Day, firstDateTime.Hour, firstDateTime.Minute, firstDateTime.Second, firstDateTime.Kind);
                    DateTime dt2 = new DateTime(lastDateTime.Year, lastDateTime.Month, lastDateTime.Day, lastDateTime.Hour, lastDateTime.Minute, 5, lastDateTime.Kind);

                    // DateTime chart axes take their bounds as OLE Automation dates, hence
                    // ToOADate.
                    this.chartVoltageHistory.ChartAreas[0].AxisX.Minimum = dt1.ToOADate();
                    this.chartVoltageHistory.ChartAreas[0].AxisX.Maximum = dt2.ToOADate();
                    chartVoltageHistory.Invalidate();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

        }

        /// <summary>
        /// Replaces the whole history with the list; each item goes through AddVoltage, so the age
        /// trimming and label updates apply per item, and a final sorted bind follows.
        /// </summary>
        public void AddVoltages(List<DMMData> lgData)
        {
            try
            {
                DataHistory.Clear();
                // CurrentVoltage is taken from the marker reading of the list's last item.
                DMMDataValue dmmV = lgData.Select(x => x.Meters.Where(y => y.DMMChannel == MarkerChannel).SingleOrDefault()).LastOrDefault();
                if (lgData.Count > 0)
                    CurrentVoltage = dmmV.DMMLevel;
                foreach (DMMData data in lgData)
                {
                    AddVoltage(data);
                }

                if (!Paused)
                {
                    DataView dv = DataHistory.DefaultView;
                    dv.Sort = "DateTime asc";
                    DataTable sortedDT = dv.ToTable();
                    chartVoltageHistory.DataSource = sortedDT;
                    chartVoltageHistory.DataBind();
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Computes max, average, median and min of the marker column over all stored rows, updates
        /// the peak label, and moves the strip lines to those values.
        /// </summary>
        public void UpdateCalculatedtripLines()
        {
            // update the calculated StripLines
            if (DataHistory.Rows.Count <= 0) return;
            List<double> markerValues = new List<double>();
            // If the marker column is absent IndexOf gives -1, every lookup below throws and is
            // skipped, and the method returns at the empty-list check.
            int mChannel = DataHistory.Columns.IndexOf(MarkerChannel.ToString());
            foreach (DataRow dr in DataHistory.Rows)
            {
                try
                {
                    // Rows where the marker value is DBNull fail this cast and are left out of the
                    // statistics.
                    markerValues.Add((double)dr[mChannel]);
                }
                catch { }
            }
            if (markerValues.Count <= 0) return;

            double maxVal = markerValues.Max();
            double minVal = markerValues.Min();
            double avgVal = markerValues.Average();
            double medVal = DMMCalculations.FindMedian(markerValues.ToArray(), markerValues.Count);
            // The order matches the strip lines added in AddStripLines: Max, Average, Median, Min.
            var vals = new[] { maxVal, avgVal, medVal, minVal };

            DataRow drMax = DataHistory.Rows[0];
            // The loop never breaks, so when several rows equal the maximum the last one in table
            // order supplies the peak time.
            foreach (DataRow dr in DataHistory.Rows)
            {
                try
                {
                    if ((double)dr[mChannel] == maxVal)
                        drMax = dr;
                }
                catch { }
            }
            double maxX = drMax.Field<double>(MarkerChannel.ToString());
            string maxTxt = string.Empty;
            string format = "{0:S}" + ChannelConfigs[MarkerChannel].ValueDesc;
            maxTxt = string.Format(new SIFormatter(), format, maxX);

            lblPeakVoltage.Text = "Last Peak: " + maxTxt + " - " + drMax.Field<DateTime>("DateTime").ToString();
            // When measurements are hidden the strip line collection is empty, so only the peak
            // label changes.
            if (MeasurementsVisible)
                for (int i = 0; i < chartVoltageHistory.ChartAreas[0].AxisY.StripLines.Count; i++)
                {
                    chartVoltageHistory.ChartAreas[0].AxisY.StripLines[i].IntervalOffset = vals[i];
                }
            chartVoltageHistory.Invalidate();
        }

        /// <summary>
        /// A drag starts only on a data point; the index and position recorded here are what
        /// MouseMove and Paint read.
        /// </summary>
        private void chartVoltageHistory_MouseDown(object sender, MouseEventArgs e)
        {
            var hit_test = chartVoltageHistory.HitTest(e.X, e.Y);
            if (hit_test.ChartElementType == ChartElementType.DataPoint)
            {
                DataPoint pt = chartVoltageHistory.Series[0].Points[hit_test.PointIndex];
                pt.XValue.ToString();
                MouseDownIndex = hit_test.PointIndex;
                MouseDownPt = new Point(e.X, e.Y);
                return;
            }
        }

        private void chartVoltageHistory_MouseMove(object sender, MouseEventArgs e)
        {
            var hit_test = chartVoltageHistory.HitTest(e.X, e.Y);
            // The hand cursor shows over any chart element except empty space and the plotting
            // area; the first test is already covered by the second.
            if ((hit_test.ChartElementType == ChartElementType.DataPoint
                | hit_test.ChartElementType == ChartElementType.LegendItem))
                this.Cursor = Cursors.Hand;
            else if ((hit_test.ChartElementType != ChartElementType.Nothing
                & hit_test.ChartElementType != ChartElementType.PlottingArea))
                this.Cursor = Cursors.Hand;
            else
                this.Cursor = Cursors.Default;

            // MouseDownIndex above -1 means a drag is in progress; the invalidate makes Paint
            // redraw the rectangle to the new mouse position.
            if (this.MouseDownIndex > -1)
            {
                chartVoltageHistory.Invalidate();
                MouseMovePt = new Point(e.X, e.Y);
            }
        }

        private void chartVoltageHistory_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.MouseDownIndex > -1)
            {
                chartVoltageHistory.Invalidate();
            }
            // Resetting to -1 ends the drag, and the invalidate above lets the next paint erase
            // the rectangle.
            this.MouseDownIndex = -1;
        }

        private void DMMView_Load(object sender, EventArgs e)
        {
            //set chart axis appearance
            ChartArea ca = chartVoltageHistory.ChartAreas[0];
            ca.AxisX.Title = "Time";
            ca.AxisX.MajorGrid.LineColor = Color.LightBlue;
            string axisYtitle = "Value";

            try
            {
                // Without channel configs, or when the marker has no entry, the Y title stays
                // "Value"; the exception from a missing key is swallowed.
                if (ChannelConfigs != null)
                    axisYtitle = ChannelConfigs[MarkerChannel].ValueDesc;
            }
            catch { }

            ca.AxisY.Title = axisYtitle;
            ca.AxisY.MajorGrid.LineColor = Color.LightGray;

        }

        /// <summary>
        /// Draws the drag rectangle from the mouse-down point to the latest mouse-move point.
        /// </summary>
        private void chartVoltageHistory_Paint(object sender, PaintEventArgs e)
        {
            if (MouseDownIndex > -1)
                e.Graphics.DrawRectangle(Pens.Red, MouseDownPt.X, MouseDownPt.Y,
                    MouseMovePt.X - MouseDownPt.X, MouseMovePt.Y - MouseDownPt.Y);
        }
        /// <summary>
        /// Bolds every cell of the marker channel's legend entry; Single throws unless exactly one
        /// entry has the marker series name.
        /// </summary>
        private void chartVoltageHistory_CustomizeLegend(object sender, CustomizeLegendEventArgs e)
        {
            Font newFont = new Font(chartVoltageHistory.Legends[0].Font, FontStyle.Bold);
            foreach (LegendCell aCell in e.LegendItems.Where(x => x.SeriesName == MarkerChannel.ToString()).Single().Cells)
            {
                //set the cell font to bold text
                aCell.Font = newFont;
            }
        }
        /// <summary>
        /// Only axis labels with the "SINumber" format are replaced; only the first space-separated
        /// word of ValueDesc is used as the unit, so a ValueDesc of "A rms" appends only "A".
        /// </summary>
        void chartVoltageHistory_FormatNumber(object sender, FormatNumberEventArgs e)
        {
            if (e.ElementType == ChartElementType.AxisLabels && e.Format == "SINumber")
            {
                string format = "{0:S}" + ChannelConfigs[MarkerChannel].ValueDesc.Split(' ')[0];
                e.LocalizedValue = string.Format(new SIFormatter(), format, e.Value);
            }
        }

        #region Fields
        /// <summary>
        /// Column layout: "DateTime" plus one double column per channel, each named by the
        /// channel's ToString.
        /// </summary>
        public DataTable DataHistory;
        internal Dictionary<DMMChannels, DMMChanConfig> ChannelConfigs;
        internal DMMChannels MarkerChannel;
        public double CurrentVoltage;
        private Point MouseDownPt;
        private Point MouseMovePt;
        /// <summary>
        /// -1 means no drag in progress; otherwise holds the index of the data point clicked.
        /// </summary>
        private int MouseDownIndex = -1;
        /// <summary>
        /// Starting value in minutes; both configure overloads then set 60.
        /// </summary>
        private int _historyLength = 30;
        private bool _measurementsVisible = true;
        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartVoltageHistory;
        internal System.Windows.Forms.Label labelCurrentVoltage;
        internal System.Windows.Forms.Label lblPeakVoltage;
        internal System.Windows.Forms.Label lblHistoryLength;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer's "seriesVoltageHistory" series is removed again by configure, which builds
        /// its own series; the "ChartArea1" area and the "legendVals" legend stay and are reached
        /// by index 0.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblHistoryLength = new System.Windows.Forms.Label();
            this.chartVoltageHistory = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.lblPeakVoltage = new System.Windows.Forms.Label();
            this.labelCurrentVoltage = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartVoltageHistory)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanel1.Controls.Add(this.lblHistoryLength, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.chartVoltageHistory, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblPeakVoltage, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelCurrentVoltage, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(382, 223);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lblHistoryLength
            // 
            this.lblHistoryLength.BackColor = System.Drawing.Color.White;
            this.lblHistoryLength.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHistoryLength.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHistoryLength.Location = new System.Drawing.Point(235, 0);
            this.lblHistoryLength.Name = "lblHistoryLength";
            this.lblHistoryLength.Size = new System.Drawing.Size(144, 20);
            this.lblHistoryLength.TabIndex = 7;
            this.lblHistoryLength.Text = "History: 1.0 Hours";
            this.lblHistoryLength.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chartVoltageHistory
            // 
            this.chartVoltageHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            chartArea1.AxisX.LabelStyle.Format = "HH:mm:ss";
            chartArea1.Name = "ChartArea1";
            this.chartVoltageHistory.ChartAreas.Add(chartArea1);
            this.tableLayoutPanel1.SetColumnSpan(this.chartVoltageHistory, 2);
            legend1.Alignment = System.Drawing.StringAlignment.Center;
            legend1.DockedToChartArea = "ChartArea1";
            legend1.IsDockedInsideChartArea = false;
            legend1.MaximumAutoSize = 20F;
            legend1.Name = "legendVals";
            legend1.Title = "Traces";
            this.chartVoltageHistory.Legends.Add(legend1);
            this.chartVoltageHistory.Location = new System.Drawing.Point(3, 23);
            this.chartVoltageHistory.Name = "chartVoltageHistory";
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series1.Legend = "legendVals";
            series1.Name = "seriesVoltageHistory";
            series1.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
            series1.YValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.Double;
            this.chartVoltageHistory.Series.Add(series1);
            this.chartVoltageHistory.Size = new System.Drawing.Size(376, 177);
            this.chartVoltageHistory.TabIndex = 6;
            this.chartVoltageHistory.Text = "chart1";
            this.chartVoltageHistory.CustomizeLegend += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.CustomizeLegendEventArgs>(this.chartVoltageHistory_CustomizeLegend);
            this.chartVoltageHistory.FormatNumber += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.FormatNumberEventArgs>(this.chartVoltageHistory_FormatNumber);
            this.chartVoltageHistory.Paint += new System.Windows.Forms.PaintEventHandler(this.chartVoltageHistory_Paint);
            this.chartVoltageHistory.MouseDown += new System.Windows.Forms.MouseEventHandler(this.chartVoltageHistory_MouseDown);
            this.chartVoltageHistory.MouseMove += new System.Windows.Forms.MouseEventHandler(this.chartVoltageHistory_MouseMove);
            this.chartVoltageHistory.MouseUp += new System.Windows.Forms.MouseEventHandler(this.chartVoltageHistory_MouseUp);
            // 
            // lblPeakVoltage
            // 
            this.lblPeakVoltage.AutoSize = true;
            this.lblPeakVoltage.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.SetColumnSpan(this.lblPeakVoltage, 2);
            this.lblPeakVoltage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPeakVoltage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPeakVoltage.Location = new System.Drawing.Point(3, 203);
            this.lblPeakVoltage.Name = "lblPeakVoltage";
            this.lblPeakVoltage.Size = new System.Drawing.Size(376, 20);
            this.lblPeakVoltage.TabIndex = 3;
            this.lblPeakVoltage.Text = "Peak Voltage 0.00 V";
            this.lblPeakVoltage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCurrentVoltage
            // 
            this.labelCurrentVoltage.AutoEllipsis = true;
            this.labelCurrentVoltage.AutoSize = true;
            this.labelCurrentVoltage.BackColor = System.Drawing.Color.White;
            this.labelCurrentVoltage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelCurrentVoltage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCurrentVoltage.Location = new System.Drawing.Point(3, 0);
            this.labelCurrentVoltage.MaximumSize = new System.Drawing.Size(900, 20);
            this.labelCurrentVoltage.MinimumSize = new System.Drawing.Size(194, 20);
            this.labelCurrentVoltage.Name = "labelCurrentVoltage";
            this.labelCurrentVoltage.Size = new System.Drawing.Size(226, 20);
            this.labelCurrentVoltage.TabIndex = 1;
            this.labelCurrentVoltage.Text = "Voltage: 0.00 V";
            this.labelCurrentVoltage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DMMView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "DMMView";
            this.Size = new System.Drawing.Size(382, 223);
            this.Load += new System.EventHandler(this.DMMView_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartVoltageHistory)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
