using System;
using System.Drawing;
using GMap.NET;
using GMap.NET.WindowsForms;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Markers
{
    /// <summary>
    /// An image (the heat maps) drawn from its position, the top-left corner, stretched to Size.
    /// </summary>
    [Serializable]
    public class GMapCustomImage : GMapMarker
    {
        public GMapCustomImage(PointLatLng p) : base(p)
        {
            this.DisableRegionCheck = true;
            this.IsHitTestVisible = false;
        }

        public Image Image { get; set; }

        public override void OnRender(Graphics g)
        {
            Image image = Image;
            if (image != null && Size.Width > 0 && Size.Height > 0)
            {
                lock (image)
                    g.DrawImage(image, LocalPosition.X, LocalPosition.Y, Size.Width, Size.Height);
            }
        }
    }
}
