/*
 * Ties one direction-finding node to a DirectionFinderMap through a circle marker for its GPS
 * position, a red trail of past positions and a blue bearing line. The constructor obtains the
 * node's overlay from the host through AddNode and fills it. DFDataAdded, GPSPointAdded,
 * RXDataAdded and DMMDataAdded receive readings, update the marker, trail or bearing, and ask the
 * map to repaint. A bearing is drawn only after GPSPointAdded has moved the marker off (0,0).
 * Dispose unregisters the node and strips its marker and routes from the map.
 */
namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Classes
{
    using System;
    using System.Drawing.Drawing2D;
    using GARMETIX.Spectrum.DFTools.DirectionFinder.Controls;
    using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
    using GARMETIX.Spectrum.DFTools.DMM.Hardware;
    using GARMETIX.Spectrum.DFTools.GPS;
    using GARMETIX.Spectrum.DFTools.DirectionFinder.Markers;
    using GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware;
    using GMap.NET.WindowsForms;
    using System.Drawing;
    using System.Collections.Generic;
    using GMap.NET;
    using System.Windows.Forms;

    public class NodeMapInterface : IDisposable
    {


        public NodeMapInterface(DirectionFinderMap host)
        {
            this.IsMarkerOnMap = false;
            this.CurrentDF = new DFData();
            this.CurrentGPS = new GPSData();

            this.CurrentDF.RelativeBearing = Double.MinValue;

            this.GPSroute.Stroke = new Pen(Color.Red, 3);

            this.DFbearing.Stroke = new Pen(Color.DodgerBlue, 4);
            this.BearingColor = Color.DodgerBlue;
            this.HostMap = host;

            // AddNode returns the overlay this node draws into; it must be obtained before the
            // marker and routes are added below.
            this.Overlay = HostMap.AddNode(this);

            // The RLOS marker is set up at the node marker's still-default (0,0) position on the
            // host's rlos overlay. Dispose later reads this tag to remove that marker again.
            RLOSState marker = new RLOSState(false, 0);
            marker.SetupMarker(Marker.Position, host.MainMap, host.rlos);

            this.Marker.Tag = marker;
            // Satellite styling is read once here; nothing in this class updates it when the map
            // appearance changes later.
            this.Marker.InSatelliteView = this.HostMap.MapAppearance == DirectionFinderMap.MapAppearanceType.SatelliteView;
            this.Overlay.Markers.Add(this.Marker);
            this.Overlay.Routes.Add(this.GPSroute);
            this.Overlay.Routes.Add(this.DFbearing);
        }

        /// <summary>
        /// Reads and writes the bearing stroke colour directly, so setting it also replaces the
        /// alpha that the squelch styling lowers to 130.
        /// </summary>
        public Color BearingColor
        {
            get { return this.DFbearing.Stroke.Color; }
            set { this.DFbearing.Stroke.Color = value; }
        }

        public DFData CurrentDF { get; set; }

        public DMMData CurrentDMM { get; set; }

        public GPSData CurrentGPS { get; set; }

        public RXData CurrentRX { get; set; }

        /// <summary>
        /// Enabling or disabling only switches the dash style between solid and dash-dot, and
        /// restores full alpha while keeping the RGB. While enabled, DFDataAdded also applies
        /// squelch styling to each new bearing.
        /// </summary>
        public bool HeatmapEnabled
        {
            get
            {
                return this.heatmapEnabled;
            }

            set
            {
                this.heatmapEnabled = value;

                if (this.heatmapEnabled)
                {
                    this.DFbearing.Stroke.DashStyle = DashStyle.Solid;
                    this.DFbearing.Stroke.Color = Color.FromArgb(255, this.DFbearing.Stroke.Color);
                }
                else
                {
                    this.DFbearing.Stroke.DashStyle = DashStyle.DashDot;
                    this.DFbearing.Stroke.Color = Color.FromArgb(255, this.DFbearing.Stroke.Color);
                }
            }
        }

        /// <summary>
        /// This setter and the two recording setters remove and re-add the marker, which moves it
        /// to the end of the overlay's marker collection; this only happens once the marker is
        /// plotted.
        /// </summary>
        public bool PlayingAudio
        {
            get { return this.Marker.PlayingAudio; }
            set
            {
                this.Marker.PlayingAudio = value;

                if (this.IsMarkerOnMap)
                {
                    this.Overlay.Markers.Remove(this.Marker);
                    this.Overlay.Markers.Add(this.Marker);
                }
            }
        }

        public bool RecordingNow
        {
            get { return this.Marker.RecordingNow; }
            set
            {
                this.Marker.RecordingNow = value;

                if (this.IsMarkerOnMap)
                {
                    this.Overlay.Markers.Remove(this.Marker);
                    this.Overlay.Markers.Add(this.Marker);
                }
            }
        }

        public bool RecordingSet
        {
            get { return this.Marker.RecordingSet; }
            set
            {
                this.Marker.RecordingSet = value;

                if (this.IsMarkerOnMap)
                {
                    this.Overlay.Markers.Remove(this.Marker);
                    this.Overlay.Markers.Add(this.Marker);
                }
            }
        }

        public bool Selected
        {
            get { return this.Marker.Selected; }
            set
            {
                this.Marker.Selected = value;

                // Unlike the other flag setters, this re-adds the marker only when it becomes
                // selected, not when it is deselected.
                if (this.IsMarkerOnMap && this.Marker.Selected)
                {
                    this.Overlay.Markers.Remove(this.Marker);
                    this.Overlay.Markers.Add(this.Marker);
                }
            }
        }

        /// <summary>
        /// Changing the squelch restyles the current bearing at once against the last DF signal
        /// level, even when the heatmap is off. Below squelch the line is dashed at alpha 130;
        /// otherwise it is solid at alpha 255, with the RGB kept in both cases.
        /// </summary>
        public int SignalSquelch
        {
            get
            {
                return this.signalSquelch;
            }

            set
            {
                this.signalSquelch = value;

                if (this.DFbearing != null)
                {
                    if (this.CurrentDF.SignalLevel < this.signalSquelch)
                    {
                        this.DFbearing.Stroke.DashStyle = DashStyle.Dash;
                        this.DFbearing.Stroke.Color = Color.FromArgb(130, this.DFbearing.Stroke.Color);
                    }
                    else
                    {
                        this.DFbearing.Stroke.DashStyle = DashStyle.Solid;
                        this.DFbearing.Stroke.Color = Color.FromArgb(255, this.DFbearing.Stroke.Color);
                    }

                    // Reprojects and repaints so the new style shows without waiting for the next
                    // DF reading.
                    this.HostMap.MainMap.UpdateRouteLocalPosition(this.DFbearing);
                    this.HostMap.MainMap.Invalidate();
                }
            }
        }

        /// <summary>
        /// Visibility is held by the marker's ShouldBePlotted flag, which stays false until the
        /// first accepted GPS fix.
        /// </summary>
        private bool IsMarkerOnMap
        {
            get { return this.Marker.ShouldBePlotted; }
            set { this.Marker.ShouldBePlotted = value; }
        }

        public void ClearGPSRoute()
        {
            this.GPSroute.Points.Clear();
            this.HostMap.MainMap.UpdateRouteLocalPosition(this.GPSroute);
        }


        /// <summary>
        /// Hides the marker and empties the trail and the bearing; the next accepted GPS point
        /// makes the marker visible again.
        /// </summary>
        public void ClearMarkerAndBearing()
        {
            this.IsMarkerOnMap = false;
            this.ClearGPSRoute();

            if (this.DFbearing != null)
            {
                this.DFbearing.Points.Clear();
                this.HostMap.MainMap.UpdateRouteLocalPosition(this.DFbearing);
            }

            this.HostMap.MainMap.Invalidate();
        }

        public void DFDataAdded(DFData e)
        {
            this.CurrentDF = e;
            this.Marker.SignalStrength = this.CurrentDF.SignalLevel;

            // The marker stays at (0,0) until GPSPointAdded accepts a fix, so a bearing is drawn
            // only once the node has a position.
            if (this.Marker.Position.Lat != 0)
            {
                if (this.Marker.Position.Lng != 0)
                {
                    if (this.DFbearing != null)
                    {
                        // The length is the diagonal of a square of area SearchAreaSize: for 100
                        // the side is 10, so the line is the square root of 200, about 14.14, in
                        // whatever units GetDestinationAlongBearing uses.
                        var distance = Math.Sqrt(2 * this.HostMap.SearchAreaSize);

                        PointLatLng start = this.Marker.Position;
                        // Adding the GPS heading turns the receiver-relative bearing into a map
                        // bearing; a relative 30 on a heading of 90 points at 120.
                        PointLatLng end = HostMap.GetDestinationAlongBearing(start, e.RelativeBearing + CurrentGPS.Heading, distance);

                        if (this.DFbearing != null)
                        {
                            this.DFbearing.Points.Clear();
                            this.DFbearing.Points.InsertRange(0, new List<PointLatLng>() { start, end });

                            // Squelch styling is applied here only while the heatmap is enabled;
                            // otherwise the line keeps its previous style.
                            if (this.HeatmapEnabled)
                            {
                                if (e.SignalLevel < this.SignalSquelch)
                                {
                                    this.DFbearing.Stroke.DashStyle = DashStyle.Dash;
                                    this.DFbearing.Stroke.Color = Color.FromArgb(130, this.DFbearing.Stroke.Color);
                                }
                                else
                                {
                                    this.DFbearing.Stroke.DashStyle = DashStyle.Solid;
                                    this.DFbearing.Stroke.Color = Color.FromArgb(255, this.DFbearing.Stroke.Color);
                                }
                            }
                        }

                        this.HostMap.MainMap.UpdateRouteLocalPosition(this.DFbearing);

                        // Runs after the route is updated, so the intersection search sees this
                        // node's new line.
                        if (HostMap.FindMultiSiteSourceOn)
                        {
                            HostMap.LookForMultisiteBearingIntersections(this);
                        }

                        this.HostMap.MainMap.Invalidate(false);
                    }
                }
            }
        }

        /// <summary>
        /// Unregisters from the host first, then removes the RLOS marker, the node marker and both
        /// routes, swallowing errors while removing markers. Marker and both routes are null
        /// afterwards, so no other member may be called.
        /// </summary>
        public void Dispose()
        {
            HostMap.RemoveNode(this);

            this.CurrentDF = null;
            this.CurrentGPS = null;

            try
            {

                if (this.Marker.Tag != null && this.Marker.Tag is RLOSState)
                {
                    RLOSState state = this.Marker.Tag as RLOSState;
                    this.HostMap.rlos.Markers.Remove(state.Marker);
                }

                if (this.Overlay.Markers.Contains(this.Marker))
                {
                    this.Overlay.Markers.Remove(this.Marker);
                }
            }
            catch { }

            this.Overlay.Routes.Remove(this.GPSroute);
            this.Overlay.Routes.Remove(this.DFbearing);


            this.IsMarkerOnMap = false;

            this.HostMap.MainMap.UpdateRouteLocalPosition(GPSroute);
            this.HostMap.MainMap.UpdateRouteLocalPosition(DFbearing);

            this.Marker = null;
            this.GPSroute = null;
            this.DFbearing = null;

            this.HostMap.MainMap.Invalidate();
        }

        public void GPSPointAdded(GPSData e)
        {

            // A reading with latitude or longitude exactly 0 counts as no fix and is ignored
            // entirely, including for CurrentGPS.
            if (e.Latitude != 0 && e.Longitude != 0)
            {
                if (this.Marker != null)
                {
                    if (this.GPSroute != null)
                    {
                        this.CurrentGPS = e;

                        // The position and trail change when the latitude or the longitude
                        // differs from the current position.
                        if (this.Marker.Position.Lat != e.Latitude || this.Marker.Position.Lng != e.Longitude)
                        {
                            this.Marker.Position = new PointLatLng(e.Latitude, e.Longitude);

                            // The check runs before the add, so the trail grows to 501 points and
                            // then stays there: at 501, one point is dropped and one is added.
                            if (this.GPSroute.Points.Count > MAX_GPS_POINTS)
                            {
                                this.GPSroute.Points.RemoveAt(0);
                            }
                            this.GPSroute.Points.Add(this.Marker.Position);
                        }

                        // The first accepted fix makes the marker visible and forces a repaint.
                        if (!this.IsMarkerOnMap)
                        {
                            this.IsMarkerOnMap = true;
                            this.HostMap.MainMap.Invalidate();
                        }

                        try
                        {
                            // Null entries in the overlay's marker list are dropped, and any
                            // exception doing so is swallowed.
                            if (this.Overlay.Markers.Contains(null))
                            {
                                this.Overlay.Markers.Remove(null);
                            }

                        }
                        catch { }

                        // Reprojects the trail to pixels on every accepted reading, even when the
                        // position did not change.
                        this.HostMap.MainMap.UpdateRouteLocalPosition(this.GPSroute);
                    }
                }
            }
        }
        public void RXDataAdded(RXData e)
        {
            this.CurrentRX = e;
            // Receiver readings only update the marker's signal strength; as in DFDataAdded, a
            // repaint waits for a GPS fix.
            this.Marker.SignalStrength = this.CurrentRX.SignalMeter;

            if (this.Marker.Position.Lat != 0)
            {
                if (this.Marker.Position.Lng != 0)
                {
                    this.HostMap.MainMap.Invalidate(false);
                }
            }
        }

        public void DMMDataAdded(DMMData e)
        {
            this.CurrentDMM = e;
            // Only the first meter's level is shown on the marker.
            this.Marker.VoltageLevel = this.CurrentDMM.Meters[0].DMMLevel;
            if (this.Marker.Position.Lat != 0)
            {
                if (this.Marker.Position.Lng != 0)
                {
                    this.HostMap.MainMap.Invalidate(false);
                }
            }
        }


        /// <summary>
        /// Cap used by GPSPointAdded on the trail length.
        /// </summary>
        private const int MAX_GPS_POINTS = 500;

        private bool heatmapEnabled;

        private GMapRoute DFbearing = new GMapRoute(new List<PointLatLng>(), "Node LOB");

        private GMapRoute GPSroute = new GMapRoute(new List<PointLatLng>(), "GPS");

        private DirectionFinderMap HostMap;

        /// <summary>
        /// The map overlay with which the marker and routes are associated.
        /// </summary>
        private GMapOverlay Overlay;

        /// <summary>
        /// Its position stays at the default (0,0) until the first accepted GPS fix.
        /// </summary>
        public GMapCircleNodeMarker Marker = new GMapCircleNodeMarker(new PointLatLng());
        private int signalSquelch;

    }
}
