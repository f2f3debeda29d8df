using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using GARMETIX.Spectrum.CALVEFENDataSearch.Base;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Classes;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Controls.NavigationPages;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Markers;
using GARMETIX.Spectrum.DFTools.GPS;
using GARMETIX.Spectrum.UI;
using GARMETIX.Spectrum.UI.SuperContextMenu;
using GMap.NET;
using GMap.NET.WindowsForms;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Controls
{
    /// <summary>
    /// Construction, the heat maps, bearing lines and the multisite (node) part of the map.
    /// </summary>
    public partial class DirectionFinderMap : DirectionFinderControl
    {
        /// <summary>
        /// Side of the square heat-map images in pixels.
        /// </summary>
        private const int HEATMAP_SIZE = 200;

        /// <summary>
        /// Mean earth radius in km for great-circle positions.
        /// </summary>
        private const double EARTH_RADIUS_KM = 6371.0;

        #region Fields

        private DFSettings _df = new DFSettings();
        private SingleSiteHeatMap sHM = new SingleSiteHeatMap(HEATMAP_SIZE, HEATMAP_SIZE);
        private MultisiteHeatMap mHM = new MultisiteHeatMap(HEATMAP_SIZE, HEATMAP_SIZE);

        /// <summary>
        /// The first bearing values after construction are placeholders and are not stored.
        /// </summary>
        private bool _initBearing = true, _initRelative = true;

        /// <summary>
        /// Remote nodes shown on the multisite overlay.
        /// </summary>
        private List<NodeMapInterface> nodes = new List<NodeMapInterface>();

        /// <summary>
        /// Live line of bearing from the GPS marker.
        /// </summary>
        private GMapRoute BearingRoute = new GMapRoute(new List<PointLatLng>(), "Bearing") { Stroke = new Pen(Color.Red, 3) };

        /// <summary>
        /// Trail of the vehicle, at most NUM_GPS_POINTS long.
        /// </summary>
        private GMapRoute GPSroute = new GMapRoute(new List<PointLatLng>(), "GPS") { Stroke = new Pen(Color.FromArgb(200, Color.Blue), 3) };

        /// <summary>
        /// Markers under the cursor that a click lists in the popup.
        /// </summary>
        internal List<GMapMarker> mouseOveredMarkers = new List<GMapMarker>();

        /// <summary>
        /// When set, the next GPS fix zooms the map to the GPS markers once.
        /// </summary>
        private bool MapNeedsZoomToGPS = true;

        private NumPad numPad1 = new NumPad("Title = ");
        private CircleSearch circleSearchPad = new CircleSearch();
        private FrequencySearch freqSearchPad = new FrequencySearch();

        #endregion

        public DirectionFinderMap()
        {
            InitializeComponent();

            // Overlays, bottom to top. The custom overlay is looked up as "top".
            imaging = new GMapOverlay("imaging");
            rlos = new GMapOverlay("rlos");
            kmlLayer = new GMapOverlay("kml");
            gmf = new GMapOverlay("gmf");
            customArcs = new GMapOverlay("customArcs");
            polygons = new GMapOverlay("polygons");
            bearing = new GMapOverlay("bearing");
            gps = new GMapOverlay("gps");
            multisite = new GMapOverlay("multisite");
            custom = new GMapOverlay("top");
            rfi = new GMapOverlay("rfi");
            foreach (GMapOverlay overlay in new[] { imaging, rlos, kmlLayer, gmf, customArcs, polygons, bearing, gps, multisite, custom, rfi })
                MainMap.Overlays.Add(overlay);

            standaloneHeatMap = new GMapCustomImage(heatTL);
            multisiteHeatMap = new GMapCustomImage(heatTL);
            bearing.Routes.Add(BearingRoute);
            gps.Routes.Add(GPSroute);
            RFIMarker = new GMapRFIMarker(MainMap.Position) { IsVisible = false };
            rfi.Markers.Add(RFIMarker);

            numPadContainer = new PoperContainer(numPad1);
            numPad1.Input += Event_NumPadChanged;
            circleSearchPadContainer = new PoperContainer(circleSearchPad);
            circleSearchPad.SearchButtonPressed += (s, e) => Event_PageChanged(s, (PropertyChangedEventArgs)e);
            freqSearchPadContainer = new PoperContainer(freqSearchPad);
            freqSearchPad.SearchButtonPressed += (s, e) => Event_PageChanged(s, (PropertyChangedEventArgs)e);
            // The quick and frequency pads open pre-filled from these until the first search
            // replaces them.
            searchParameters = new CALVEFENSearchParameters();

            foreach (ButtonPage page in buttonPanel1.Pages)
                page.InputButtonPressed += Event_PageChanged;

            MapAppearance = MapAppearanceType.StreetView;
            SearchAreaSize = 400;
            ColorizationPercentage = 0.7;
            GPSType = _gpsType;

            GPSInterface.GPSPointAdded += GPSPointAdded;
            HardwareInterface.AddControl(this);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Checks every 30 s whether the tile server's name resolves and switches the map
            // between server and cache-only mode.
            if (InternetConnectionChecker == null)
                InternetConnectionChecker = new System.Threading.Timer(CheckForInternet, null, 0, 30000);
        }

        #region Heat maps

        /// <summary>
        /// Redraws the heat map in use (multisite or single-site); its callers decide when (RT's source
        /// detection timer, playback), so nothing here waits for EnableSourceDetection, which RT never sets.
        /// </summary>
        public void UpdateHeatMap()
        {
            GMapCustomImage shown = UseMultiSiteHeatMap ? multisiteHeatMap : standaloneHeatMap;
            GMapCustomImage hidden = UseMultiSiteHeatMap ? standaloneHeatMap : multisiteHeatMap;
            if (imaging.Markers.Contains(hidden))
                imaging.Markers.Remove(hidden);
            if (!imaging.Markers.Contains(shown))
                imaging.Markers.Add(shown);

            if (UseMultiSiteHeatMap)
                MultisiteHeatMapImage = mHM.Plot();
            else
                StandaloneHeatMapImage = sHM.Plot();
        }

        /// <summary>
        /// Redraws both heat-map images (after a clear, reset or change of area).
        /// </summary>
        public void UpdateHeatMaps()
        {
            StandaloneHeatMapImage = sHM.Plot();
            MultisiteHeatMapImage = mHM.Plot();
            UpdateHeatMap();
        }

        /// <summary>
        /// Sets the heat-map area: a square of areaKm2 square kilometres centred on center.
        /// </summary>
        private void SetHeatMapBounds(PointLatLng center, int areaKm2)
        {
            double half = Math.Sqrt(areaKm2) / 2;
            double north = GetDestinationAlongBearing(center, 0, half).Lat, south = GetDestinationAlongBearing(center, 180, half).Lat;
            double east = GetDestinationAlongBearing(center, 90, half).Lng, west = GetDestinationAlongBearing(center, 270, half).Lng;
            heatTL = new PointLatLng(north, west);
            heatTR = new PointLatLng(north, east);
            heatBL = new PointLatLng(south, west);
            heatBR = new PointLatLng(south, east);
            foreach (GMapCustomImage image in new[] { standaloneHeatMap, multisiteHeatMap })
            {
                image.Position = heatTL;
                image.Size = GetHeatmapSize();
            }
        }

        /// <summary>
        /// The point as fractions of the heat-map area: x from its west edge, y from its north edge.
        /// </summary>
        private PointF HeatMapFraction(PointLatLng p)
        {
            return new PointF((float)interpolate(heatTL.Lng, heatBR.Lng, p.Lng), (float)interpolate(heatTL.Lat, heatBR.Lat, p.Lat));
        }

        /// <summary>
        /// Adds a bearing taken at position with the vehicle on heading to the single-site heat
        /// map, weighted by its quality; redraws when update is set.
        /// </summary>
        public void AddBearingToHeatMap(PointLatLng position, double heading, DFData df, bool update)
        {
            PointF at = HeatMapFraction(position);
            sHM.AddBearing(at.X, at.Y, df.RelativeBearing + heading, Math.Max(1, BearingQualityResolver.ResolveNormalQuality(df.Quality)) / 100.0);
            if (update)
                UpdateHeatMap();
        }

        public void AddBearingToHeatMap(double latitude, double longitude, double heading, DFData df, bool update)
        {
            AddBearingToHeatMap(new PointLatLng(latitude, longitude), heading, df, update);
        }

        #endregion

        #region Bearings and GPS

        /// <summary>
        /// Draws the live line of bearing from position (relative bearing plus heading), as long as
        /// the diagonal of the search area, dashed while the signal is below squelch.
        /// </summary>
        public void AddBearingToMap(PointLatLng position, DFData df)
        {
            PointLatLng end = GetDestinationAlongBearing(position, df.RelativeBearing + Heading, Math.Sqrt(2 * SearchAreaSize));
            BearingRoute.Points.Clear();
            BearingRoute.Points.AddRange(new[] { position, end });
            bool weak = df.SignalLevel < InternalSignalSquelch;
            BearingRoute.Stroke.DashStyle = weak ? DashStyle.Dash : DashStyle.Solid;
            BearingRoute.Stroke.Color = Color.FromArgb(weak ? 130 : 255, BearingRoute.Stroke.Color);
            if (!bearing.Routes.Contains(BearingRoute))
                bearing.Routes.Add(BearingRoute);
            MainMap.UpdateRouteLocalPosition(BearingRoute);
            MainMap.Invalidate();
        }

        public void AddBearingToMap(double latitude, double longitude, DFData df)
        {
            AddBearingToMap(new PointLatLng(latitude, longitude), df);
        }

        /// <summary>
        /// Rewrites the marker tooltips in the current GPS format and, while tracking, centres the
        /// map on the vehicle.
        /// </summary>
        private void UpdateMarkerGPS()
        {
            foreach (GMapMarker m in custom.Markers.Concat(kmlLayer.Markers))
                m.ToolTipText = "Latitude: " + GeoCoordinate.Convert(m.Position.Lat, GPSType) + "\nLongitude: " + GeoCoordinate.Convert(m.Position.Lng, GPSType);
            foreach (GMapCALVEFENMarker m in gmf.Markers.OfType<GMapCALVEFENMarker>())
                m.ToolTipText = "Frequency: " + m.Frequency.ToString() + " MHz\nLicense: " + m.License +
                                "\nLatitude: " + GeoCoordinate.Convert(m.Position.Lat, GPSType) +
                                "\nLongitude: " + GeoCoordinate.Convert(m.Position.Lng, GPSType);
            if (GPSMapTracking && HasGPS)
                GoToGPSPosition();
            MainMap.Invalidate();
        }

        /// <summary>
        /// Centres the map on the vehicle, from any thread.
        /// </summary>
        public void GoToGPSPosition()
        {
            if (GPScurrent == null)
                return;
            if (MainMap.InvokeRequired)
                MainMap.Invoke(new MethodInvoker(delegate { MainMap.Position = GPScurrent.Position; }));
            else
                MainMap.Position = GPScurrent.Position;
        }

        public void ZoomIn()
        {
            MapZoomLevel = MainMap.Zoom + 1;
        }

        public void ZoomOut()
        {
            MapZoomLevel = MainMap.Zoom - 1;
        }

        /// <summary>
        /// The point dist km from start along the great circle leaving it on bearing deg.
        /// </summary>
        public PointLatLng GetDestinationAlongBearing(PointLatLng start, double deg, double dist)
        {
            double lat1 = ToRad(start.Lat), lng1 = ToRad(start.Lng), brg = ToRad(deg), d = dist / EARTH_RADIUS_KM;
            double lat2 = Math.Asin(Math.Sin(lat1) * Math.Cos(d) + Math.Cos(lat1) * Math.Sin(d) * Math.Cos(brg));
            double lng2 = lng1 + Math.Atan2(Math.Sin(brg) * Math.Sin(d) * Math.Cos(lat1), Math.Cos(d) - Math.Sin(lat1) * Math.Sin(lat2));
            return new PointLatLng(ToDegrees(lat2), (ToDegrees(lng2) + 540) % 360 - 180);
        }

        #endregion

        #region Multisite

        /// <summary>
        /// Takes a node onto the map; its marker, trail and bearing go on the multisite overlay.
        /// </summary>
        internal GMapOverlay AddNode(NodeMapInterface node)
        {
            nodes.Add(node);
            return multisite;
        }

        internal void RemoveNode(NodeMapInterface node)
        {
            nodes.Remove(node);
        }

        public void ClearMultipleSiteGPSRoutes()
        {
            foreach (NodeMapInterface node in nodes)
                node.ClearGPSRoute();
            MainMap.Invalidate();
        }

        /// <summary>
        /// Where the node's line of bearing crosses another node's line (both as long as the
        /// diagonal of the search area, both above their squelch) inside the heat-map area, the
        /// crossing is added to the multisite heat map.
        /// </summary>
        internal void LookForMultisiteBearingIntersections(NodeMapInterface node)
        {
            double length = Math.Sqrt(2 * SearchAreaSize);
            foreach (NodeMapInterface other in nodes)
            {
                if (other == node)
                    continue;
                PointLatLng? crossing = BearingCrossing(node, other, length);
                if (crossing == null)
                    continue;
                PointF at = HeatMapFraction(crossing.Value);
                if (at.X >= 0 && at.X <= 1 && at.Y >= 0 && at.Y <= 1)
                    mHM.AddPoint(1 - at.Y, at.X);
            }
        }

        private static bool HasBearing(NodeMapInterface n)
        {
            return n.Marker != null && n.CurrentDF != null && n.CurrentGPS != null && n.CurrentDF.RelativeBearing != double.MinValue
                && n.Marker.Position.Lat != 0 && n.Marker.Position.Lng != 0 && n.CurrentDF.SignalLevel >= n.SignalSquelch;
        }

        /// <summary>
        /// Crossing of two nodes' lines of bearing, worked out on a local flat projection (km east
        /// and north of the first node), or null when they do not cross within length km.
        /// </summary>
        private PointLatLng? BearingCrossing(NodeMapInterface a, NodeMapInterface b, double length)
        {
            if (!HasBearing(a) || !HasBearing(b))
                return null;
            PointLatLng pa = a.Marker.Position, pb = b.Marker.Position;
            double kmPerLat = Math.PI * EARTH_RADIUS_KM / 180, kmPerLng = kmPerLat * Math.Cos(ToRad(pa.Lat));
            double bx = (pb.Lng - pa.Lng) * kmPerLng, by = (pb.Lat - pa.Lat) * kmPerLat;
            double ta = ToRad(a.CurrentDF.RelativeBearing + a.CurrentGPS.Heading), tb = ToRad(b.CurrentDF.RelativeBearing + b.CurrentGPS.Heading);
            double ax = Math.Sin(ta), ay = Math.Cos(ta), cx = Math.Sin(tb), cy = Math.Cos(tb);
            double det = cx * ay - ax * cy;
            if (Math.Abs(det) < 1e-9)
                return null;
            // a + s·(ax, ay) = b + t·(cx, cy)
            double s = (cx * by - cy * bx) / det, t = (ax * by - ay * bx) / det;
            if (s < 0 || t < 0 || s > length || t > length)
                return null;
            return new PointLatLng(pa.Lat + s * ay / kmPerLat, pa.Lng + s * ax / kmPerLng);
        }

        #endregion
    }
}
