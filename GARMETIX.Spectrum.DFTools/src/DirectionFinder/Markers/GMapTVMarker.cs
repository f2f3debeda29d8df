/*
 * Map marker that draws the TV image, anchored at the given latitude and longitude.
 */
using System.Drawing;
using GMap.NET;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Markers
{
    public class GMapTVMarker : GMapCALVEFENMarker
    {
        public GMapTVMarker(PointLatLng p) : base(p)
        {
            this.mImage = Properties.Resources.TV;
            this.Size = new Size(this.mImage.Width, this.mImage.Height);
            // Shifting left by half the width and up by the full height puts the image's bottom
            // centre on the point, e.g. a 32×32 image gets (-16, -32).
            this.Offset = new Point(-1 * (this.mImage.Width / 2), -this.mImage.Height);
        }
    }
}
