/*
 * Draws a filled arrow centred on the position and rotated clockwise by Heading.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using GMap.NET;
using GMap.NET.WindowsForms;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Markers
{
    /// <summary>
    /// The vehicle: an arrow on its position pointing along Heading (degrees from north).
    /// </summary>
    [Serializable]
    public class GMapGPSMarker : GMapMarker
    {
        /// <summary>
        /// The arrow is defined around the origin with its tip at (0, -14), so a heading of 0
        /// points straight up and 90 points right.
        /// </summary>
        private static readonly Point[] arrow = { new Point(0, -14), new Point(9, 10), new Point(0, 5), new Point(-9, 10) };

        public GMapGPSMarker(PointLatLng p) : base(p)
        {
            this.Size = new Size(28, 28);
            this.Offset = new Point(-14, -14);
            this.IsHitTestVisible = false;
        }

        public double Heading { get; set; }

        public override void OnRender(Graphics g)
        {
            // Saving and restoring the state keeps the transform and smoothing from leaking into
            // markers drawn later.
            GraphicsState state = g.Save();
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // Subtracting the (-14, -14) offset moves the origin back onto the geographic point,
            // so the rotation pivots there.
            g.TranslateTransform(LocalPosition.X - Offset.X, LocalPosition.Y - Offset.Y);
            g.RotateTransform((float)Heading);
            g.FillPolygon(Brushes.DodgerBlue, arrow);
            g.DrawPolygon(Pens.White, arrow);
            g.Restore(state);
        }
    }
}
