using System;
using System.Drawing;
using GMap.NET;
using GMap.NET.WindowsForms;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Markers
{
    /// <summary>
    /// A draggable simulated emitter. Gives the bearing and distance to itself from a site.
    /// </summary>
    [Serializable]
    public class GMapRFIMarker : GMapMarker
    {
        private const double EarthRadiusM = 6378137;

        public GMapRFIMarker(PointLatLng p) : base(p)
        {
            this.Size = new Size(20, 20);
            this.Offset = new Point(-10, -10);
            this.IsHitTestVisible = true;
        }

        /// <summary>
        /// Initial great-circle bearing in degrees (0–360) from the site at lat/lon to this marker.
        /// </summary>
        public double GetBearing(double latitude, double longitude)
        {
            double lat1 = latitude * Math.PI / 180, lat2 = Position.Lat * Math.PI / 180;
            double dLng = (Position.Lng - longitude) * Math.PI / 180;
            double y = Math.Sin(dLng) * Math.Cos(lat2);
            double x = Math.Cos(lat1) * Math.Sin(lat2) - Math.Sin(lat1) * Math.Cos(lat2) * Math.Cos(dLng);
            return (Math.Atan2(y, x) * 180 / Math.PI + 360) % 360;
        }

        /// <summary>
        /// Great-circle distance in metres from the site at lat/lon to this marker.
        /// </summary>
        public double GetDistance(double latitude, double longitude)
        {
            double lat1 = latitude * Math.PI / 180, lat2 = Position.Lat * Math.PI / 180;
            double dLat = lat2 - lat1, dLng = (Position.Lng - longitude) * Math.PI / 180;
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Sin(dLng / 2) * Math.Sin(dLng / 2);
            return EarthRadiusM * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }

        public override void OnRender(Graphics g)
        {
            Point[] diamond = { new Point(LocalPosition.X + 10, LocalPosition.Y), new Point(LocalPosition.X + 20, LocalPosition.Y + 10),
                new Point(LocalPosition.X + 10, LocalPosition.Y + 20), new Point(LocalPosition.X, LocalPosition.Y + 10) };
            g.FillPolygon(Brushes.OrangeRed, diamond);
            g.DrawPolygon(Pens.Black, diamond);
        }
    }
}
