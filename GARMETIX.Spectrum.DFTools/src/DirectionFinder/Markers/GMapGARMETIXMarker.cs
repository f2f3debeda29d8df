/*
 * Shows the GARMETIX resource image with the bottom centre of the image on the marker's position.
 * All other behaviour comes from GMapCALVEFENMarker.
 */
using System.Drawing;
using GMap.NET;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Markers
{
    public class GMapGARMETIXMarker : GMapCALVEFENMarker
    {
        public GMapGARMETIXMarker(PointLatLng p) : base(p)
        {
            this.mImage = Properties.Resources.GARMETIX;
            this.Size = new Size(this.mImage.Width, this.mImage.Height);
            this.Offset = new Point(-1 * (this.mImage.Width / 2), -this.mImage.Height);
        }
    }
}
