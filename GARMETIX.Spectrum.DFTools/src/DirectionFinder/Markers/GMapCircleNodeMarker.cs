/*
 * Draws a node as a 24-pixel circle with its NodeID in the middle. The fill colour comes from the
 * recording and playback flags. The outline is white in satellite view and doubles in width when
 * the node is selected. Depending on SignalType, SignalStrength adds a green ring or a bar at the
 * side. OnRender draws the signal indicator first and the body over it. On every render, DrawBody
 * also repaints mImage with the same fill and number.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using GMap.NET;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Markers
{
    /// <summary>
    /// A node drawn as a numbered circle: red while recording, blue while its audio plays, ringed
    /// when selected; its signal level (0–100) as a bar beside it or a ring around it.
    /// </summary>
    [Serializable]
    public class GMapCircleNodeMarker : GMapNodeMarker
    {
        private const int Diameter = 24;
        private static readonly Font font = new Font(FontFamily.GenericSansSerif, 9f, FontStyle.Bold);

        public GMapCircleNodeMarker(PointLatLng p) : base(p)
        {
            this.Size = new Size(Diameter, Diameter);
            // Centres the circle on the node's position.
            this.Offset = new Point(-Diameter / 2, -Diameter / 2);
            this.ShouldBePlotted = true;
            this.IsHitTestVisible = true;
            // Two pixels larger than the circle, so the ellipse drawn into it at (1,1) with a
            // width of 23 stays inside the bitmap.
            this.mImage = new Bitmap(Diameter + 2, Diameter + 2);
        }

        public bool PlayingAudio { get; set; }
        public bool RecordingNow { get; set; }
        public bool RecordingSet { get; set; }
        public bool Selected { get; set; }
        public bool ShouldBePlotted { get; set; }
        public bool InSatelliteView { get; set; }
        public SignalLevelType SignalType { get; set; }
        public int SignalStrength { get; set; }
        public double VoltageLevel { get; set; }

        public override void OnRender(Graphics g)
        {
            if (!ShouldBePlotted)
                return;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle r = new Rectangle(LocalPosition, Size);
            // Clamped so that out-of-range values draw sensibly, for example 150 as 100 and -5 as
            // 0.
            int level = Math.Max(0, Math.Min(100, SignalStrength));
            if (SignalType == SignalLevelType.Circle)
            {
                // The ring grows by one pixel per side for every 5 points of level. At 100 it
                // reaches 20 pixels, which gives a ring 64 pixels across.
                int grow = level / 5;
                using (var pen = new Pen(Color.FromArgb(160, Color.LimeGreen), 3))
                    g.DrawEllipse(pen, r.X - grow, r.Y - grow, r.Width + 2 * grow, r.Height + 2 * grow);
            }
            else if (SignalType == SignalLevelType.Bar)
            {
                // The bar fills upward from the bottom over a white 6-pixel track. At level 50 it
                // is 12 of 24 pixels high.
                int h = r.Height * level / 100;
                g.FillRectangle(Brushes.White, r.Right + 3, r.Y, 6, r.Height);
                g.FillRectangle(Brushes.LimeGreen, r.Right + 3, r.Bottom - h, 6, h);
            }
            DrawBody(g, r);
        }

        private void DrawBody(Graphics g, Rectangle r)
        {
            // Recording now takes priority over playing, playing over a set recording, and a node
            // with none of these is grey.
            Color fill = RecordingNow ? Color.Red : PlayingAudio ? Color.DodgerBlue : RecordingSet ? Color.Orange : Color.DimGray;
            using (var brush = new SolidBrush(fill))
                g.FillEllipse(brush, r);
            using (var pen = new Pen(InSatelliteView ? Color.White : Color.Black, Selected ? 4 : 2))
                g.DrawEllipse(pen, r);
            string id = NodeID.ToString();
            SizeF s = g.MeasureString(id, font);
            // Centres the number using its measured size, so one-digit and multi-digit IDs both
            // sit in the middle.
            g.DrawString(id, font, Brushes.White, r.X + (r.Width - s.Width) / 2, r.Y + (r.Height - s.Height) / 2);
            using (Graphics ig = Graphics.FromImage(mImage))
            {
                ig.Clear(Color.Transparent);
                ig.SmoothingMode = SmoothingMode.AntiAlias;
                using (var brush = new SolidBrush(fill))
                    ig.FillEllipse(brush, 1, 1, Diameter - 1, Diameter - 1);
                ig.DrawString(id, font, Brushes.White, (Diameter - s.Width) / 2 + 1, (Diameter - s.Height) / 2 + 1);
            }
        }
    }
}
