/*
 * Draws a 12-pixel red square with a white outline centred on the position. When ShowInfo is set
 * and InfoText is not empty, it also draws the text on a white box to the right.
 */
using System;
using System.Drawing;
using GMap.NET;
using GMap.NET.WindowsForms;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Markers
{
    /// <summary>
    /// Small red square anchor (known-source corners, ruler ends). With ShowInfo it also shows
    /// InfoText beside it.
    /// </summary>
    [Serializable]
    public class GMapPolygonMarker : GMapMarker, IDisposable
    {
        private static readonly Font infoFont = new Font(FontFamily.GenericSansSerif, 8f, FontStyle.Bold);

        public GMapPolygonMarker(PointLatLng p) : base(p)
        {
            this.Size = new Size(12, 12);
            // Centres the square on the position.
            this.Offset = new Point(-6, -6);
            this.IsHitTestVisible = true;
        }

        public bool ShowInfo { get; set; }
        public string InfoText { get; set; }

        public override void OnRender(Graphics g)
        {
            g.FillRectangle(Brushes.Red, LocalPosition.X, LocalPosition.Y, Size.Width, Size.Height);
            // DrawRectangle covers one pixel more than its width and height, so 1 is subtracted to
            // keep the outline inside the square.
            g.DrawRectangle(Pens.White, LocalPosition.X, LocalPosition.Y, Size.Width - 1, Size.Height - 1);
            if (ShowInfo && !string.IsNullOrEmpty(InfoText))
            {
                SizeF s = g.MeasureString(InfoText, infoFont);
                // The box starts 4 pixels right of the square and is vertically centred on the
                // square's top edge. It is padded 4 pixels wider and 2 pixels taller than the
                // measured text.
                var box = new RectangleF(LocalPosition.X + Size.Width + 4, LocalPosition.Y - s.Height / 2, s.Width + 4, s.Height + 2);
                g.FillRectangle(Brushes.White, box);
                g.DrawString(InfoText, infoFont, Brushes.Black, box.X + 2, box.Y + 1);
            }
        }
    }
}
