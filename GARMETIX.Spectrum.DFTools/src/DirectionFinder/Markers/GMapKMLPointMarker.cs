/*
 * Draws a KML or KMZ point as a gold pin. The pin is painted once into a 14×20 bitmap. Its name
 * starts in IdentBox, where it can be edited.
 */
using System;
using System.Drawing;
using GMap.NET;
using GMap.NET.WindowsForms;
using GARMETIX.Spectrum.UI;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Markers
{
    /// <summary>
    /// A point read from a KML/KMZ file: a yellow pin whose name stays editable in IdentBox.
    /// </summary>
    [Serializable]
    public class GMapKMLPointMarker : GMapMarker
    {
        public GMapKMLPointMarker(PointLatLng p, string name) : base(p)
        {
            IdentBox = new WaterMarkTextBox { Text = name, WaterMarkText = "Name" };
            Bitmap = new Bitmap(14, 20);
            using (Graphics g = Graphics.FromImage(Bitmap))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.FillEllipse(Brushes.Gold, 1, 1, 12, 12);
                g.DrawEllipse(Pens.Black, 1, 1, 12, 12);
                // The stem runs from the bottom of the circle to the last row of the bitmap.
                g.DrawLine(Pens.Black, 7, 13, 7, 19);
            }
            this.Size = Bitmap.Size;
            // An offset of (-7, -20) puts the stem's tip, at the bottom centre of the bitmap, on
            // the position.
            this.Offset = new Point(-7, -20);
            this.IsHitTestVisible = true;
        }

        public WaterMarkTextBox IdentBox { get; private set; }
        public Bitmap Bitmap { get; private set; }

        public override void OnRender(Graphics g)
        {
            g.DrawImage(Bitmap, LocalPosition.X, LocalPosition.Y, Size.Width, Size.Height);
        }
    }
}
