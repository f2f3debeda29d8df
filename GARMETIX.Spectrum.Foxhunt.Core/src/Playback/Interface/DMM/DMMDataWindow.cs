/*
 * Plots each DMM section of a data source as a fast line against record index, with two hair-thin
 * X-axis strip lines: a red one for the current record and a blue one for the hovered record.
 * Setup binds the series and scales both axes, CurrentTime and hovering only move strip-line
 * offsets, and the Y labels go through view_FormatNumber. A drag inside the plot area draws a
 * translucent band in view_Paint; on release, the first series' points between press and release
 * are copied into a magenta "Selection" series and their average and median are shown. The three
 * mouse handlers share the mouseDown and isSelecting flags and the stored points.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using GARMETIX.Spectrum.UI;
using GARMETIX.Spectrum.DFTools.DMM.Classes;
using GARMETIX.Spectrum.DFTools.Classes;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;

namespace GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.DMM
{
    public partial class DMMDataWindow : UserControl
    {
        /// <summary>
        /// MouseDownPt holds chart values (record index, voltage) truncated to int; the two pixel
        /// points hold client coordinates used only to draw the drag band.
        /// </summary>
        private Point MouseDownPt;
        private Point MouseDownPixelPt;
        private Point MouseMovePixelPt;
        /// <summary>
        /// mouseDown is set only by a press inside the plot area, and isSelecting only once the
        /// mouse then moves, so a plain click computes no selection.
        /// </summary>
        private bool mouseDown;
        private bool isSelecting;
        /// <summary>
        /// Colour put back on the first series at each press, undoing the dimming applied when a
        /// selection ends.
        /// </summary>
        private Color currentColor = Color.DodgerBlue;

        public DataSourceDMM DataSource
        {
            get;
            private set;
        }

        public DMMDataWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The index is an X value, which Setup ranges over 0 to NumberRecords - 1.
        /// </summary>
        public void CurrentTime(Int32 index)
        {
            CurrentTimeStripLine(index);
        }

        /// <summary>
        /// Leaves view null, so no other method of this control may be called afterwards.
        /// </summary>
        public void Release()
        {
            for (Int32 indx = 0; indx < view.Series.Count; indx++)
            {
                view.Series[indx].Points.Clear();
                view.Series[indx].Points.Dispose();
                view.Series[indx].Dispose();
            }

            view.Series.Clear();
            view.Dispose();
            view = null;

            // dispose of any controls placed in this user control
            for (Int32 indx = this.Controls.Count - 1; indx >= 0; indx--)
                this.Controls[indx].Dispose();
            this.Controls.Clear();
        }

        public void Setup(DataSourceDMM dataSource)
        {
            DataSource = dataSource;

            // With no data source or no data, the chart keeps whatever it showed before.
            if (DataSource != null && DataSource.HasData)
            {
                // Drops the designer's placeholder series, so Series[0] becomes the first section,
                // which the tooltip and selection code rely on.
                view.Series.Clear();
                
                for (int i = 0; i < DataSource.DMMSections.Count; i++)
                {
                    Series s = view.Series.Add(DataSource.DMMSections[i].SeriesName);

                    s.ChartType = SeriesChartType.FastLine;
                    s.BorderWidth = 2;
                    // Colour and dash style come from the channel-set entry that the section's
                    // Channel selects.
                    s.Color = DataSource.ChannelSet[DataSource.DMMSections[i].Channel].LineColor;
                    s.BorderDashStyle = DataSource.ChannelSet[DataSource.DMMSections[i].Channel].lnStyle;

                    // X values are record indices and Y values are meter readings.
                    s.Points.DataBindXY(DataSource.DMMSections[i].X_IndexNumber, DataSource.DMMSections[i].Y_VMeter);
                }

                Axis xAxis = view.ChartAreas[0].AxisX;
                Axis yAxis = view.ChartAreas[0].AxisY;

                xAxis.Minimum = 0;
                xAxis.Maximum = DataSource.NumberRecords - 1;
                // One grid line per tenth of the records, e.g. 500 records gives an interval of
                // 50.
                xAxis.MajorGrid.Interval = ((double)DataSource.NumberRecords) / 10.0;

                yAxis.Minimum = DataSource.AllLevels.Min();
                yAxis.Maximum = DataSource.AllLevels.Max();
                yAxis.Interval = ((yAxis.Maximum - yAxis.Minimum) / 10.0);
                yAxis.LabelStyle.Interval = ((yAxis.Maximum - yAxis.Minimum) / (10.0 * 2.0));
                // Pads the range by one interval on each side; e.g. levels 2 to 12 give interval
                // 1, labels every 0.5 and an axis from 1 to 13.
                yAxis.Minimum = yAxis.Minimum - yAxis.Interval;
                yAxis.Maximum = yAxis.Maximum + yAxis.Interval;
                yAxis.LabelAutoFitStyle = LabelAutoFitStyles.DecreaseFont;
                // "SINumber" is not a .NET format string but a marker that view_FormatNumber
                // recognises.
                yAxis.LabelStyle.Format = "SINumber";

                lblMinTime.Text = DataSource.MinimumTime.ToString("hh:mm:ss tt");
                lblMaxTime.Text = DataSource.MaximumTime.ToString("hh:mm:ss tt");

                // Sets each strip to about one pixel wide at the chart's current width; e.g. 1000
                // records on a 500 px chart gives a width of 2.
                view.ChartAreas[0].AxisX.StripLines[0].StripWidth = 1.0 * ((double)DataSource.NumberRecords) / (double)view.Width;
                view.ChartAreas[0].AxisX.StripLines[1].StripWidth = 1.0 * ((double)DataSource.NumberRecords) / (double)view.Width;
            }
        }

        private void CurrentTimeStripLine(Int32 x)
        {
            StripLine stripLine = view.ChartAreas[0].AxisX.StripLines[0];

            // With an interval of Double.MaxValue, the strip is drawn once at the offset instead
            // of repeating along the axis.
            stripLine.Interval = Double.MaxValue;
            stripLine.IntervalOffset = x;
        }

        private void HoveredTimeStripLine(Int32 x)
        {
            StripLine stripLine = view.ChartAreas[0].AxisX.StripLines[1];

            stripLine.Interval = Double.MaxValue;
            stripLine.IntervalOffset = x;
        }

        private void View_MouseEnter(object sender, EventArgs e)
        {
            lblTooltip.Visible = true;
        }

        private void View_MouseLeave(object sender, EventArgs e)
        {
            // An offset of NumberRecords + 5 lies beyond the axis maximum, so the hover line
            // disappears.
            if (DataSource != null)
                HoveredTimeStripLine(DataSource.NumberRecords + 5);

            lblTooltip.Visible = false;
        }

        private void View_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // Truncation maps the cursor to a record index.
                Int32 x = (Int32)view.ChartAreas[0].AxisX.PixelPositionToValue(e.X);

                // Keeps x inside VoltageLevels and Times; the empty catch below swallows any
                // exception raised by these lookups.
                if (0 <= x && DataSource.NumberRecords > x)
                {
                    HoveredTimeStripLine(x);

                    String voltage = DataSource.VoltageLevels[x].ToString();
                    string time = DataSource.Times[x].ToString();
                    String yLabel = voltage;                        
                    lblTooltip.Text = time + "\n" + yLabel;
                        view.Series[0].ToolTip = time + "\n" + yLabel;
                    
                }

                // Reading MouseMove
                if (this.mouseDown == true)
                {
                    // we have an active mouse move
                    this.isSelecting = true;
                    // Invalidate only queues a repaint, so the point stored on the next line is
                    // already set when view_Paint runs.
                    this.view.Invalidate();
                    this.MouseMovePixelPt = new System.Drawing.Point(e.X, e.Y);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Clears any earlier selection, its results and its dimming before deciding whether to
        /// start a new one.
        /// </summary>
        void view_MouseDown(object sender, MouseEventArgs e)
        {
            view.Series[0].Color = this.currentColor;
            if (view.Series.IndexOf("Selection") != -1)
            {
                view.Series.Remove(view.Series["Selection"]);
            }
            view.Invalidate();
            view.DataBind();
            this.lblCalculatedResults.Text = string.Empty;
            int maxX = (int)view.ChartAreas[0].AxisX.ValueToPixelPosition(view.ChartAreas[0].AxisX.Maximum);
            int minX = (int)view.ChartAreas[0].AxisX.ValueToPixelPosition(view.ChartAreas[0].AxisX.Minimum);
            // Pixel Y grows downward, so maxY is the top edge of the plot and minY the bottom.
            int maxY = (int)view.ChartAreas[0].AxisY.ValueToPixelPosition(view.ChartAreas[0].AxisY.Maximum);
            int minY = (int)view.ChartAreas[0].AxisY.ValueToPixelPosition(view.ChartAreas[0].AxisY.Minimum);

            // A press outside the plot leaves mouseDown false, so no drag starts.
            if ((e.X < minX) || e.X > maxX || e.Y > minY || e.Y < maxY)
            {
                return;
            }

            this.Cursor = Cursors.Hand;

            // 'mouse down
            MouseDownPt = new Point((int)(view.ChartAreas[0].AxisX.PixelPositionToValue(e.X)), (int)(view.ChartAreas[0].AxisY.PixelPositionToValue(e.Y)));
            this.mouseDown = true;
            this.MouseDownPixelPt = new Point(e.X, e.Y);
        }

        void view_MouseUp(object sender, MouseEventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.mouseDown = false;

            if (this.isSelecting == false)
            {
                return; // nothing to see here
            }

            Point MouseUpPt;
            // A release right of the plot clamps the end to the axis maximum.
            if (e.X > view.ChartAreas[0].AxisX.ValueToPixelPosition(view.ChartAreas[0].AxisX.Maximum))
            {
                MouseUpPt = new Point((int)view.ChartAreas[0].AxisX.Maximum, (int)view.ChartAreas[0].AxisY.Maximum);
            }
            else
            {
                MouseUpPt = new Point((int)(view.ChartAreas[0].AxisX.PixelPositionToValue(e.X)), (int)(view.ChartAreas[0].AxisY.PixelPositionToValue(e.Y)));
            }
            Color activeColor = view.Series[0].Color;

            Series seriesTemp = new Series("Selection");
            seriesTemp.ChartType = SeriesChartType.FastLine;
            seriesTemp.Color = Color.Magenta;

            var dataValues = new List<double>();
            // Only points whose X lies from the press value to the release value are taken, so a
            // right-to-left drag matches none and leaves the results label empty.
            for (int i = 0; i <= view.Series[0].Points.Count - 1; i++)
            {
                if (view.Series[0].Points[i].XValue >= MouseDownPt.X && view.Series[0].Points[i].XValue <= MouseUpPt.X)
                {
                    dataValues.Add(view.Series[0].Points[i].YValues[0]);
                    seriesTemp.Points.Add(view.Series[0].Points[i]);
                }
            }

            view.Series.Add(seriesTemp);
            // Dims the source line to alpha 60 so the magenta selection stands out; the next press
            // restores currentColor.
            view.Series[0].Color = System.Drawing.Color.FromArgb(60, System.Drawing.Color.DodgerBlue);
            view.DataBind();
            view.Invalidate();

            // Calculating average and median
            if (dataValues.Count > 0)
            {
                // Runs only when at least one point matched.
                Double average = dataValues.Average();
                Double median = DMMCalculations.FindMedian(dataValues.ToArray(), dataValues.Count);
                this.lblCalculatedResults.Text = "Average: " + average.ToString("F4") + "(V)" + Environment.NewLine + "Median: " + median.ToString("F4") + "(V)";
            }

            // Group all process finished, set to false for next process
            this.isSelecting = false;
        }

        /// <summary>
        /// Paints the band from the press X to the latest move X, starting at the plot's top edge,
        /// but only while a drag is active.
        /// </summary>
        void view_Paint(object sender, PaintEventArgs e)
        {
            double top = view.ChartAreas[0].AxisY.ValueToPixelPosition(view.ChartAreas[0].AxisY.Maximum);
            double bottom = view.ChartAreas[0].AxisY.ValueToPixelPosition(view.ChartAreas[0].AxisY.Minimum) - 8; // offset to create border space

            var returnBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(30, System.Drawing.Color.Magenta));

            if (this.isSelecting)
            {
                e.Graphics.FillRectangle(returnBrush, this.MouseDownPixelPt.X, (float)top, this.MouseMovePixelPt.X - this.MouseDownPixelPt.X, (float)bottom);
                e.Graphics.DrawRectangle(System.Drawing.Pens.Magenta, this.MouseDownPixelPt.X, (float)top, this.MouseMovePixelPt.X - this.MouseDownPixelPt.X, (float)bottom);
            }
        }

        private void view_FormatNumber(object sender, FormatNumberEventArgs e)
        {
            // Only the Y axis gets the "SINumber" format in Setup, so only its labels are
            // rewritten with SIFormatter.
            if (e.ElementType == ChartElementType.AxisLabels && e.Format == "SINumber")
            {
                String format = "{0:S}";
                e.LocalizedValue = String.Format(new SIFormatter(), format, e.Value);
            }
        }
    }
}
