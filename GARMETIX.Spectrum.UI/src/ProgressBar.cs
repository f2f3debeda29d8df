/*
 * Keeps a level bar and its marker inside a Minimum..Maximum range and maps them to pixels both
 * ways. The minimum and maximum fields are shared by every setter: changing either one feeds the
 * current Value and LevelMarker back through their setters, so both stay in range. OnPaint turns
 * scale values into x positions inside BarArea through ToX. SetValueFromMouse runs the same
 * mapping backwards, from a mouse x to a Value. Each property that changes what is drawn
 * invalidates the control, and the next paint then uses the new state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.UI
{
    public enum ProgressStyle
    {
        Normal
    }

    public enum ProgressFloodStyle
    {
        Max
    }

    public enum ProgressCaptionMode
    {
        Off
    }

    public enum ProgressBarEdge
    {
        Flat
    }

    public enum ProgressBarDirection
    {
        Right
    }

    /// <summary>
    /// Level bar: the part from Minimum to Value is filled with a MainColor to SecondColor
    /// gradient on ProgressBackColor, inside a flat EdgeWidth border and BarOffset pixels in. A
    /// vertical line marks LevelMarker (for example a signal level against its squelch).
    /// Values are clamped to Minimum..Maximum.
    /// </summary>
    public class ProgressBar : Control
    {
        private System.ComponentModel.IContainer components;
        private int minimum = 0;
        private int maximum = 100;
        private int value = 0;
        private int levelMarker = 0;
        private Color mainColor = Color.LightGreen;
        private Color secondColor = Color.LightGreen;
        private Color progressBackColor = SystemColors.Control;
        private Color edgeColor = Color.Silver;
        private int edgeWidth = 1;
        private int barOffset = 1;

        public ProgressBar()
        {
            InitializeComponent();
            // OnPaint draws the whole control, including its background, into a double buffer so
            // it does not flicker. ResizeRedraw repaints on every resize, because ToX scales with
            // the width.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            // The bar cannot take the focus, so clicking it to set a value leaves the focus where
            // it was.
            SetStyle(ControlStyles.Selectable, false);
        }

        [Category("Behavior")]
        public int Minimum
        {
            get { return minimum; }
            set
            {
                minimum = value;
                // Keeps maximum at or above minimum. With a range of 0..100, setting Minimum to
                // 150 also raises maximum to 150, and Value then becomes 150.
                if (maximum < minimum) maximum = minimum;
                // Assigning through the setters, not the fields, clamps both values into the new
                // range and repaints.
                Value = this.value;
                LevelMarker = levelMarker;
            }
        }

        [Category("Behavior")]
        public int Maximum
        {
            get { return maximum; }
            set
            {
                maximum = value;
                // Works like the Minimum setter from the other side: a Maximum below minimum pulls
                // minimum down to it.
                if (minimum > maximum) minimum = maximum;
                Value = this.value;
                LevelMarker = levelMarker;
            }
        }

        [Category("Behavior")]
        public int Value
        {
            get { return value; }
            set
            {
                // Out-of-range input is clamped, not rejected. With a range of 0..100, setting 130
                // stores 100 and setting -5 stores 0.
                this.value = Math.Max(minimum, Math.Min(maximum, value));
                Invalidate();
            }
        }

        /// <summary>
        /// Position of the marker line, on the same scale as Value.
        /// </summary>
        [Category("Behavior")]
        public int LevelMarker
        {
            get { return levelMarker; }
            set
            {
                levelMarker = Math.Max(minimum, Math.Min(maximum, value));
                Invalidate();
            }
        }

        [Category("Behavior")]
        public int Step { get; set; } = 1;

        /// <summary>
        /// When true a click or drag on the bar sets Value.
        /// </summary>
        [Category("Behavior")]
        public bool ChangeByMouse { get; set; }

        /// <summary>
        /// When true the bar fills from the right.
        /// </summary>
        [Category("Behavior")]
        public bool Invert { get; set; }

        [Category("Custom Appearance")]
        public Color MainColor { get { return mainColor; } set { mainColor = value; Invalidate(); } }

        [Category("Custom Appearance")]
        public Color SecondColor { get { return secondColor; } set { secondColor = value; Invalidate(); } }

        [Category("Custom Appearance")]
        public Color ProgressBackColor { get { return progressBackColor; } set { progressBackColor = value; Invalidate(); } }

        [Category("Custom Appearance")]
        public Color EdgeColor { get { return edgeColor; } set { edgeColor = value; Invalidate(); } }

        [Category("Custom Appearance")]
        public int EdgeWidth { get { return edgeWidth; } set { edgeWidth = Math.Max(0, value); Invalidate(); } }

        [Category("Custom Appearance")]
        public int BarOffset { get { return barOffset; } set { barOffset = Math.Max(0, value); Invalidate(); } }

        // Appearance settings kept for the designer; this bar draws only the styles in use
        // (normal, flat edge, no caption, filling to the right).
        [Category("Custom Appearance")] public string Caption { get; set; } = "Progress";
        [Category("Custom Appearance")] public Color CaptionColor { get; set; } = Color.Black;
        [Category("Custom Appearance")] public ProgressCaptionMode CaptionMode { get; set; }
        [Category("Custom Appearance")] public Color CaptionShadowColor { get; set; } = Color.White;
        [Category("Custom Appearance")] public int DashSpace { get; set; } = 2;
        [Category("Custom Appearance")] public int DashWidth { get; set; } = 5;
        [Category("Custom Appearance")] public ProgressBarEdge Edge { get; set; }
        [Category("Custom Appearance")] public Color EdgeLightColor { get; set; } = SystemColors.Control;
        [Category("Custom Appearance")] public float FloodPercentage { get; set; } = 0.2f;
        [Category("Custom Appearance")] public ProgressFloodStyle FloodStyle { get; set; }
        [Category("Custom Appearance")] public ProgressBarDirection Orientation { get; set; }
        [Category("Custom Appearance")] public ProgressStyle ProgressBarStyle { get; set; }
        [Category("Custom Appearance")] public bool Shadow { get; set; }
        [Category("Custom Appearance")] public int ShadowOffset { get; set; } = 1;
        [Category("Custom Appearance")] public bool TextAntialias { get; set; } = true;

        /// <summary>
        /// The part of the control the bar fills, inside the edge and the offset.
        /// </summary>
        private Rectangle BarArea
        {
            get
            {
                Rectangle r = ClientRectangle;
                // A negative inflate shrinks each side by the edge plus the offset. For a 100x20
                // control with both set to 1, the bar area starts at (2,2) and is 96x16.
                r.Inflate(-(edgeWidth + barOffset), -(edgeWidth + barOffset));
                return r;
            }
        }

        /// <summary>
        /// X position of a scale value inside BarArea.
        /// </summary>
        private int ToX(int scaleValue)
        {
            Rectangle area = BarArea;
            // The floor of 1 stops a division by zero when Minimum equals Maximum; the offset is
            // then 0, because the value can only be the minimum.
            double span = Math.Max(1, maximum - minimum);
            // With a range of 0..100, a width of 96 and a value of 50, the offset is 48. The x
            // position is 2+48=50, or 98-48=50 when inverted.
            int offset = (int)Math.Round((scaleValue - minimum) / span * area.Width);
            return Invert ? area.Right - offset : area.Left + offset;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Paints the whole client area first, since AllPaintingInWmPaint skips the separate
            // background erase.
            g.Clear(progressBackColor);
            Rectangle area = BarArea;
            if (area.Width > 0 && area.Height > 0)
            {
                int x = ToX(value);
                Rectangle fill = Invert ? Rectangle.FromLTRB(x, area.Top, area.Right, area.Bottom)
                                        : Rectangle.FromLTRB(area.Left, area.Top, x, area.Bottom);
                if (fill.Width > 0)
                {
                    // The gradient spans the whole bar area, not just the filled part, so the
                    // colour at each height stays the same as Value changes. MainColor is at the
                    // top and SecondColor at the bottom.
                    using (Brush brush = new LinearGradientBrush(area, mainColor, secondColor, LinearGradientMode.Vertical))
                        g.FillRectangle(brush, fill);
                }
                // A marker at the minimum is not drawn. Otherwise the line runs the full client
                // height, across the edge as well.
                if (levelMarker > minimum)
                {
                    int mx = ToX(levelMarker);
                    using (Pen pen = new Pen(ForeColor, 2))
                        g.DrawLine(pen, mx, ClientRectangle.Top, mx, ClientRectangle.Bottom);
                }
            }
            if (edgeWidth > 0)
            {
                using (Pen pen = new Pen(edgeColor, edgeWidth))
                {
                    // Inset keeps a wide pen inside the rectangle. Subtracting 1 from the size
                    // keeps the right and bottom lines inside the client area.
                    pen.Alignment = PenAlignment.Inset;
                    g.DrawRectangle(pen, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
                }
            }
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            SetValueFromMouse(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Only a drag with the left button held changes the value.
            if (e.Button == MouseButtons.Left)
                SetValueFromMouse(e);
        }

        private void SetValueFromMouse(MouseEventArgs e)
        {
            Rectangle area = BarArea;
            // A zero-width bar area would make the division below fail, so the call also returns
            // early in that case.
            if (!ChangeByMouse || e.Button != MouseButtons.Left || area.Width <= 0)
                return;
            // The fraction can fall below 0 or above 1 when the mouse is dragged past the bar; the
            // Value setter clamps the result. With a left edge of 2, a width of 96 and X=50, the
            // fraction is 0.5, which sets 50 on a 0..100 scale.
            double fraction = (double)(e.X - area.Left) / area.Width;
            if (Invert)
                fraction = 1 - fraction;
            // Rounding to the nearest step stops the result from always being cut down, so a click
            // just short of the halfway point still lands on the middle value.
            Value = minimum + (int)Math.Round(fraction * (maximum - minimum));
        }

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
            components = new System.ComponentModel.Container();
        }
    }
}
