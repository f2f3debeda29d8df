// Stand-in for DevExpress.XtraGauges (not served here): the gauge control and the circular gauge
// parts the dials use. It draws a plain dial: background disc, scale ticks and text, coloured
// ranges, range bars, labels, needle and cap, in the gauge's 250 x 250 model space scaled to fit.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGauges.Base;
using DevExpress.XtraGauges.Core.Base;
using DevExpress.XtraGauges.Core.Drawing;
using DevExpress.XtraGauges.Core.Model;
using DevExpress.XtraGauges.Win.Base;
using DevExpress.XtraGauges.Win.Gauges.Circular;

namespace DevExpress.XtraGauges.Win.Base
{
    public abstract class GaugeComponent : GaugeElement, ISupportInitialize
    {
        public int AcceptOrder { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Parts with a higher ZOrder lie further back.
        /// </summary>
        public int ZOrder { get; set; }

        internal abstract void Draw(Graphics g);

        public void BeginInit() { }
        public void EndInit() { Notify(); }
    }

    /// <summary>
    /// A part drawn against one scale: its centre, radius and value-to-angle mapping.
    /// </summary>
    public abstract class ScaleBoundComponent : GaugeComponent
    {
        public ArcScaleComponent ArcScale { get; set; }
    }
}

namespace DevExpress.XtraGauges.Win
{
    public class GaugeControl : Control
    {
        public GaugeControl()
        {
            Gauges = new ElementList<IGauge>(Invalidate);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        /// <summary>
        /// This stub only stores the border style and never draws it, whereas DevExpress paints the
        /// chosen border.
        /// </summary>
        public BorderStyles BorderStyle { get; set; }
        public ElementList<IGauge> Gauges { get; private set; }
        public Thickness LayoutPadding { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            var area = new Rectangle(LayoutPadding.Left, LayoutPadding.Top,
                ClientSize.Width - LayoutPadding.Left - LayoutPadding.Right, ClientSize.Height - LayoutPadding.Top - LayoutPadding.Bottom);
            // Only CircularGauge is drawn here. DevExpress also renders linear, digital and state
            // indicator gauges.
            foreach (IGauge gauge in Gauges)
                (gauge as CircularGauge)?.Draw(e.Graphics, Rectangle.Intersect(area, ClientRectangle));
        }
    }
}

namespace DevExpress.XtraGauges.Win.Gauges.Circular
{
    public class CircularGauge : GaugeElement, IGauge, ISupportInitialize
    {
        public CircularGauge()
        {
            BackgroundLayers = new ElementList<ArcScaleBackgroundLayerComponent>(Notify);
            Needles = new ElementList<ArcScaleNeedleComponent>(Notify);
            RangeBars = new ElementList<ArcScaleRangeBarComponent>(Notify);
            Scales = new ElementList<ArcScaleComponent>(Notify);
            SpindleCaps = new ElementList<ArcScaleSpindleCapComponent>(Notify);
        }

        public ElementList<ArcScaleBackgroundLayerComponent> BackgroundLayers { get; private set; }
        public ElementList<ArcScaleNeedleComponent> Needles { get; private set; }
        public ElementList<ArcScaleRangeBarComponent> RangeBars { get; private set; }
        public ElementList<ArcScaleComponent> Scales { get; private set; }
        public ElementList<ArcScaleSpindleCapComponent> SpindleCaps { get; private set; }
        /// <summary>
        /// Bounds is ignored in this stub and every gauge fills the whole padded area. In
        /// DevExpress each gauge is laid out in its own Bounds.
        /// </summary>
        public Rectangle Bounds { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// This stub's BeginInit is empty, while DevExpress suspends updates until EndInit.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { Notify(); }

        internal void Draw(Graphics g, Rectangle area)
        {
            // The 250 x 250 model square is scaled to the largest square that fits, centred.
            float side = Math.Min(area.Width, area.Height);
            if (side <= 0)
                return;
            GraphicsState state = g.Save();
            g.TranslateTransform(area.X + (area.Width - side) / 2, area.Y + (area.Height - side) / 2);
            g.ScaleTransform(side / 250f, side / 250f);

            // Background layers, then the scales' coloured ranges, then the rest from back to front.
            foreach (var layer in BackgroundLayers) layer.Draw(g);
            foreach (var scale in Scales) scale.DrawRanges(g);
            var parts = new List<GaugeComponent>();
            parts.AddRange(Scales);
            parts.AddRange(RangeBars);
            parts.AddRange(Needles);
            parts.AddRange(SpindleCaps);
            foreach (var part in parts.OrderByDescending(p => p.ZOrder)) part.Draw(g);
            g.Restore(state);
        }
    }

    public class TickmarkSettings
    {
        public string FormatString { get; set; } = "{0}";
        public float ShapeOffset { get; set; }
        public FactorF2D ShapeScale { get; set; } = new FactorF2D(1, 1);
        /// <summary>
        /// ShapeType is ignored by this stub; every tick is a plain line, whereas DevExpress draws
        /// the chosen tick shape.
        /// </summary>
        public TickmarkShapeType ShapeType { get; set; }
        public bool ShowFirst { get; set; } = true;
        public bool ShowLast { get; set; } = true;
        public bool ShowText { get; set; } = true;
        public float TextOffset { get; set; } = -14;
        public LabelOrientation TextOrientation { get; set; }
    }

    /// <summary>
    /// An arc from StartAngle to EndAngle (degrees, clockwise from three o'clock) carrying
    /// MinValue..MaxValue, with ticks, labels and coloured ranges.
    /// </summary>
    public class ArcScaleComponent : GaugeComponent
    {
        private float value;

        public ArcScaleComponent()
        {
            Labels = new NamedCollection<ILabel, ScaleLabel>(Notify);
            Ranges = new NamedCollection<IRange, ArcScaleRange>(Notify);
        }

        public ShapeAppearance AppearanceMajorTickmark { get; } = new ShapeAppearance();
        public ShapeAppearance AppearanceMinorTickmark { get; } = new ShapeAppearance();
        public TextAppearance AppearanceTickmarkText { get; } = new TextAppearance();
        public PointF2D Center { get; set; } = new PointF2D(125, 125);
        public float StartAngle { get; set; }
        public float EndAngle { get; set; } = 360;
        public float MinValue { get; set; }
        public float MaxValue { get; set; } = 100;
        public float RadiusX { get; set; } = 97;
        public float RadiusY { get; set; } = 97;
        public int MajorTickCount { get; set; }
        public int MinorTickCount { get; set; }
        public TickmarkSettings MajorTickmark { get; } = new TickmarkSettings();
        public TickmarkSettings MinorTickmark { get; } = new TickmarkSettings();
        public NamedCollection<ILabel, ScaleLabel> Labels { get; private set; }
        public NamedCollection<IRange, ArcScaleRange> Ranges { get; private set; }
        public float Value { get => value; set => Set(ref this.value, value); }

        internal float AngleOf(float v)
        {
            float span = MaxValue - MinValue;
            return StartAngle + (span == 0 ? 0 : (v - MinValue) / span) * (EndAngle - StartAngle);
        }

        internal PointF PointAt(float angle, float radius)
        {
            double a = angle * Math.PI / 180;
            return new PointF(Center.X + (float)(radius * Math.Cos(a)), Center.Y + (float)(radius * Math.Sin(a)));
        }

        /// <summary>
        /// Fills the band between two radii from one angle to another.
        /// </summary>
        internal void FillBand(Graphics g, BrushObject brushObject, float fromAngle, float toAngle, float inner, float outer)
        {
            // A range with no value yet (NaN) or no positive outer radius draws nothing.
            inner = Math.Max(inner, 0);
            if (outer <= inner || fromAngle == toAngle || float.IsNaN(toAngle - fromAngle) || brushObject == null)
                return;
            using (var path = new GraphicsPath())
            using (var brush = brushObject.CreateBrush(new RectangleF(Center.X - outer, Center.Y - outer, 2 * outer, 2 * outer)))
            {
                path.AddArc(Center.X - outer, Center.Y - outer, 2 * outer, 2 * outer, fromAngle, toAngle - fromAngle);
                if (inner > 0)
                    path.AddArc(Center.X - inner, Center.Y - inner, 2 * inner, 2 * inner, toAngle, fromAngle - toAngle);
                else
                    path.AddLine(PointAt(toAngle, outer), new PointF(Center.X, Center.Y));
                path.CloseFigure();
                g.FillPath(brush, path);
            }
        }

        /// <summary>
        /// Each range's outer edge lies ShapeOffset outside the scale radius; it is as thick
        /// inwards as its larger thickness.
        /// </summary>
        internal void DrawRanges(Graphics g)
        {
            foreach (ArcScaleRange range in Ranges)
            {
                float radius = RadiusX + range.ShapeOffset, thickness = Math.Max(range.StartThickness, range.EndThickness);
                FillBand(g, range.AppearanceRange.ContentBrush, AngleOf(range.StartValue), AngleOf(range.EndValue), radius - thickness, radius);
            }
        }

        internal override void Draw(Graphics g)
        {
            int majors = MajorTickCount, steps = Math.Max(1, majors - 1);
            using (var majorPen = new Pen(AppearanceMajorTickmark.ContentBrush?.Color ?? Color.Black, 2))
            using (var minorPen = new Pen(AppearanceMinorTickmark.ContentBrush?.Color ?? Color.Black, 1))
            using (var textBrush = new SolidBrush(AppearanceTickmarkText.TextBrush?.Color ?? Color.Black))
            using (var centred = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                for (int i = 0; i < majors; i++)
                {
                    if ((i == 0 && !MajorTickmark.ShowFirst) || (i == majors - 1 && !MajorTickmark.ShowLast))
                        continue;
                    float v = MinValue + (MaxValue - MinValue) * i / steps, angle = AngleOf(v), r = RadiusX + MajorTickmark.ShapeOffset;
                    g.DrawLine(majorPen, PointAt(angle, r), PointAt(angle, r + 6 * MajorTickmark.ShapeScale.YFactor));
                    if (MajorTickmark.ShowText)
                        g.DrawString(string.Format(MajorTickmark.FormatString, v), AppearanceTickmarkText.Font, textBrush, PointAt(angle, RadiusX + MajorTickmark.TextOffset), centred);
                    for (int j = 1; i < majors - 1 && j <= MinorTickCount; j++)
                    {
                        float a = AngleOf(v + (MaxValue - MinValue) / steps * j / (MinorTickCount + 1)), rm = RadiusX + MinorTickmark.ShapeOffset;
                        g.DrawLine(minorPen, PointAt(a, rm), PointAt(a, rm + 3));
                    }
                }

                foreach (ScaleLabel label in Labels)
                {
                    if (string.IsNullOrEmpty(label.Text))
                        continue;
                    using (var brush = new SolidBrush(label.AppearanceText.TextBrush?.Color ?? Color.Black))
                        g.DrawString(string.Format(label.FormatString ?? "{0}", label.Text), label.AppearanceText.Font, brush,
                            new PointF(label.Position.X, label.Position.Y), label.AppearanceText.Format?.Format ?? centred);
                }
            }
        }
    }

    public class ArcScaleBackgroundLayerComponent : ScaleBoundComponent
    {
        public PointF2D ScaleCenterPos { get; set; }
        /// <summary>
        /// ShapeType, Size and ScaleCenterPos are ignored by this stub, which always draws a fixed
        /// grey disc. DevExpress draws the chosen layer shape.
        /// </summary>
        public BackgroundLayerShapeType ShapeType { get; set; }
        public SizeF Size { get; set; }

        internal override void Draw(Graphics g)
        {
            if (ArcScale == null)
                return;
            PointF2D c = ArcScale.Center;
            using (var brush = new SolidBrush(Color.FromArgb(240, 241, 244)))
            using (var pen = new Pen(Color.FromArgb(157, 163, 176), 2))
            {
                g.FillEllipse(brush, c.X - 123, c.Y - 123, 246, 246);
                g.DrawEllipse(pen, c.X - 123, c.Y - 123, 246, 246);
            }
        }
    }

    /// <summary>
    /// A band from the scale's start to its Value, or to EndAngle once that is set; it reaches
    /// from StartOffset out to EndOffset inside the scale radius.
    /// </summary>
    public class ArcScaleRangeBarComponent : ScaleBoundComponent
    {
        private float value, endAngle = float.NaN;

        public ShapeAppearance AppearanceRangeBar { get; } = new ShapeAppearance();
        public float StartOffset { get; set; }
        public float EndOffset { get; set; }
        public float Value { get => value; set => Set(ref this.value, value); }
        public float EndAngle { get => endAngle; set => Set(ref endAngle, value); }

        internal override void Draw(Graphics g)
        {
            if (ArcScale == null)
                return;
            float to = float.IsNaN(EndAngle) ? ArcScale.AngleOf(Value) : EndAngle;
            ArcScale.FillBand(g, AppearanceRangeBar.ContentBrush, ArcScale.StartAngle, to, StartOffset, ArcScale.RadiusX - EndOffset);
        }
    }

    public class ArcScaleNeedleComponent : ScaleBoundComponent
    {
        private float endOffset;
        private StyleShader shader;
        private bool renderable = true;

        public float StartOffset { get; set; }
        /// <summary>
        /// ShapeType is ignored by this stub, which draws an arrow line; DevExpress draws the
        /// chosen needle shape.
        /// </summary>
        public NeedleShapeType ShapeType { get; set; }
        public float EndOffset { get => endOffset; set => Set(ref endOffset, value); }
        public StyleShader Shader { get => shader; set => Set(ref shader, value); }
        public bool Renderable { get => renderable; set => Set(ref renderable, value); }

        internal override void Draw(Graphics g)
        {
            if (ArcScale == null || !Renderable)
                return;
            float angle = ArcScale.AngleOf(ArcScale.Value);
            using (var pen = new Pen(Shader?.Color ?? Color.DodgerBlue, 4) { EndCap = LineCap.ArrowAnchor })
                g.DrawLine(pen, ArcScale.PointAt(angle, StartOffset), ArcScale.PointAt(angle, ArcScale.RadiusX - EndOffset));
        }
    }

    public class ArcScaleSpindleCapComponent : ScaleBoundComponent
    {
        /// <summary>
        /// ShapeType is ignored by this stub, which draws a filled ellipse; DevExpress draws the
        /// chosen cap shape.
        /// </summary>
        public SpindleCapShapeType ShapeType { get; set; }
        public SizeF Size { get; set; }

        internal override void Draw(Graphics g)
        {
            if (ArcScale == null)
                return;
            using (var brush = new SolidBrush(Color.FromArgb(72, 78, 90)))
                g.FillEllipse(brush, ArcScale.Center.X - Size.Width / 2, ArcScale.Center.Y - Size.Height / 2, Size.Width, Size.Height);
        }
    }
}
