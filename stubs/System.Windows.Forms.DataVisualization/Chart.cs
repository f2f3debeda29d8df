// Stand-in for System.Windows.Forms.DataVisualization (MS Chart): the Chart control. It lays out its
// chart areas, draws grids, strip lines, series (lines, points), axis labels, titles and a legend
// with GDI+, answers hit tests and pixel/value questions from that layout, and binds a DataSource.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Chart : Control, ISupportInitialize
    {
        private static readonly Color[] palette = { Color.FromArgb(65, 140, 240), Color.FromArgb(252, 180, 65), Color.FromArgb(224, 64, 10), Color.FromArgb(5, 100, 146), Color.FromArgb(191, 191, 191), Color.FromArgb(26, 59, 105) };
        private object dataSource;
        private int initDepth;
        private readonly List<KeyValuePair<RectangleF, LegendItem>> legendBoxes = new List<KeyValuePair<RectangleF, LegendItem>>();
        private RectangleF legendRectangle;

        public Chart()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            ChartAreas = new ChartNamedElementCollection<ChartArea>(this, "ChartArea");
            Series = new ChartNamedElementCollection<Series>(this, "Series");
            Legends = new ChartNamedElementCollection<Legend>(this, "Legend");
            BackColor = Color.White;
        }

        public ChartNamedElementCollection<ChartArea> ChartAreas { get; }
        public ChartNamedElementCollection<Series> Series { get; }
        public ChartNamedElementCollection<Legend> Legends { get; }
        /// <summary>
        /// Palette is stored but never read, so series and legend colours always come from the
        /// fixed palette array, whereas MS Chart takes them from the chosen ChartColorPalette.
        /// </summary>
        public ChartColorPalette Palette { get; set; }
        public Color BorderlineColor { get; set; } = Color.Empty;
        public int BorderlineWidth { get; set; } = 1;

        /// <summary>A DataTable, DataView or list; series take their points from it by XValueMember/YValueMembers.</summary>
        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; DataBind(); }
        }

        public event EventHandler<FormatNumberEventArgs> FormatNumber;
        public event EventHandler<CustomizeLegendEventArgs> CustomizeLegend;
        public event EventHandler<CursorEventArgs> SelectionRangeChanging;
        public event EventHandler<CursorEventArgs> SelectionRangeChanged;

        public void BeginInit()
        {
            initDepth++;
        }

        public void EndInit()
        {
            if (initDepth > 0)
                initDepth--;
            Invalidate();
        }

        public new void Invalidate()
        {
            if (initDepth == 0)
                base.Invalidate();
        }

        /// <summary>Rebuilds the points of every series that names its members in the DataSource.</summary>
        public void DataBind()
        {
            if (dataSource == null)
                return;
            IEnumerable rows = dataSource is DataTable ? ((DataTable)dataSource).DefaultView : dataSource as IEnumerable;
            if (rows == null)
                return;
            foreach (Series s in Series)
            {
                if (string.IsNullOrEmpty(s.YValueMembers))
                    continue;
                string[] yMembers = s.YValueMembers.Split(',').Select(m => m.Trim()).ToArray();
                var xs = new List<object>();
                var ys = yMembers.Select(m => new List<object>()).ToArray();
                foreach (object row in rows)
                {
                    xs.Add(string.IsNullOrEmpty(s.XValueMember) ? xs.Count + 1 : Member(row, s.XValueMember));
                    for (int i = 0; i < yMembers.Length; i++)
                        ys[i].Add(Member(row, yMembers[i]));
                }
                s.Points.DataBindXY(xs, ys);
            }
        }

        private static object Member(object row, string name)
        {
            if (row is DataRowView)
                return ((DataRowView)row)[name];
            if (row is DataRow)
                return ((DataRow)row)[name];
            return TypeDescriptor.GetProperties(row)[name]?.GetValue(row);
        }

        #region Layout

        private IEnumerable<Series> SeriesOf(ChartArea area)
        {
            return Series.Where(s => s.Enabled && (s.ChartArea == area.Name || (string.IsNullOrEmpty(s.ChartArea) && ChartAreas.Count > 0 && ChartAreas[0] == area)));
        }

        private bool ShowsLabels(Axis axis)
        {
            return axis.Enabled != AxisEnabled.False && axis.LabelStyle.Enabled;
        }

        /// <summary>Places every visible chart area and its plotting rectangle, and fixes the shown axis ranges.</summary>
        internal void LayOut()
        {
            var areas = ChartAreas.Where(a => a.Visible).ToList();
            float top = 0;
            // Only the first legend counts here. A legend outside the areas reserves
            // MaximumAutoSize percent of the client width, capped at 150 pixels, and the areas
            // share the rest; for example, a 600-pixel chart with MaximumAutoSize 50 keeps 150
            // pixels for the legend and 450 for the areas. MS Chart sizes a legend to its items,
            // up to that percentage.
            float legendWidth = LegendShown() && !Legends[0].IsDockedInsideChartArea ? Math.Min(ClientSize.Width * Legends[0].MaximumAutoSize / 100f, 150) : 0;
            for (int i = 0; i < areas.Count; i++)
            {
                ChartArea area = areas[i];
                RectangleF r;
                if (area.Position.Auto)
                {
                    float h = (ClientSize.Height - top) / areas.Count;
                    r = new RectangleF(0, top + i * h, ClientSize.Width - legendWidth, h);
                }
                else
                {
                    r = new RectangleF(area.Position.X * ClientSize.Width / 100f, area.Position.Y * ClientSize.Height / 100f, area.Position.Width * ClientSize.Width / 100f, area.Position.Height * ClientSize.Height / 100f);
                }
                FixRange(area, area.AxisX, SeriesOf(area).SelectMany(s => s.Points).Select(p => p.XValue));
                FixRange(area, area.AxisY, SeriesOf(area).SelectMany(s => s.Points).Where(p => p.YValues.Length > 0).Select(p => p.YValues[0]));
                float left = 2, bottom = 2;
                if (ShowsLabels(area.AxisY))
                    left += Ticks(area.AxisY).Select(v => TextRenderer.MeasureText(Label(area, area.AxisY, v), area.AxisY.LabelStyle.Font).Width).DefaultIfEmpty(0).Max() + 2;
                if (area.AxisY.Title.Length > 0)
                    left += area.AxisY.LabelStyle.Font.Height + 2;
                if (ShowsLabels(area.AxisX))
                    bottom += area.AxisX.LabelStyle.Font.Height + 2;
                if (area.AxisX.Title.Length > 0)
                    bottom += area.AxisX.LabelStyle.Font.Height + 2;
                area.AreaRectangle = r;
                area.PlotRectangle = new RectangleF(r.Left + left, r.Top + 4, Math.Max(1, r.Width - left - 8), Math.Max(1, r.Height - bottom - 4));
            }
        }

        private static void FixRange(ChartArea area, Axis axis, IEnumerable<double> values)
        {
            var finite = values.Where(v => !double.IsNaN(v) && !double.IsInfinity(v)).ToList();
            // An unset Minimum or Maximum becomes the exact data extent, so Y values from 3 to 17
            // give an axis from 3 to 17. MS Chart instead widens the limits to whole intervals and
            // by default starts the Y axis from zero.
            double min = double.IsNaN(axis.Minimum) ? (finite.Count > 0 ? finite.Min() : 0) : axis.Minimum;
            double max = double.IsNaN(axis.Maximum) ? (finite.Count > 0 ? finite.Max() : 1) : axis.Maximum;
            if (max <= min)
            {
                if (double.IsNaN(axis.Maximum)) max = min + 1;
                else min = max - 1;
            }
            axis.ShownMinimum = min;
            axis.ShownMaximum = max;
        }

        private static double Step(Axis axis, double interval)
        {
            if (interval > 0)
                return interval;
            if (axis.Interval > 0)
                return axis.Interval;
            double raw = (axis.ShownMaximum - axis.ShownMinimum) / 5;
            double magnitude = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double n = raw / magnitude;
            return (n < 1.5 ? 1 : n < 3 ? 2 : n < 7 ? 5 : 10) * magnitude;
        }

        private static IEnumerable<double> Ticks(Axis axis, double interval = 0)
        {
            double step = Step(axis, interval);
            double first = Math.Ceiling(axis.ShownMinimum / step - 1e-9) * step;
            for (int i = 0; i < 200; i++)
            {
                double v = first + i * step;
                if (v > axis.ShownMaximum + step * 1e-9)
                    yield break;
                yield return Math.Abs(v) < step * 1e-9 ? 0 : v;
            }
        }

        private string Label(ChartArea area, Axis axis, double value)
        {
            Series first = SeriesOf(area).FirstOrDefault();
            ChartValueType type = first == null ? ChartValueType.Auto : axis.IsX ? first.XValueType : first.YValueType;
            string format = axis.LabelStyle.Format;
            string text;
            if (type == ChartValueType.DateTime || type == ChartValueType.Time || type == ChartValueType.Date || type == ChartValueType.DateTimeOffset)
                text = DateTime.FromOADate(value).ToString(string.IsNullOrEmpty(format) ? (type == ChartValueType.Time ? "T" : type == ChartValueType.Date ? "d" : "g") : format);
            else
                text = value.ToString(format, CultureInfo.CurrentCulture);
            var e = new FormatNumberEventArgs(ChartElementType.AxisLabels, format, value, text);
            FormatNumber?.Invoke(this, e);
            return e.LocalizedValue;
        }

        #endregion

        #region Drawing

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            LayOut();
            foreach (ChartArea area in ChartAreas.Where(a => a.Visible))
                DrawArea(g, area);
            DrawLegend(g);
            if (!BorderlineColor.IsEmpty)
                using (var pen = NewPen(BorderlineColor, BorderlineWidth, ChartDashStyle.Solid))
                    g.DrawRectangle(pen, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            base.OnPaint(e);
        }

        private static Pen NewPen(Color color, int width, ChartDashStyle style)
        {
            var pen = new Pen(color, Math.Max(1, width));
            switch (style)
            {
                case ChartDashStyle.Dash: pen.DashStyle = DashStyle.Dash; break;
                case ChartDashStyle.DashDot: pen.DashStyle = DashStyle.DashDot; break;
                case ChartDashStyle.DashDotDot: pen.DashStyle = DashStyle.DashDotDot; break;
                case ChartDashStyle.Dot: pen.DashStyle = DashStyle.Dot; break;
            }
            return pen;
        }

        private void DrawArea(Graphics g, ChartArea area)
        {
            RectangleF plot = area.PlotRectangle;
            Axis ax = area.AxisX, ay = area.AxisY;
            Func<double, float> px = v => (float)(plot.Left + (v - ax.ShownMinimum) / (ax.ShownMaximum - ax.ShownMinimum) * plot.Width);
            Func<double, float> py = v => (float)(plot.Bottom - (v - ay.ShownMinimum) / (ay.ShownMaximum - ay.ShownMinimum) * plot.Height);
            if (!area.BackColor.IsEmpty)
                using (var brush = new SolidBrush(area.BackColor))
                    g.FillRectangle(brush, plot);
            foreach (Axis axis in new[] { ax, ay })
            {
                if (axis.MajorGrid.Enabled && axis.Enabled != AxisEnabled.False)
                    using (var pen = NewPen(axis.MajorGrid.LineColor, axis.MajorGrid.LineWidth, ChartDashStyle.Solid))
                        foreach (double v in Ticks(axis, axis.MajorGrid.Interval))
                        {
                            if (axis.IsX) g.DrawLine(pen, px(v), plot.Top, px(v), plot.Bottom);
                            else g.DrawLine(pen, plot.Left, py(v), plot.Right, py(v));
                        }
                foreach (StripLine strip in axis.StripLines)
                    DrawStrip(g, axis, strip, plot, axis.IsX ? px : py);
            }
            // Only CursorX's selection band is drawn, and only CursorX reacts to the mouse below;
            // MS Chart also draws and handles a CursorY selection.
            Cursor cursor = area.CursorX;
            if (!double.IsNaN(cursor.SelectionStart) && !double.IsNaN(cursor.SelectionEnd) && cursor.SelectionStart != cursor.SelectionEnd)
                using (var brush = new SolidBrush(cursor.SelectionColor))
                {
                    float a = px(cursor.SelectionStart), b = px(cursor.SelectionEnd);
                    RectangleF band = RectangleF.FromLTRB(Math.Min(a, b), plot.Top, Math.Max(a, b), plot.Bottom);
                    band.Intersect(plot);
                    g.FillRectangle(brush, band);
                }
            Region clip = g.Clip;
            g.SetClip(plot);
            foreach (Series s in SeriesOf(area))
                DrawSeries(g, s, palette[Math.Max(0, Series.IndexOf(s)) % palette.Length], px, py, py(Math.Max(ay.ShownMinimum, Math.Min(ay.ShownMaximum, 0))));
            g.Clip = clip;
            if (!area.BorderColor.IsEmpty && area.BorderDashStyle != ChartDashStyle.NotSet)
                using (var pen = NewPen(area.BorderColor, area.BorderWidth, area.BorderDashStyle))
                    g.DrawRectangle(pen, plot.X, plot.Y, plot.Width, plot.Height);
            using (var pen = NewPen(ax.LineColor, ax.LineWidth, ChartDashStyle.Solid))
                g.DrawLine(pen, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
            using (var pen = NewPen(ay.LineColor, ay.LineWidth, ChartDashStyle.Solid))
                g.DrawLine(pen, plot.Left, plot.Top, plot.Left, plot.Bottom);
            if (ShowsLabels(ay))
                using (var brush = new SolidBrush(ay.LabelStyle.ForeColor))
                    foreach (double v in Ticks(ay, ay.LabelStyle.Interval))
                        g.DrawString(Label(area, ay, v), ay.LabelStyle.Font, brush, plot.Left - 2, py(v), new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center });
            if (ShowsLabels(ax))
                using (var brush = new SolidBrush(ax.LabelStyle.ForeColor))
                    foreach (double v in Ticks(ax, ax.LabelStyle.Interval))
                        g.DrawString(Label(area, ax, v), ax.LabelStyle.Font, brush, px(v), plot.Bottom + 2, new StringFormat { Alignment = StringAlignment.Center });
            if (ax.Title.Length > 0)
                using (var brush = new SolidBrush(ax.LabelStyle.ForeColor))
                    g.DrawString(ax.Title, ax.LabelStyle.Font, brush, plot.Left + plot.Width / 2, plot.Bottom + 2 + (ShowsLabels(ax) ? ax.LabelStyle.Font.Height + 2 : 0), new StringFormat { Alignment = StringAlignment.Center });
            if (ay.Title.Length > 0)
                using (var brush = new SolidBrush(ay.LabelStyle.ForeColor))
                {
                    var state = g.Save();
                    g.TranslateTransform(area.AreaRectangle.Left + 2, plot.Top + plot.Height / 2);
                    g.RotateTransform(-90);
                    g.DrawString(ay.Title, ay.LabelStyle.Font, brush, 0, 0, new StringFormat { Alignment = StringAlignment.Center });
                    g.Restore(state);
                }
        }

        private static void DrawStrip(Graphics g, Axis axis, StripLine strip, RectangleF plot, Func<double, float> at)
        {
            // With an Interval the strips repeat from the axis minimum plus IntervalOffset; without
            // one, a single strip sits at IntervalOffset itself.
            var offsets = new List<double>();
            if (strip.Interval > 0)
                for (double v = axis.ShownMinimum + strip.IntervalOffset; v <= axis.ShownMaximum && offsets.Count < 200; v += strip.Interval)
                    offsets.Add(v);
            else
                offsets.Add(strip.IntervalOffset);
            foreach (double v in offsets)
            {
                float a = at(v), b = at(v + strip.StripWidth);
                RectangleF band = axis.IsX ? RectangleF.FromLTRB(Math.Min(a, b), plot.Top, Math.Max(a, b), plot.Bottom) : RectangleF.FromLTRB(plot.Left, Math.Min(a, b), plot.Right, Math.Max(a, b));
                band.Intersect(plot);
                if (band.IsEmpty && strip.StripWidth > 0)
                    continue;
                if (strip.StripWidth > 0 && !strip.BackColor.IsEmpty)
                    using (var brush = new SolidBrush(strip.BackColor))
                        g.FillRectangle(brush, band);
                if (!strip.BorderColor.IsEmpty)
                    using (var pen = NewPen(strip.BorderColor, strip.BorderWidth, strip.BorderDashStyle))
                    {
                        if (axis.IsX) g.DrawLine(pen, a, plot.Top, a, plot.Bottom);
                        else g.DrawLine(pen, plot.Left, a, plot.Right, a);
                    }
                if (strip.Text.Length > 0)
                    using (var brush = new SolidBrush(strip.ForeColor))
                    {
                        RectangleF textBox = axis.IsX ? new RectangleF(band.Left, plot.Top, Math.Max(band.Width, 60), plot.Height) : new RectangleF(plot.Left, band.Top - strip.Font.Height, plot.Width, band.Height + 2 * strip.Font.Height);
                        g.DrawString(strip.Text, strip.Font, brush, textBox, new StringFormat { Alignment = strip.TextAlignment, LineAlignment = strip.TextLineAlignment });
                    }
            }
        }

        /// <summary>Lines (each segment in its end point's colour), columns from zero, or markers.</summary>
        private static void DrawSeries(Graphics g, Series s, Color fallback, Func<double, float> px, Func<double, float> py, float zero)
        {
            Color color = s.Color.IsEmpty ? fallback : s.Color;
            Func<DataPoint, Color> colorOf = p => p.Color.IsEmpty ? color : p.Color;
            var points = s.Points.Where(p => p.YValues.Length > 0 && !double.IsNaN(p.YValues[0]) && !double.IsNaN(p.XValue)).ToList();
            // Only Column, Point and FastPoint get their own drawing. Every other chart type, such
            // as Spline, Area or Bar, falls through to straight lines between its points, unlike
            // MS Chart, which draws each type in its own shape.
            bool markersOnly = s.ChartType == SeriesChartType.Point || s.ChartType == SeriesChartType.FastPoint;
            if (s.ChartType == SeriesChartType.Column && points.Count > 0)
            {
                double spacing = points.Zip(points.Skip(1), (a, b) => Math.Abs(b.XValue - a.XValue)).Where(d => d > 0).DefaultIfEmpty(1).Min();
                double half = s.PointWidth * spacing / 2;
                foreach (DataPoint p in points)
                    using (var brush = new SolidBrush(colorOf(p)))
                    {
                        float a = px(p.XValue - half), b = px(p.XValue + half), top = Clamp(py(p.YValues[0]));
                        g.FillRectangle(brush, RectangleF.FromLTRB(a, Math.Min(top, zero), Math.Max(b, a + 1), Math.Max(top, zero)));
                    }
                return;
            }
            if (!markersOnly)
                for (int a = 1, b; a < points.Count; a = b + 1)
                {
                    Color c = colorOf(points[a]);
                    for (b = a; b + 1 < points.Count && colorOf(points[b + 1]).ToArgb() == c.ToArgb(); b++) ;
                    if (c.A > 0)
                        using (var pen = NewPen(c, s.BorderWidth, s.BorderDashStyle))
                            g.DrawLines(pen, points.Skip(a - 1).Take(b - a + 2).Select(p => new PointF(px(p.XValue), Clamp(py(p.YValues[0])))).ToArray());
                }
            if (markersOnly || (s.ChartType == SeriesChartType.Line && s.MarkerStyle != MarkerStyle.None))
                foreach (DataPoint p in points)
                {
                    Color mc = !p.MarkerColor.IsEmpty ? p.MarkerColor : !s.MarkerColor.IsEmpty ? s.MarkerColor : colorOf(p);
                    DrawMarker(g, p.MarkerStyle != MarkerStyle.None ? p.MarkerStyle : s.MarkerStyle == MarkerStyle.None ? MarkerStyle.Circle : s.MarkerStyle, mc, p.MarkerSize > 0 ? p.MarkerSize : s.MarkerSize, px(p.XValue), py(p.YValues[0]));
                }
        }

        private static float Clamp(float v)
        {
            return Math.Max(-1e6f, Math.Min(1e6f, v));
        }

        private static void DrawMarker(Graphics g, MarkerStyle style, Color color, int size, float x, float y)
        {
            if (color.A == 0)
                return;
            float h = size / 2f;
            using (var brush = new SolidBrush(color))
                switch (style)
                {
                    case MarkerStyle.Square:
                        g.FillRectangle(brush, x - h, y - h, size, size);
                        break;
                    case MarkerStyle.Diamond:
                        g.FillPolygon(brush, new[] { new PointF(x, y - h), new PointF(x + h, y), new PointF(x, y + h), new PointF(x - h, y) });
                        break;
                    case MarkerStyle.Triangle:
                        g.FillPolygon(brush, new[] { new PointF(x, y - h), new PointF(x + h, y + h), new PointF(x - h, y + h) });
                        break;
                    case MarkerStyle.Cross:
                        using (var pen = new Pen(color, Math.Max(1, size / 4f)))
                        {
                            g.DrawLine(pen, x - h, y, x + h, y);
                            g.DrawLine(pen, x, y - h, x, y + h);
                        }
                        break;
                    default:
                        g.FillEllipse(brush, x - h, y - h, size, size);
                        break;
                }
        }

        private bool LegendShown()
        {
            return Legends.Count > 0 && Legends[0].Enabled && (Series.Count > 0 || Legends[0].CustomItems.Count > 0);
        }

        private void DrawLegend(Graphics g)
        {
            legendBoxes.Clear();
            legendRectangle = RectangleF.Empty;
            if (!LegendShown())
                return;
            // Only Legends[0] is filled and drawn; MS Chart draws every enabled legend in Legends.
            Legend legend = Legends[0];
            var items = new LegendItemsCollection();
            foreach (Series s in Series)
                items.Add(new LegendItem(s.LegendText.Length > 0 ? s.LegendText : s.Name, s.Color.IsEmpty ? palette[Series.IndexOf(s) % palette.Length] : s.Color, "")
                {
                    SeriesName = s.Name,
                    ImageStyle = s.ChartType == SeriesChartType.Point || s.ChartType == SeriesChartType.FastPoint ? LegendImageStyle.Marker : LegendImageStyle.Line,
                    MarkerStyle = s.MarkerStyle,
                    BorderDashStyle = s.BorderDashStyle
                });
            foreach (LegendItem item in legend.CustomItems)
                items.Add(item);
            CustomizeLegend?.Invoke(this, new CustomizeLegendEventArgs(items));
            var shown = items.Where(i => i.Enabled).ToList();
            if (shown.Count == 0)
                return;
            Func<LegendItem, Font> fontOf = i => i.Cells[1].Font ?? legend.Font;
            float width = shown.Max(i => TextRenderer.MeasureText(i.Name, fontOf(i)).Width) + 30;
            float rowHeight = legend.Font.Height + 2;
            ChartArea dock = ChartAreas.FindByName(legend.DockedToChartArea) ?? (ChartAreas.Count > 0 ? ChartAreas[0] : null);
            float left = legend.IsDockedInsideChartArea && dock != null ? dock.PlotRectangle.Right - width - 2 : ClientSize.Width - width - 2;
            float top = legend.IsDockedInsideChartArea && dock != null ? dock.PlotRectangle.Top + 2 : 4;
            legendRectangle = new RectangleF(left, top, width, rowHeight * shown.Count + 4);
            if (!legend.BackColor.IsEmpty)
                using (var brush = new SolidBrush(legend.BackColor))
                    g.FillRectangle(brush, legendRectangle);
            float y = top + 2;
            foreach (LegendItem item in shown)
            {
                RectangleF row = new RectangleF(left, y, width, rowHeight);
                legendBoxes.Add(new KeyValuePair<RectangleF, LegendItem>(row, item));
                if (item.ImageStyle == LegendImageStyle.Marker)
                    DrawMarker(g, item.MarkerStyle == MarkerStyle.None ? MarkerStyle.Circle : item.MarkerStyle, item.Color, 7, left + 12, y + rowHeight / 2);
                else if (item.ImageStyle == LegendImageStyle.Line)
                    using (var pen = NewPen(item.Color, Math.Max(2, item.BorderWidth), item.BorderDashStyle))
                        g.DrawLine(pen, left + 4, y + rowHeight / 2, left + 22, y + rowHeight / 2);
                else
                    using (var brush = new SolidBrush(item.Color))
                        g.FillRectangle(brush, left + 6, y + 3, 14, rowHeight - 6);
                using (var brush = new SolidBrush(legend.ForeColor))
                    g.DrawString(item.Name, fontOf(item), brush, left + 26, y);
                y += rowHeight;
            }
        }

        #endregion

        #region Cursor selection

        private ChartArea selecting;

        /// <summary>A press in a plotting area whose CursorX lets the user select starts a range.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            LayOut();
            selecting = ChartAreas.FirstOrDefault(a => a.Visible && a.CursorX.IsUserSelectionEnabled && a.PlotRectangle.Contains(e.X, e.Y));
            if (selecting != null && e.Button == MouseButtons.Left)
            {
                double v = Snap(selecting, e.X);
                selecting.CursorX.SelectionStart = selecting.CursorX.SelectionEnd = v;
                RaiseSelection(SelectionRangeChanging, selecting, v, v);
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (selecting != null && e.Button == MouseButtons.Left)
                RaiseSelection(SelectionRangeChanging, selecting, selecting.CursorX.SelectionStart, Snap(selecting, e.X));
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (selecting != null && e.Button == MouseButtons.Left)
                RaiseSelection(SelectionRangeChanged, selecting, selecting.CursorX.SelectionStart, Snap(selecting, e.X));
            selecting = null;
            base.OnMouseUp(e);
        }

        private static double Snap(ChartArea area, int x)
        {
            double v = area.AxisX.PixelPositionToValue(Math.Max(area.PlotRectangle.Left, Math.Min(area.PlotRectangle.Right, x)));
            double step = area.CursorX.Interval;
            return step > 0 ? Math.Round(v / step) * step : v;
        }

        private void RaiseSelection(EventHandler<CursorEventArgs> handler, ChartArea area, double start, double end)
        {
            var e = new CursorEventArgs(area, area.AxisX, start, end);
            handler?.Invoke(this, e);
            area.CursorX.SelectionStart = e.NewSelectionStart;
            area.CursorX.SelectionEnd = e.NewSelectionEnd;
            Invalidate();
        }

        #endregion

        #region Hit testing

        public HitTestResult HitTest(int x, int y)
        {
            return HitTest(x, y, false);
        }

        public HitTestResult HitTest(int x, int y, ChartElementType requestedElement)
        {
            return HitTest(x, y, false, requestedElement).FirstOrDefault() ?? new HitTestResult();
        }

        /// <summary>The topmost element at the point: a data point within 5 pixels, a legend item, a plotting area.</summary>
        public HitTestResult HitTest(int x, int y, bool ignoreTransparent)
        {
            // ignoreTransparent has no effect here, so transparent elements can still be hit; MS
            // Chart passes over them when it is true.
            LayOut();
            foreach (ChartArea area in ChartAreas.Where(a => a.Visible))
            {
                RectangleF plot = area.PlotRectangle;
                foreach (Series s in SeriesOf(area).Reverse())
                    for (int i = 0; i < s.Points.Count; i++)
                    {
                        DataPoint p = s.Points[i];
                        if (p.YValues.Length == 0)
                            continue;
                        double dx = area.AxisX.ValueToPixelPosition(p.XValue) - x, dy = area.AxisY.ValueToPixelPosition(p.YValues[0]) - y;
                        if (dx * dx + dy * dy <= 25)
                            return new HitTestResult { ChartElementType = ChartElementType.DataPoint, ChartArea = area, Series = s, PointIndex = i, Object = p };
                    }
            }
            foreach (var box in legendBoxes)
                if (box.Key.Contains(x, y))
                    return new HitTestResult { ChartElementType = ChartElementType.LegendItem, Object = box.Value };
            if (legendRectangle.Contains(x, y))
                return new HitTestResult { ChartElementType = ChartElementType.LegendArea };
            foreach (ChartArea area in ChartAreas.Where(a => a.Visible))
            {
                if (area.PlotRectangle.Contains(x, y))
                    return new HitTestResult { ChartElementType = ChartElementType.PlottingArea, ChartArea = area, Object = area };
                if (x < area.PlotRectangle.Left && y >= area.PlotRectangle.Top && y <= area.PlotRectangle.Bottom)
                    return new HitTestResult { ChartElementType = ChartElementType.AxisLabels, ChartArea = area, Axis = area.AxisY };
                if (y > area.PlotRectangle.Bottom && x >= area.PlotRectangle.Left && x <= area.PlotRectangle.Right)
                    return new HitTestResult { ChartElementType = ChartElementType.AxisLabels, ChartArea = area, Axis = area.AxisX };
            }
            return new HitTestResult();
        }

        /// <summary>Every element of the requested kinds at the point.</summary>
        public HitTestResult[] HitTest(int x, int y, bool ignoreTransparent, params ChartElementType[] requestedElementTypes)
        {
            // Only the topmost element, plus any plotting areas under the point, can come back.
            // Asking for DataPoint and LegendItem together therefore gives at most one result,
            // while MS Chart returns every element of the requested kinds under the point.
            HitTestResult top = HitTest(x, y, ignoreTransparent);
            var results = new List<HitTestResult>();
            if (requestedElementTypes.Contains(top.ChartElementType))
                results.Add(top);
            if (requestedElementTypes.Contains(ChartElementType.PlottingArea) && top.ChartElementType != ChartElementType.PlottingArea)
                foreach (ChartArea area in ChartAreas.Where(a => a.Visible && a.PlotRectangle.Contains(x, y)))
                    results.Add(new HitTestResult { ChartElementType = ChartElementType.PlottingArea, ChartArea = area, Object = area });
            return results.ToArray();
        }

        #endregion
    }
}
