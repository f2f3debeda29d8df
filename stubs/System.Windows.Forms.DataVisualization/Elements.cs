// Stand-in for System.Windows.Forms.DataVisualization (MS Chart): the chart's data model (areas, axes,
// strip lines, series and points, legends, titles) as the program's parts set and read it.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>A part of a chart; a change to it repaints the chart that holds it.</summary>
    public abstract class ChartElement
    {
        internal Chart Owner;

        internal void Changed()
        {
            Owner?.Invalidate();
        }
    }

    public abstract class ChartNamedElement : ChartElement
    {
        public virtual string Name { get; set; }
    }

    /// <summary>Elements found by index or by name; adding one hands it the owning chart.</summary>
    public class ChartNamedElementCollection<T> : Collection<T> where T : ChartNamedElement
    {
        private readonly Chart owner;
        private readonly string prefix;

        internal ChartNamedElementCollection(Chart owner, string prefix)
        {
            this.owner = owner;
            this.prefix = prefix;
        }

        public T this[string name]
        {
            get
            {
                T element = FindByName(name);
                if (element == null)
                    throw new ArgumentException("No chart element named '" + name + "'.");
                return element;
            }
        }

        /// <summary>Adds a new element with the name.</summary>
        public T Add(string name)
        {
            T element = (T)Activator.CreateInstance(typeof(T));
            element.Name = name;
            Add(element);
            return element;
        }

        internal T FindByName(string name)
        {
            foreach (T element in this)
                if (element.Name == name)
                    return element;
            return null;
        }

        public int IndexOf(string name)
        {
            for (int i = 0; i < Count; i++)
                if (this[i].Name == name)
                    return i;
            return -1;
        }

        /// <summary>
        /// Unlike MS Chart, this stub accepts a duplicate name. It also names a nameless item as
        /// prefix plus Count+1, which can repeat a name already in use. MS Chart throws
        /// ArgumentException on a duplicate and picks an unused name.
        /// </summary>
        protected override void InsertItem(int index, T item)
        {
            if (string.IsNullOrEmpty(item.Name))
                item.Name = prefix + (Count + 1);
            item.Owner = owner;
            base.InsertItem(index, item);
            owner?.Invalidate();
        }

        protected override void SetItem(int index, T item)
        {
            item.Owner = owner;
            base.SetItem(index, item);
            owner?.Invalidate();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            owner?.Invalidate();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            owner?.Invalidate();
        }
    }

    public class ElementPosition
    {
        public bool Auto { get; set; } = true;
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
    }

    public class ChartArea : ChartNamedElement
    {
        public ChartArea()
        {
            AxisX = new Axis(this, AxisName.X);
            AxisY = new Axis(this, AxisName.Y);
            AxisX2 = new Axis(this, AxisName.X2);
        }

        public ChartArea(string name) : this()
        {
            Name = name;
        }

        public Axis AxisX { get; }
        public Axis AxisY { get; }
        public Axis AxisX2 { get; }
        /// <summary>
        /// Holds three axes here, while MS Chart's ChartArea also has AxisY2 and returns four axes.
        /// </summary>
        public Axis[] Axes => new[] { AxisX, AxisY, AxisX2 };
        public Color BackColor { get; set; } = Color.Empty;
        public Color BorderColor { get; set; } = Color.Black;
        public ChartDashStyle BorderDashStyle { get; set; }
        public int BorderWidth { get; set; } = 1;
        public bool Visible { get; set; } = true;
        /// <summary>
        /// MS Chart also offers CursorY; this stub has only the X cursor.
        /// </summary>
        public Cursor CursorX { get; } = new Cursor();
        public ElementPosition Position { get; } = new ElementPosition();
        public ElementPosition InnerPlotPosition { get; } = new ElementPosition();

        /// <summary>Set by the chart's last layout: the plotting rectangle in pixels.</summary>
        internal RectangleF PlotRectangle, AreaRectangle;
    }

    /// <summary>A cursor line and, where the user may select, a selected range along one axis (NaN or -1 = none).</summary>
    public class Cursor
    {
        public bool IsUserEnabled { get; set; }
        public bool IsUserSelectionEnabled { get; set; }
        public double Position { get; set; } = double.NaN;
        public double SelectionStart { get; set; } = double.NaN;
        public double SelectionEnd { get; set; } = double.NaN;
        public Color SelectionColor { get; set; } = Color.LightGray;
        public Color LineColor { get; set; } = Color.Red;
        public int LineWidth { get; set; } = 1;
        public double Interval { get; set; } = 1;
    }

    public class CursorEventArgs : EventArgs
    {
        internal CursorEventArgs(ChartArea area, Axis axis, double newSelectionStart, double newSelectionEnd)
        {
            ChartArea = area;
            Axis = axis;
            NewSelectionStart = newSelectionStart;
            NewSelectionEnd = newSelectionEnd;
        }

        public ChartArea ChartArea { get; }
        public Axis Axis { get; }
        public double NewSelectionStart { get; set; }
        public double NewSelectionEnd { get; set; }
    }

    public class Grid
    {
        public bool Enabled { get; set; } = true;
        public Color LineColor { get; set; } = Color.Black;
        public int LineWidth { get; set; } = 1;
        public double Interval { get; set; }
    }

    public class TickMark : Grid
    {
        public float Size { get; set; } = 1;
    }

    public class LabelStyle
    {
        public bool Enabled { get; set; } = true;
        public string Format { get; set; } = "";
        public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8F);
        public Color ForeColor { get; set; } = Color.Black;
        public double Interval { get; set; }
    }

    public class StripLine : ChartElement
    {
        public double Interval { get; set; }
        public double IntervalOffset { get; set; }
        public double StripWidth { get; set; }
        public Color BackColor { get; set; } = Color.Empty;
        public Color BorderColor { get; set; } = Color.Empty;
        public ChartDashStyle BorderDashStyle { get; set; } = ChartDashStyle.Solid;
        public int BorderWidth { get; set; } = 1;
        public string Text { get; set; } = "";
        public Color ForeColor { get; set; } = Color.Black;
        public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8F);
        public StringAlignment TextAlignment { get; set; } = StringAlignment.Far;
        public StringAlignment TextLineAlignment { get; set; } = StringAlignment.Near;
        public string ToolTip { get; set; }
        public object Tag { get; set; }
    }

    public class StripLinesCollection : Collection<StripLine>
    {
        private readonly Axis axis;

        internal StripLinesCollection(Axis axis)
        {
            this.axis = axis;
        }

        /// <summary>
        /// Removing or replacing a strip line does not repaint in this stub, unlike MS Chart, where
        /// any change to the collection invalidates the chart.
        /// </summary>
        protected override void InsertItem(int index, StripLine item)
        {
            base.InsertItem(index, item);
            axis.Area.Changed();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            axis.Area.Changed();
        }
    }

    public class Axis
    {
        private double minimum = double.NaN, maximum = double.NaN;

        internal Axis(ChartArea area, AxisName name)
        {
            Area = area;
            AxisName = name;
            StripLines = new StripLinesCollection(this);
            Enabled = AxisEnabled.Auto;
        }

        internal ChartArea Area { get; }
        internal AxisName AxisName { get; }
        public AxisEnabled Enabled { get; set; }

        /// <summary>NaN lets the data set the end.</summary>
        public double Minimum
        {
            get { return minimum; }
            set { minimum = value; Area.Changed(); }
        }

        public double Maximum
        {
            get { return maximum; }
            set { maximum = value; Area.Changed(); }
        }

        /// <summary>
        /// Unlike Minimum and Maximum, setting this or the other axis properties does not repaint
        /// in this stub, while MS Chart invalidates the chart on each.
        /// </summary>
        public double Interval { get; set; }
        public AxisScaleView ScaleView { get; } = new AxisScaleView();
        public Color InterlacedColor { get; set; } = Color.Empty;
        public float MaximumAutoSize { get; set; } = 75;
        public bool IsMarginVisible { get; set; } = true;
        public bool IsLabelAutoFit { get; set; } = true;
        public int LabelAutoFitMinFontSize { get; set; } = 6;
        public LabelAutoFitStyles LabelAutoFitStyle { get; set; }
        public string Title { get; set; } = "";
        public Color LineColor { get; set; } = Color.Black;
        public int LineWidth { get; set; } = 1;
        public Grid MajorGrid { get; } = new Grid();
        public TickMark MajorTickMark { get; } = new TickMark();
        public LabelStyle LabelStyle { get; set; } = new LabelStyle();
        public StripLinesCollection StripLines { get; }

        /// <summary>Ends used by the last layout (NaN before the first).</summary>
        internal double ShownMinimum = double.NaN, ShownMaximum = double.NaN;

        internal bool IsX => AxisName == AxisName.X || AxisName == AxisName.X2;

        /// <summary>Axis value at a pixel of the chart control, from the last layout.</summary>
        public double PixelPositionToValue(double position)
        {
            Area.Owner?.LayOut();
            RectangleF r = Area.PlotRectangle;
            double fraction = IsX ? (position - r.Left) / r.Width : (r.Bottom - position) / r.Height;
            return ShownMinimum + fraction * (ShownMaximum - ShownMinimum);
        }

        /// <summary>Pixel of the chart control at an axis value, from the last layout.</summary>
        public double ValueToPixelPosition(double value)
        {
            Area.Owner?.LayOut();
            RectangleF r = Area.PlotRectangle;
            double fraction = (value - ShownMinimum) / (ShownMaximum - ShownMinimum);
            return IsX ? r.Left + fraction * r.Width : r.Bottom - fraction * r.Height;
        }
    }

    public class AxisScaleView
    {
        public bool Zoomable { get; set; } = true;
    }

    public class DataPoint : ChartElement
    {
        public DataPoint()
        {
            YValues = new double[] { 0 };
        }

        public DataPoint(double xValue, double yValue)
        {
            XValue = xValue;
            YValues = new[] { yValue };
        }

        public double XValue { get; set; }
        public double[] YValues { get; set; }
        public Color Color { get; set; } = Color.Empty;
        public MarkerStyle MarkerStyle { get; set; }
        public int MarkerSize { get; set; }
        public Color MarkerColor { get; set; } = Color.Empty;
        public string Label { get; set; }
        public string ToolTip { get; set; }
        public object Tag { get; set; }

        internal void SetValueXY(object xValue, params object[] yValue)
        {
            XValue = DataPointCollection.ToDouble(xValue);
            YValues = Array.ConvertAll(yValue, DataPointCollection.ToDouble);
        }
    }

    public class DataPointCollection : Collection<DataPoint>, IDisposable
    {
        public void Dispose()
        {
        }

        private readonly Series series;

        internal DataPointCollection(Series series)
        {
            this.series = series;
        }

        /// <summary>Numbers as they are; dates and times as OLE automation dates.</summary>
        internal static double ToDouble(object value)
        {
            if (value is DateTime)
                return ((DateTime)value).ToOADate();
            if (value is TimeSpan)
                return DateTime.FromOADate(0).Add((TimeSpan)value).ToOADate();
            if (value is DateTimeOffset)
                return ((DateTimeOffset)value).DateTime.ToOADate();
            if (value == null || value is DBNull)
                return double.NaN;
            return Convert.ToDouble(value, Globalization.CultureInfo.InvariantCulture);
        }

        public int AddXY(object xValue, params object[] yValue)
        {
            var point = new DataPoint();
            point.SetValueXY(xValue, yValue);
            Add(point);
            return Count - 1;
        }

        public int AddXY(double xValue, double yValue)
        {
            Add(new DataPoint(xValue, yValue));
            return Count - 1;
        }

        public void DataBindXY(Collections.IEnumerable xValue, params Collections.IEnumerable[] yValues)
        {
            Items.Clear();
            var ys = new List<Collections.IEnumerator>();
            foreach (var y in yValues)
                ys.Add(y.GetEnumerator());
            foreach (object x in xValue)
            {
                var values = new List<double>();
                foreach (var y in ys)
                    if (y.MoveNext())
                        values.Add(ToDouble(y.Current));
                if (values.Count < ys.Count)
                    break;
                Items.Add(new DataPoint { XValue = ToDouble(x), YValues = values.ToArray() });
            }
            series.Changed();
        }

        /// <summary>
        /// Removing or replacing a point does not repaint in this stub, while MS Chart invalidates
        /// the chart on any change to Points.
        /// </summary>
        protected override void InsertItem(int index, DataPoint item)
        {
            base.InsertItem(index, item);
            series.Changed();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            series.Changed();
        }
    }

    public class Series : ChartNamedElement, IDisposable
    {
        public void Dispose()
        {
        }

        public Series()
        {
            Points = new DataPointCollection(this);
        }

        public Series(string name) : this()
        {
            Name = name;
        }

        public DataPointCollection Points { get; }
        public string ChartArea { get; set; } = "";
        public string Legend { get; set; } = "";
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Column;
        public Color Color { get; set; } = Color.Empty;
        public int BorderWidth { get; set; } = 1;
        public ChartDashStyle BorderDashStyle { get; set; } = ChartDashStyle.Solid;
        public Color BorderColor { get; set; } = Color.Empty;
        public MarkerStyle MarkerStyle { get; set; }
        public int MarkerSize { get; set; } = 5;
        public Color MarkerColor { get; set; } = Color.Empty;
        public ChartValueType XValueType { get; set; }
        public ChartValueType YValueType { get; set; }
        public string XValueMember { get; set; } = "";
        public string YValueMembers { get; set; } = "";
        public string LegendText { get; set; } = "";
        public bool Enabled { get; set; } = true;
        /// <summary>Drawing options as "Name=Value, ..." text; only PointWidth (column width in point spacings) is read.</summary>
        public string CustomProperties { get; set; } = "";

        internal double PointWidth
        {
            get
            {
                foreach (string pair in CustomProperties.Split(','))
                {
                    string[] kv = pair.Split('=');
                    double w;
                    if (kv.Length == 2 && kv[0].Trim() == "PointWidth" && double.TryParse(kv[1], Globalization.NumberStyles.Float, Globalization.CultureInfo.InvariantCulture, out w))
                        return w;
                }
                return 0.8;
            }
        }
        public string ToolTip { get; set; }
    }

    public class LegendCell
    {
        public string Text { get; set; } = "";
        public Font Font { get; set; }
        public Color ForeColor { get; set; } = Color.Empty;
    }

    public class LegendItem
    {
        public LegendItem()
        {
            // A new item holds two cells here and keeps Name in the second one. In MS Chart, Cells
            // starts empty and Name is a property of its own.
            Cells = new Collection<LegendCell> { new LegendCell(), new LegendCell() };
        }

        /// <summary>
        /// The image argument is ignored here, unlike MS Chart, which uses it as the item's legend
        /// image.
        /// </summary>
        public LegendItem(string name, Color color, string image) : this()
        {
            Name = name;
            Color = color;
        }

        public string Name
        {
            get { return Cells[1].Text; }
            set { Cells[1].Text = value; }
        }

        public Color Color { get; set; } = Color.Empty;
        public MarkerStyle MarkerStyle { get; set; }
        public Color MarkerColor { get; set; } = Color.Empty;
        public LegendImageStyle ImageStyle { get; set; }
        public ChartDashStyle BorderDashStyle { get; set; } = ChartDashStyle.Solid;
        public int BorderWidth { get; set; } = 1;
        public bool Enabled { get; set; } = true;
        public string SeriesName { get; set; } = "";
        public Collection<LegendCell> Cells { get; }
    }

    public class LegendItemsCollection : Collection<LegendItem>
    {
        public int Add(Color color, string text)
        {
            Add(new LegendItem(text, color, ""));
            return Count - 1;
        }
    }

    public class Legend : ChartNamedElement
    {
        public Legend()
        {
        }

        public Legend(string name)
        {
            Name = name;
        }

        public bool Enabled { get; set; } = true;
        public string Title { get; set; } = "";
        public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8F);
        public Color ForeColor { get; set; } = Color.Black;
        public Color BackColor { get; set; } = Color.Empty;
        public StringAlignment Alignment { get; set; } = StringAlignment.Near;
        public Docking Docking { get; set; } = Docking.Right;
        public string DockedToChartArea { get; set; } = "NotSet";
        public bool IsDockedInsideChartArea { get; set; } = true;
        public float MaximumAutoSize { get; set; } = 50;
        public LegendItemsCollection CustomItems { get; } = new LegendItemsCollection();
    }

    public class HitTestResult
    {
        public ChartElementType ChartElementType { get; internal set; }
        public ChartArea ChartArea { get; internal set; }
        public Axis Axis { get; internal set; }
        public Series Series { get; internal set; }
        public int PointIndex { get; internal set; } = -1;
        public object Object { get; internal set; }
    }

    public class FormatNumberEventArgs : EventArgs
    {
        internal FormatNumberEventArgs(ChartElementType elementType, string format, double value, string localizedValue)
        {
            ElementType = elementType;
            Format = format;
            Value = value;
            LocalizedValue = localizedValue;
        }

        public ChartElementType ElementType { get; }
        public string Format { get; }
        public double Value { get; }
        public string LocalizedValue { get; set; }
    }

    public class CustomizeLegendEventArgs : EventArgs
    {
        internal CustomizeLegendEventArgs(LegendItemsCollection items)
        {
            LegendItems = items;
        }

        public LegendItemsCollection LegendItems { get; }
    }
}
