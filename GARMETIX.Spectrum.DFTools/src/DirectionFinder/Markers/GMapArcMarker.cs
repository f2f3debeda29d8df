using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Controls;
using GMap.NET;
using GMap.NET.WindowsForms;
using Map = GARMETIX.Spectrum.DFTools.DirectionFinder.Controls.Map;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Markers
{
     /// <summary>
     /// this class has a pie chart that shows error inside it that we can plot on the map to target a search
     /// </summary>
    [Serializable]
    public class GMapArcMarker: GMapMarker, IDisposable
    {
        private int arcSize = 15;
        private Color color = Color.DodgerBlue;
        private double bearing;
        private int diameter;
        private Map host;
        private double radiusInKM;

        public GMapArcMarker(PointLatLng p) : base(p)
        {
            this.ShouldBePlotted = true;
            // Draws even when the position falls outside the visible region and ignores mouse
            // hits, so a large wedge does not block clicks.
            this.DisableRegionCheck = true;
            this.IsHitTestVisible = false;

        }

        /// <summary>
        /// Only this constructor creates Brush. The Color setter and Dispose need Brush to be set.
        /// </summary>
        internal GMapArcMarker(PointLatLng p, Map host, double radius, Color color) : this(p)
        {
            this.ShouldBePlotted = true;
            this.color = color;
            this.RadiusInKM = radius;
            this.HostMap = host;
            this.Brush = new SolidBrush(color);
        }
        public int ArcSize { get { return arcSize; } set { arcSize = value; this.CalulateMarkerSizeAndOffset(); } }
        public double Bearing { get { return bearing; } set { bearing = value; this.CalulateMarkerSizeAndOffset(); } }
        public SolidBrush Brush { get; set; }
        public Color Color { get { return color; } set { color = value; Brush.Color = color; } }
        public double RadiusInKM { get { return radiusInKM; } set { radiusInKM = value; this.CalulateMarkerSizeAndOffset(); } }
        public bool ShouldBePlotted { get; set; }
        /// <summary>
        /// Each assignment of a host adds another zoom handler.
        /// </summary>
        private Map HostMap { get { return host; } set { host = value; if (host != null) { host.OnMapZoomChanged += new MapZoomChanged(HostMap_OnMapZoomChanged); CalulateMarkerSizeAndOffset(); } } }

        public override void Dispose()
        {
            if (host != null)
            {
                host.OnMapZoomChanged -= new MapZoomChanged(HostMap_OnMapZoomChanged);
            }
            if (this.Brush != null)
            {
                this.Brush.Dispose();
                this.Brush = null;
            }
            base.Dispose();
            System.GC.SuppressFinalize(this);
        }

        public override void OnRender(Graphics g)
        {

            if (ShouldBePlotted && RadiusInKM > 0 & HostMap != null)
            {
                Rectangle rec = new Rectangle(LocalPosition.X, LocalPosition.Y, this.diameter, this.diameter);
                g.CompositingQuality = CompositingQuality.GammaCorrected;
                // FillPie measures angles clockwise from east. Subtracting 90 makes bearing 0
                // point north, and subtracting half the arc centres the wedge. For bearing 0 and
                // arc 15 it starts at -97.5 and sweeps 15.
                g.FillPie(Brush, rec, (float) bearing - 90 - arcSize / 2f, arcSize);
            }
        }

        /// <summary>
        /// calculates the marker size and offset
        /// </summary>
        private void CalulateMarkerSizeAndOffset()
        {
            if (RadiusInKM > 0 & HostMap != null)
            {
                // convert rad in km to a size of an image (and offset) for a given latitude as the display
                // resolving power (i.e. number of pixels/distance/degree) of a mercator projection changes at 
                // different latitudes 

                double resolution = HostMap.MapProvider.Projection.GetGroundResolution(
                    Convert.ToInt32(HostMap.Zoom), Position.Lat);

                // Diameter in pixels is twice the radius in metres over the resolution. For 5 km
                // at 10 m/px that gives 1000 px.
                diameter = (int)(RadiusInKM * 2 * 1000 / resolution);
                this.Size = new Size(diameter, diameter);
                // A negative half-size offset centres the square on the point, so the pie's centre
                // is the bearing origin.
                this.Offset = new Point(-this.Size.Width / 2, -this.Size.Height / 2);

                // Reassigning Position recomputes the local position with the new offset.
                this.Position = Position; // fire event here to redraw map
            }
        }

        private void HostMap_OnMapZoomChanged()
        {
            CalulateMarkerSizeAndOffset();
        }
    }
}
