/*
 * Draws a horizontal bar with a shaded sub-range and a pentagon marker for a single indicator
 * value, all on a Minimum..Maximum scale stored as doubles but exposed as ints. Property setters
 * clamp their values, call Range2Pos to map them to pixel columns PosI, PosL and PosR, and
 * invalidate. OnPaint recomputes those columns for the current width and draws the bar, the range
 * fill and the marker. The control has no dragging of its own: IndicatorChanged is raised on any
 * mouse-up or key press while enabled, and nothing here changes a value in response.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace GARMETIX.Spectrum.UI
{
    #region " Class - ZzzzRangeBar "

    public class RangeBarTrackbar : UserControl
    {
        # region " Property fields "

        /// <summary>
        /// HeightOfBar and HeightOfMark keep BarHeight at least 2 below MarkHeight; the defaults
        /// are 8 and 24.
        /// </summary>
        private int BarHeight = 8;
        private readonly Color colorShadowDark = Color.FromArgb(172, 172, 172);
        private readonly Color colorShadowLight = Color.FromArgb(196, 196, 196);
        private Color colorInner = Color.LightGreen;
        /// <summary>
        /// The defaults give an indicator at 4 on a 0..10 scale, with the selected range covering
        /// the whole scale.
        /// </summary>
        private double indicatorValue = 4;
        /// <summary>
        /// Reused on every paint; holds the five vertices of the marker, from top-left clockwise.
        /// </summary>
        private readonly Point[] IndicatorPnt = new Point[5];
        private readonly int MarkWidth = 10;

        private int MarkHeight = 24;
        private double Maximum = 10;
        private double Minimum = 0;
        /// <summary>
        /// Pixel columns of the indicator and of the range's left and right ends, written by
        /// Range2Pos.
        /// </summary>
        private int PosI;
        private int PosL;
        private int PosR;
        private double rangeMax = 10;
        private double rangeMin;
        private readonly int sizeShadow = 1;
        /// <summary>
        /// Horizontal bounds that keep the whole marker inside the control: for Width 344 and
        /// MarkWidth 10 they are 5 and 338.
        /// </summary>
        private int XPosMin;
        private int XPosMax;

        # endregion

        public RangeBarTrackbar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Occurs when [indicator changed].
        /// </summary>
        public event IndicatorChangedEventHandler IndicatorChanged;

        /// <summary>
        /// Gets or sets the height of the bar.
        /// </summary>
        /// <value>The height of the bar.</value>
        public int HeightOfBar
        {
            get { return BarHeight; }
            set
            {
                // Capped below the mark: with MarkHeight 24, setting 30 stores 22.
                BarHeight = Math.Min(value, MarkHeight - 2);
                Invalidate();
                Update();
            }
        }

        /// <summary>
        /// Gets or sets the height of the mark.
        /// </summary>
        /// <value>The height of the mark.</value>
        public int HeightOfMark
        {
            get { return MarkHeight; }
            set
            {
                // Raised above the bar: with BarHeight 8, setting 5 stores 10.
                MarkHeight = Math.Max(BarHeight + 2, value);
                Invalidate();
                Update();
            }
        }

        /// <summary>
        /// Gets or sets the indicator value.
        /// </summary>
        /// <value>The indicator value.</value>
        public int IndicatorValue
        {
            get { return (int)indicatorValue; }
            set
            {
                indicatorValue = value;
                // Clamped only to the total scale, not to the selected range, so the marker may
                // sit outside the shaded part.
                if (indicatorValue < Minimum)
                    indicatorValue = Minimum;
                else if (indicatorValue > Maximum)
                    indicatorValue = Maximum;
                Range2Pos();
                Invalidate(true);
            }
        }

        /// <summary>
        /// Gets or sets the color of the inner.
        /// </summary>
        /// <value>The color of the inner.</value>
        public Color InnerColor
        {
            get { return colorInner; }
            set
            {
                colorInner = value;
                Refresh();
            }
        }

        /// <summary>
        /// Gets or sets the range maximum.
        /// </summary>
        /// <value>The range maximum.</value>
        public int RangeMaximum
        {
            get { return (int)rangeMax; }
            set
            {
                // Clamped to the total scale first and then raised to rangeMin: with rangeMin 6,
                // setting 3 stores 6.
                rangeMax = value;
                if (rangeMax < Minimum)
                    rangeMax = Minimum;
                else if (rangeMax > Maximum)
                    rangeMax = Maximum;
                if (rangeMax < rangeMin)
                    rangeMax = rangeMin;
                Range2Pos();
                Invalidate(true);
            }
        }

        /// <summary>
        /// Gets or sets the range minimum.
        /// </summary>
        /// <value>The range minimum.</value>
        public int RangeMinimum
        {
            get { return (int)rangeMin; }
            set
            {
                // Mirrors RangeMaximum: with rangeMax 4, setting 7 stores 4.
                rangeMin = value;
                if (rangeMin < Minimum)
                    rangeMin = Minimum;
                else if (rangeMin > Maximum)
                    rangeMin = Maximum;
                if (rangeMin > rangeMax)
                    rangeMin = rangeMax;
                Range2Pos();
                Invalidate(true);
            }
        }

        /// <summary>
        /// Gets or sets the total maximum.
        /// </summary>
        /// <value>The total maximum.</value>
        public int TotalMaximum
        {
            get { return (int)Maximum; }
            set
            {
                // Only rangeMax is pulled down to the new maximum; indicatorValue and rangeMin
                // keep their values.
                Maximum = value;
                if (rangeMax > Maximum)
                    rangeMax = Maximum;
                Range2Pos();
                Invalidate(true);
            }
        }

        /// <summary>
        /// Gets or sets the total minimum.
        /// </summary>
        /// <value>The total minimum.</value>
        public int TotalMinimum
        {
            get { return (int)Minimum; }
            set
            {
                // Only rangeMin is pushed up to the new minimum; indicatorValue and rangeMax keep
                // their values.
                Minimum = value;
                if (rangeMin < Minimum)
                    rangeMin = Minimum;
                Range2Pos();
                Invalidate(true);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:IndicatorChanged"/> event.
        /// </summary>
        /// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
        public virtual void OnIndicatorChanged(EventArgs e)
        {
            // Checks for subscribers first, since raising an event with none would dereference
            // null.
            if (IndicatorChanged != null)
                IndicatorChanged(this, e);
        }

        # region " Name Auto Generated "

        private System.ComponentModel.Container components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// All drawing and input go through the handlers wired here; Resize and SizeChanged both
        /// force a repaint so positions follow the width.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // ZzzzRangeBar
            // 
            Name = "ZzzzRangeBar";
            Size = new System.Drawing.Size(344, 64);
            Resize += OnResize;
            Load += OnLoad;
            SizeChanged += OnSizeChanged;
            Paint += OnPaint;
            MouseUp += RangeBarTrackbar_MouseUp;
            KeyPress += RangeBarTrackbar_KeyPress;
        }

        # endregion

        # region " Function Event Handlers "

        private void OnLoad(object sender, EventArgs e)
        {
            // Double buffering and user painting are switched on at Load rather than in the
            // constructor.
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
        }

        private void OnPaint(object sender, PaintEventArgs e)
        {
            int yPosMin = Height;
            int xPosMax = Width;
            int yPosBar;
            int yPosMark;
            Pen penShadowLight = new Pen(colorShadowLight);
            Pen penShadowDark = new Pen(colorShadowDark);
            SolidBrush brshShadow = new SolidBrush(Color.FromArgb(214, 214, 214));
            SolidBrush brshInnerBar = new SolidBrush(Color.FromArgb(231, 234, 234));
            SolidBrush brshInner;
            // When disabled, the range fill uses the system InactiveCaption colour instead of
            // InnerColor.
            if (Enabled)
                brshInner = new SolidBrush(colorInner);
            else
                brshInner = new SolidBrush(Color.FromKnownColor(KnownColor.InactiveCaption));
            SolidBrush brshInnerMark = new SolidBrush(Color.FromArgb(234, 234, 234));

            XPosMin = MarkWidth / 2;
            XPosMax = xPosMax - MarkWidth / 2 - 1;
            // Recomputed here because Width may have changed since a setter last ran. With Width
            // 344 and an indicator of 4 on 0..10: PosI = 1 + round(342 * 0.4) = 138, PosL = 1,
            // PosR = 343.
            Range2Pos();
            // Keeps the marker centre between XPosMin and XPosMax so its 10-pixel width is never
            // cut off at either edge.
            if (PosI < XPosMin)
                PosI = XPosMin;
            if (PosI > XPosMax)
                PosI = XPosMax;

            // Centres the bar vertically: with Height 64 and BarHeight 8, yPosBar = 28 and
            // yPosMark = 28 + (8 - 24) / 2 - 1 = 19.
            yPosBar = (yPosMin - BarHeight) / 2;
            yPosMark = yPosBar + (BarHeight - MarkHeight) / 2 - 1;
            // Draws the bar background, then four one-pixel shadow edges along its top, left,
            // bottom and right.
            e.Graphics.FillRectangle(brshInnerBar, 0, yPosBar, xPosMax - 1, BarHeight - 1);
            e.Graphics.FillRectangle(brshShadow, 0, yPosBar, xPosMax - 1, sizeShadow);
            e.Graphics.FillRectangle(
                brshShadow, 0, yPosBar, sizeShadow, BarHeight - 1);
            e.Graphics.FillRectangle(
                brshShadow, 0, yPosBar + BarHeight - 1 - sizeShadow, xPosMax - 1, sizeShadow);
            e.Graphics.FillRectangle(
                brshShadow, xPosMax - 1 - sizeShadow, yPosBar, sizeShadow, BarHeight - 1);
            // The range fill sits inside the top and bottom shadow rows: y 29, height 8 - 1 - 2 =
            // 5 for the default bar.
            e.Graphics.FillRectangle(
                brshInner, PosL, yPosBar + sizeShadow, PosR - PosL, BarHeight - 1 - 2 * sizeShadow);

            // With the numbers above, the pentagon is (133,22), (143,22), (143,38), (138,43),
            // (133,38): a flat top, straight sides and a point at yPosMark + MarkHeight.
            IndicatorPnt[0].X = PosI - MarkWidth / 2;
            IndicatorPnt[0].Y = yPosMark + 3;
            IndicatorPnt[1].X = PosI + MarkWidth / 2;
            IndicatorPnt[1].Y = yPosMark + 3;
            IndicatorPnt[2].X = PosI + MarkWidth / 2;
            IndicatorPnt[2].Y = yPosMark + HeightOfBar + 11;
            IndicatorPnt[3].X = PosI;
            IndicatorPnt[3].Y = yPosMark + MarkHeight;
            IndicatorPnt[4].X = PosI - MarkWidth / 2;
            IndicatorPnt[4].Y = yPosMark + HeightOfBar + 11;

            e.Graphics.FillPolygon(brshInnerMark, IndicatorPnt);

            // Light lines along the two lower edges, one pixel up, then a dark outline around the
            // whole marker.
            e.Graphics.DrawLine(penShadowLight, IndicatorPnt[2].X, IndicatorPnt[2].Y - 1, IndicatorPnt[3].X, IndicatorPnt[3].Y - 1);
            e.Graphics.DrawLine(penShadowLight, IndicatorPnt[3].X, IndicatorPnt[3].Y - 1, IndicatorPnt[4].X, IndicatorPnt[4].Y - 1);
            e.Graphics.DrawPolygon(penShadowDark, IndicatorPnt);
        }

        private void OnResize(object sender, EventArgs e)
        {
            Invalidate(true);
        }

        private void OnSizeChanged(object sender, EventArgs e)
        {
            Invalidate(true);
            Update();
        }

        private void Range2Pos()
        {
            // Maps values linearly onto columns 1..Width-1: the scale minimum goes to column 1 and
            // the maximum to Width - 1.
            int width = Width - 2;
            PosI = 1 + (int)Math.Round(width * (indicatorValue - Minimum) / (Maximum - Minimum));
            PosL = 1 + (int)Math.Round(width * (rangeMin - Minimum) / (Maximum - Minimum));
            PosR = 1 + (int)Math.Round(width * (rangeMax - Minimum) / (Maximum - Minimum));
        }

        private void RangeBarTrackbar_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Any key, not just arrows, raises the event; the value itself is not changed.
            if (Enabled)
                OnIndicatorChanged(EventArgs.Empty);
        }

        private void RangeBarTrackbar_MouseUp(object sender, MouseEventArgs e)
        {
            // Raised on release of any mouse button anywhere on the control; the click position is
            // not used to move the marker.
            if (Enabled)
                OnIndicatorChanged(EventArgs.Empty);
        }
        # endregion

        /// <summary>
        /// Represents the method that will handle the <see cref="E:GARMETIX.Spectrum.UI.RangeBarTrackbar.IndicatorChanged"/> event.
        /// </summary>
        public delegate void IndicatorChangedEventHandler(object sender, EventArgs e);
    }

    # endregion
}
