/*
 * Site marker drawn with the AM resource image, sized to that image.
 */
using System.Drawing;
using GMap.NET;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Markers
{
    public class GMapAMMarker : GMapCALVEFENMarker
    {
        public GMapAMMarker(PointLatLng p) : base(p)
        {
            this.mImage = Properties.Resources.AM;
            this.Size = new Size(this.mImage.Width, this.mImage.Height);
            // Centers the image horizontally with its bottom edge on the point, so a 20x30 image
            // gives an offset of (-10, -30).
            this.Offset = new Point(-1 * (this.mImage.Width / 2), -this.mImage.Height);

        }
    }
}
