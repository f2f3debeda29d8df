using System;
using System.Drawing;
using GMap.NET;
using GMap.NET.WindowsForms;
using Map = GARMETIX.Spectrum.DFTools.DirectionFinder.Controls.Map;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Markers
{
    /// <summary>
    /// A filled circle of a given radius in km around its position (search radius, RLOS area). The
    /// size in pixels follows the map zoom, like GMapArcMarker.
    /// </summary>
    [Serializable]
    public class GMapCircleMarker : GMapMarker, IDisposable
    {
        private Map host;
        private double radiusInKM;
        private SolidBrush brush;

        public GMapCircleMarker(PointLatLng p, Map host, double radius, Color color) : base(p)
        {
            this.ShouldBePlotted = true;
            this.DisableRegionCheck = true;
            this.IsHitTestVisible = false;
            this.brush = new SolidBrush(color);
            this.host = host;
            this.RadiusInKM = radius;
            host.OnMapZoomChanged += new MapZoomChanged(CalculateSize);
        }

        public Color Color { get { return brush.Color; } set { brush.Color = value; } }
        public double RadiusInKM { get { return radiusInKM; } set { radiusInKM = value; CalculateSize(); } }
        public bool ShouldBePlotted { get; set; }

        public override void Dispose()
        {
            host.OnMapZoomChanged -= new MapZoomChanged(CalculateSize);
            brush.Dispose();
            base.Dispose();
            System.GC.SuppressFinalize(this);
        }

        public override void OnRender(Graphics g)
        {
            if (ShouldBePlotted && RadiusInKM > 0)
                g.FillEllipse(brush, LocalPosition.X, LocalPosition.Y, Size.Width, Size.Height);
        }

        /// <summary>
        /// Diameter in pixels from the ground resolution (metres per pixel) at the marker's latitude.
        /// </summary>
        private void CalculateSize()
        {
            double resolution = host.MapProvider.Projection.GetGroundResolution((int)host.Zoom, Position.Lat);
            int diameter = (int)(RadiusInKM * 2 * 1000 / resolution);
            this.Size = new Size(diameter, diameter);
            this.Offset = new Point(-diameter / 2, -diameter / 2);
            this.Position = Position;
        }
    }
}
