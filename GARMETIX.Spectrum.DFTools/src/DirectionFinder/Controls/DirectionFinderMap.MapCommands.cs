/*
 * Map commands for the direction-finder control. They center the map, manage user markers, keep
 * the GPS track, reset the source-detection heat maps, draw the known-source box, prefetch tiles
 * and run CALVEFEN database searches. Event_PageChanged is the hub: it turns button-panel command
 * strings into these calls, into hardware property changes through PropertyChangedEventPop, or
 * into showing the number pad, whose Enter result Event_NumPadChanged forwards. The
 * MapNeedsZoomToGPS flag is shared state: explicit centering clears it, ClearGPSRoute may set it,
 * and GPSPointAdded uses it once to zoom to the GPS markers before switching to plain position
 * tracking. Both searches fill the same searchParameters object and replace the single aqe query
 * engine each time they run.
 */
using GARMETIX.Spectrum.CALVEFENDataSearch.Base;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Classes;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Forms;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Markers;
using GARMETIX.Spectrum.DFTools.GPS;
using GARMETIX.Spectrum.GeoLocationLib;
using static GARMETIX.Spectrum.UI.NumPad;
using GMap.NET;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Controls
{
    public partial class DirectionFinderMap : DirectionFinderControl
    {
        /// <summary>
        /// Centers the map to a specific point.
        /// </summary>
        /// <param name="point">coordinates for center</param>
        public void CenterMapToTuple(Tuple<double, double> point)
        {
            // A null point is ignored, and then MapNeedsZoomToGPS also stays unchanged.
            if (point != null)
            {
                // Item1 is read as latitude and Item2 as longitude, so callers must pack the tuple
                // in that order.
                var coords = new PointLatLng(point.Item1, point.Item2);
                // Map properties must be set on the thread that owns the control. Calls from GPS
                // or hardware threads are marshalled with a blocking Invoke.
                if (MainMap.InvokeRequired)
                {
                    MainMap.Invoke(new MethodInvoker(delegate { MainMap.Position = coords; }));
                }
                else
                {
                    MainMap.Position = coords;
                }
                // Clearing the flag stops the next GPS fix from pulling the view away from the
                // point the caller just chose.
                MapNeedsZoomToGPS = false;
            }
        }

        /// <summary>
        /// Centers the map to a route
        /// </summary>
        /// <param name="route"></param>
        public void CenterMapToRoute(MapRoute route)
        {
            // ZoomAndCenterRoute changes both the zoom and the position, so it goes through the
            // same UI-thread marshalling as the other map moves.
            if (MainMap.InvokeRequired)
            {
                MainMap.Invoke(new MethodInvoker(delegate { MainMap.ZoomAndCenterRoute(route); }));
            }
            else
            {
                MainMap.ZoomAndCenterRoute(route);
            }
            // As with CenterMapToTuple, an explicit centering cancels the pending one-time zoom to
            // the GPS markers.
            MapNeedsZoomToGPS = false;
        }

        /// <summary>
        /// Adds a new custom marker to the map, at the center point
        /// </summary>
        public void AddCustomMarker()
        {
            // MainMap.Position is the current view center, so the marker appears wherever the user
            // has panned to.
            PointLatLng point = MainMap.Position;
            // The tooltip text is formatted with the GPSType in force now; later changes to
            // GPSType do not rewrite it.
            var marker = new GMapCustomMarker(point, this)
            {
                IsHitTestVisible = true,
                ToolTipMode = MarkerTooltipMode.Never,
                ToolTipText = "Latitude: " + GeoCoordinate.Convert(point.Lat, GPSType) + "\nLongitude: " + GeoCoordinate.Convert(point.Lng, GPSType),
            };

            custom.Markers.Add(marker);
        }

        /// <summary>
        /// Adds a new custom marker to the map
        /// </summary>
        /// <param name="latitude">user latitude</param>
        /// <param name="longitude">user longitude</param>
        /// <param name="title">user marker title</param>
        /// <param name="bearing">user marker bearings</param>
        /// <param name="comments">user marker comments</param>
        private void AddCustomMarker(double latitude, double longitude, string title, string bearing, string comments)
        {
            // Used when markers are rebuilt from stored values. The caller's latitude and
            // longitude replace the map center used by the public overload.
            PointLatLng point = new PointLatLng(latitude, longitude);
            var marker = new GMapCustomMarker(point, this)
            {
                IsHitTestVisible = true,
                ToolTipMode = MarkerTooltipMode.Never,
                ToolTipText = "Latitude: " + GeoCoordinate.Convert(point.Lat, GPSType) + "\nLongitude: " + GeoCoordinate.Convert(point.Lng, GPSType),
            };
            // Title, bearing and comments are written into the marker's own edit boxes, so the
            // marker holds its data in its UI controls.
            marker.IdentBox.Text = title;
            marker.BearingBox.Text = bearing;
            marker.CommentsBox.Text = comments;

            custom.Markers.Add(marker);
        }

        /// <summary>
        /// Restores a marker from a saved CustomMarker, including fan-out and, where present, its
        /// RLOS settings.
        /// </summary>
        private void AddCustomMarker(DFTools.DirectionFinder.Classes.CustomMarker cm)
        {
            // Latitude and longitude come straight from the saved record; no range check is made
            // here.
            PointLatLng point = new PointLatLng(cm.Latitude, cm.Longitude);

            var marker = new GMapCustomMarker(point, this)
            {
                IsHitTestVisible = true,
                ToolTipMode = MarkerTooltipMode.Never,
                ToolTipText = "Latitude: " + GeoCoordinate.Convert(point.Lat, GPSType) + "\nLongitude: " + GeoCoordinate.Convert(point.Lng, GPSType)
            };

            marker.IdentBox.Text = cm.Ident;
            marker.BearingBox.Text = cm.Bearing;
            // Unlike the string-based overload, this one also restores the bearing fan-out text.
            marker.FanOutBox.Text = cm.BearingFanOut;
            marker.CommentsBox.Text = cm.Comments;

            // The RLOS block runs only when the newly built marker already carries an RLOSState in
            // its Tag. Otherwise the saved RLOS fields and AntHeight are ignored.
            if (marker.Tag != null && marker.Tag is RLOSState)
            {
                RLOSState rlos = marker.Tag as RLOSState;
                bool enabled;
                // TryParse leaves enabled false when the text is not "True" or "False". An
                // unreadable saved state therefore loads as disabled.
                bool.TryParse(cm.RLOSState, out enabled);
                rlos.Enabled = enabled;
                // An empty saved color falls back to red. Alpha 50 out of 255 makes the overlay
                // mostly transparent in both branches.
                if (cm.RLOSColor == string.Empty)
                {
                    rlos.Marker.Color = Color.FromArgb(50, Color.Red);
                }
                else
                {
                    // FromHtml accepts forms such as "#RRGGBB" or a named color. Text it cannot
                    // parse makes it throw, and the marker is then not added.
                    rlos.Marker.Color = Color.FromArgb(50, ColorTranslator.FromHtml(cm.RLOSColor));
                }
                // Plotting follows the enabled flag, so a disabled RLOS overlay is kept but not
                // drawn.
                rlos.Marker.ShouldBePlotted = enabled;
                // Antenna height is restored only inside this branch, together with the RLOS data
                // it belongs to.
                marker.AntHeight = cm.AntHeight;
            }

            // The marker is added last, after every box and the RLOS state have been filled in.
            custom.Markers.Add(marker);
        }

        /// <summary>
        /// Removes all custom markers on the map
        /// </summary>
        public void ClearCustomMarkers()
        {
            // First pass: each marker's RLOS overlay lives in the separate rlos overlay, so it
            // must be removed there by reference before the owning markers are gone.
            foreach (GMapMarker marker in custom.Markers)
            {
                if (marker.Tag != null && marker.Tag is RLOSState)
                {
                    RLOSState rlosState = marker.Tag as RLOSState;
                    rlos.Markers.Remove(rlosState.Marker);
                }
            }

            // Arc graphics are cleared from their overlay before the arc markers are disposed, so
            // no disposed marker is left in an overlay.
            customArcs.Markers.Clear();
            // Second pass over the same collection. Both passes have to run before
            // custom.Markers.Clear, because they find their targets through that list.
            foreach (GMapMarker marker in custom.Markers)
            {
                if (marker is GMapCustomMarker)
                    ((marker as GMapCustomMarker)).ArcMarker.Dispose();
            }

            // Routes drawn in the custom overlay are removed together with the markers.
            custom.Markers.Clear();
            custom.Routes.Clear();
        }

        /// <summary>
        /// Clear the current heading
        /// </summary>
        public void ClearCurrentBearing()
        {
            // Only the bearing overlay's routes are cleared; its markers are left alone.
            bearing.Routes.Clear();
        }

        /// <summary>
        /// Removes the GPS route from the map
        /// </summary>
        /// <param name="zoomOnSubsequentGPS">Allows auto-zooming to just landmasses the user goes to</param>
        public void ClearGPSRoute(bool zoomOnSubsequentGPS)
        {
            // Removing the marker and nulling the reference makes the next GPSPointAdded create a
            // fresh marker, which also re-runs the first-fix heat-map check.
            if (GPScurrent != null)
            {
                gps.Markers.Remove(GPScurrent);
                GPScurrent = null;
            }
            // Points are cleared in place, so the overlay keeps the same route object.
            GPSroute.Points.Clear();
            // The route's screen positions are recomputed after its points change; without this
            // the old track could stay drawn.
            MainMap.UpdateRouteLocalPosition(GPSroute);
            // When true, the next GPS fix zooms to the GPS markers once before ordinary tracking
            // resumes.
            MapNeedsZoomToGPS = zoomOnSubsequentGPS;
        }

        /// <summary>
        /// Set a new route to be displayed for GPS
        /// </summary>
        /// <param name="route">Route to display</param>
        public void AssignGPSRoute(GMapRoute route)
        {
            // The given route's points are copied into the existing GPSroute rather than replacing
            // it, so the overlay and the trimming in GPSPointAdded still work on one object.
            GPSroute.Points.Clear();
            // InsertRange at index 0 on an empty list is simply a copy in the route's own order. A
            // null route would throw on route.Points.
            GPSroute.Points.InsertRange(0, route.Points);
            MainMap.UpdateRouteLocalPosition(GPSroute);
        }

        /// <summary>
        /// Set a new route to be displayed for GPS
        /// </summary>
        /// <param name="points">Points of the route to display</param>
        public void AssignGPSRouteFromPoints(List<PointF> points)
        {
            // A temporary route is built only to convert the points; just its Points list is used
            // afterwards.
            GMapRoute route = new GMapRoute(new List<PointLatLng>(), "GPS");
            foreach (PointF p in points)
            {
                // Each PointF's X is taken as latitude and Y as longitude.
                route.Points.Add(new PointLatLng(p.X, p.Y));
            }

            // Same in-place replacement as AssignGPSRoute.
            GPSroute.Points.Clear();
            GPSroute.Points.InsertRange(0, route.Points);
            MainMap.UpdateRouteLocalPosition(GPSroute);
        }

        /// <summary>
        /// Clears the source detection heat map
        /// </summary>
        public void ClearSourceDetection()
        {
            // The heat map data is cleared but the bounds stay where they were, unlike
            // ResetSourceDetection.
            sHM.Clear();
            mHM.Clear();
            // The heat maps are redrawn so the emptied data shows at once.
            UpdateHeatMaps();
        }

        /// <summary>
        /// Resets the source detection heat map and creates a new one at the center of the map.
        /// </summary>
        public void ResetSourceDetection()
        {
            // The heat-map center moves to the current view center, and the bounds are rebuilt
            // around it using the selected SearchAreaSize.
            heatCenter = MainMap.Position;
            SetHeatMapBounds(heatCenter, SearchAreaSize);
            // The data is cleared after the new bounds are set, so old values are not kept in the
            // new grid.
            sHM.Clear();
            mHM.Clear();
            UpdateHeatMaps();
        }

        /// <summary>
        /// Removes the known red box from the map
        /// </summary>
        public void ClearKnownTransmitterSource()
        {
            // An all-zero rectangle marks that no known source is set.
            KnownSourceRectangle = new RectangleF(0, 0, 0, 0);

            // The markers are copied first so the overlay can be emptied before each polygon
            // marker is disposed.
            List<GMapMarker> toremove = polygons.Markers.ToList();
            polygons.Markers.Clear();
            foreach (GMapMarker marker in toremove)
            {
                if (marker is GMapPolygonMarker)
                    (marker as GMapPolygonMarker).Dispose();
            }
            toremove.Clear();
            toremove = null;

            // Rebuilds the polygon from the now-empty polygons overlay.
            RegeneratePolygon();
        }

        /// <summary>
        /// Creates a red rectangle at the heat map center, or at the center of the map when the heat map center is out of view
        /// </summary>
        public void AddKnownTransmitterSource()
        {
            // Clear any existing known transmitter markers
            ClearKnownTransmitterSource(); 

            // Calculating Size of Source Marker in Pixels
            var tl = MainMap.MapProvider.Projection.FromLatLngToPixel(heatTL, (int)MainMap.Zoom);
            // Both heat-map corners are projected to pixels at the current integer zoom.
            var br = MainMap.MapProvider.Projection.FromLatLngToPixel(heatBR, (int)MainMap.Zoom);
            // Half the square's side is one tenth of the pixel gap tl.X - br.X, which is negative
            // when heatTL lies west of heatBR. Example: tl.X = 1000 and br.X = 1400 give -40.
            int sSizePIX = (int)(tl.X - br.X) / 10;
            // The magnitude is capped at a quarter of the map height, and the capped value is
            // positive. Example: a gap of -2000 gives -200; with a height of 400 the cap is 100,
            // so sSizePIX becomes 100. A negative value only swaps which corner each marker takes,
            // so the square stays centered on cp.
            if ((-1 * sSizePIX) > MainMap.Height / 4) sSizePIX = MainMap.Height / 4;
            // When the heat-map center is outside the visible area, the box is placed at the view
            // center so the user can see it.
            var cb = MainMap.ViewArea;
            var cp = !cb.Contains(heatCenter)
                ? MainMap.MapProvider.Projection.FromLatLngToPixel(MainMap.Position, (int)MainMap.Zoom)
                : MainMap.MapProvider.Projection.FromLatLngToPixel(heatCenter, (int)MainMap.Zoom);

            // Create source markers around the chosen center
            GMapPolygonMarker p1 = new GMapPolygonMarker(MainMap.MapProvider.Projection.FromPixelToLatLng(cp.X - sSizePIX, cp.Y - sSizePIX, (int)MainMap.Zoom));
            // The four corners go clockwise from p1, each sSizePIX away from cp on both axes, and
            // are converted back to lat/lng at the same zoom.
            GMapPolygonMarker p2 = new GMapPolygonMarker(MainMap.MapProvider.Projection.FromPixelToLatLng(cp.X + sSizePIX, cp.Y - sSizePIX, (int)MainMap.Zoom));
            GMapPolygonMarker p3 = new GMapPolygonMarker(MainMap.MapProvider.Projection.FromPixelToLatLng(cp.X + sSizePIX, cp.Y + sSizePIX, (int)MainMap.Zoom));
            GMapPolygonMarker p4 = new GMapPolygonMarker(MainMap.MapProvider.Projection.FromPixelToLatLng(cp.X - sSizePIX, cp.Y + sSizePIX, (int)MainMap.Zoom));
            // Only the diagonal corners p1 and p3 are shown. p2 and p4 stay hidden and cannot be
            // hit-tested, so only two corners can be picked up.
            p1.IsVisible = p3.IsVisible = true;
            // p2 and p4 are still added to the overlay, so all four corners are stored.
            p2.IsVisible = p4.IsVisible = p2.IsHitTestVisible = p4.IsHitTestVisible = false;

            // Same snapshot-clear-dispose pass as in ClearKnownTransmitterSource. It runs again
            // just before the new corners are added.
            List<GMapMarker> toremove = polygons.Markers.ToList();
            polygons.Markers.Clear();
            foreach (GMapMarker marker in toremove)
            {
                if (marker is GMapPolygonMarker)
                    (marker as GMapPolygonMarker).Dispose();
            }
            toremove.Clear();
            toremove = null;

            // Add markers to the map
            polygons.Markers.Add(p1);
            polygons.Markers.Add(p2);
            polygons.Markers.Add(p3);
            polygons.Markers.Add(p4);

            // Generate a the static polygon that fits within the boundaries of the red markers
            RegeneratePolygon();
        }

        /// <summary>
        /// Uses the prefetch dialog to download map tiles
        /// </summary>
        public void PreFetchTiles()
        {
            // A prefetch is offered only when tiles can be fetched from the server and cached. Any
            // other mode shows a message instead.
            if (MainMap.Manager.Mode == GMap.NET.AccessMode.ServerAndCache)
            {
                // The visible area is captured once and used for both the dialog and the download.
                var area = MainMap.ViewArea;
                PrefetchConfirm c = new PrefetchConfirm((int)MainMap.Zoom, area, MainMap.MinZoom, MainMap.MaxZoom, 15);
                if (c.ShowDialog() == DialogResult.OK)
                {
                    // Range yields SelectedZoom consecutive levels starting at MinZoom. Example:
                    // with MinZoom 2 and SelectedZoom 5 it gives 2, 3, 4, 5, 6.
                    var zooms = Enumerable.Range(MainMap.MinZoom, c.SelectedZoom).ToList();
                    PrefetchTiles prefetch = new PrefetchTiles { ShowCompleteMessage = true };
                    // Tiles are requested for both Bing road and hybrid providers and written to
                    // the map's cache location.
                    prefetch.Start(area, zooms.ToArray(), new GMapProvider[] { GMapProviders.BingMap, GMapProviders.BingHybridMap }, 100, MainMap.CacheLocation);
                }
            }
            else
            {
                MessageBox.Show("Can't perform this action while offline.", "Map Data", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Happens when the bottom button panel loads.
        /// </summary>
        private void buttonPanel1_Load(object sender, EventArgs e)
        {
            // The panel starts on the "MapMain" page once it has loaded.
            buttonPanel1.SetActivePage("MapMain");
        }

        /// <summary>
        /// An error is thrown by the GPS/Hardware.
        /// </summary>
        private void Hardware_ErrorOccured(object sender, FaultEventArgs e)
        {
            // A None fault or a repeat of the stored fault is ignored. Only a new, non-None fault
            // gets past this check.
            if (e.fault != FaultConditions.None && _currentErrorCondition != e.fault)
            {
                // Take an action if CT1000 is off or unplugged.
                if (e.fault == FaultConditions.Critical)
                    Disconnect();
                _currentErrorCondition = e.fault;
                _currentErrorCondition = FaultConditions.None;
                // The fault name and its message are logged together as a warning.
                Logger.Warn("Equipment Error: " + e.fault.ToString() + " | " + e.message);
            }
        }

        /// <summary>
        /// A new GPS location is added.
        /// </summary>
        private void GPSPointAdded(object sender, GPSData e)
        {
            // The heading is stored on the control first, so a new or existing GPS marker can copy
            // it below.
            Heading = e.Heading;

            // update the speedometer
            speedometer.CurrentSpeed = (int)Math.Round(e.Speed, 0);

            // update map markers
            if (GPScurrent == null)
            {
                // The first fix after start-up or after ClearGPSRoute creates the marker and adds
                // it to the gps overlay.
                GPScurrent = new GMapGPSMarker(new PointLatLng(e.Latitude, e.Longitude)) { Heading = this.Heading };
                gps.Markers.Add(GPScurrent);

                // first heat map
                if (heatCenter.Lat == 0 && heatCenter.Lng == 0)
                {
                    // A (0, 0) heat-map center means no center has been set yet. The first fix
                    // seeds the center and bounds, and the data is cleared.
                    heatCenter = GPScurrent.Position;
                    SetHeatMapBounds(heatCenter, SearchAreaSize);
                    sHM.Clear();
                    mHM.Clear();
                    // This calls UpdateHeatMap, while the clear and reset commands call
                    // UpdateHeatMaps.
                    UpdateHeatMap();
                }
            }
            else
            {
                // Later fixes move the existing marker, updating its heading before its position.
                GPScurrent.Heading = this.Heading;
                GPScurrent.Position = new PointLatLng(e.Latitude, e.Longitude);
            }

            // update map route
            if (sender != this)
            {
                // Points raised by this control itself are not appended again; only fixes from
                // other senders extend the track.
                GPSroute.Points.Add(GPScurrent.Position);
            }

            // The track keeps at most NUM_GPS_POINTS points by dropping the oldest at index 0.
            // Example: with a limit of N and N+3 points, the three oldest are removed.
            if (GPSroute.Points.Count > NUM_GPS_POINTS)
            {
                GPSroute.Points.RemoveRange(0, GPSroute.Points.Count - NUM_GPS_POINTS);
            }
            MainMap.UpdateRouteLocalPosition(GPSroute);

            // zoom to the GPS markers once, otherwise follow the GPS position
            if (MapNeedsZoomToGPS)
            {
                MapNeedsZoomToGPS = false;
                CenterMapToGPSMarkers();
            }
            else if (GPSMapTracking && !FastForwarding)
            {
                if (MainMap.InvokeRequired)
                {
                    MainMap.Invoke(new MethodInvoker(delegate { MainMap.Position = GPScurrent.Position; }));
                }
                else
                {
                    MainMap.Position = GPScurrent.Position;
                }
            }
        }

        #region Control Handling
        /// <summary>
        /// Page has been changed and this event handler is called.
        /// </summary>
        private void Event_PageChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any open number pad is hidden on every command; it is reopened below only for
            // commands that need it.
            numPadContainer.Hide();
            var IsNumPadFreq = false;
            var defaultperiphrial = " ";
            // 0 is the default NumPadType and is used only when no entry case sets another.
            NumPadType numpadtype = 0;
            // The number-pad title is the command name followed by " =", for example "Frequency
            // =".
            string numpadtitle = e.PropertyName + " =";
            switch (e.PropertyName)
            {
                case "Frequency":
                    {
                        // Frequency entry opens the number pad, starting from the current
                        // frequency, instead of changing a value directly.
                        IsNumPadFreq = true;
                        defaultperiphrial = (this.InternalFrequency).ToString();
                        numpadtype = NumPadType.Frequency;
                    } break;
                case "ReceiverMode AM":
                    {
                        PropertyChangedEventPop(e.PropertyName, DFHardware.ReceiverModeType.AM.ToString());
                    } break;
                case "ReceiverMode CW":
                    {
                        PropertyChangedEventPop(e.PropertyName, DFHardware.ReceiverModeType.CW.ToString());
                    } break;
                case "ReceiverMode FMN":
                    {
                        PropertyChangedEventPop(e.PropertyName, DFHardware.ReceiverModeType.FMN.ToString());
                    } break;
                case "ReceiverMode FMW":
                    {
                        PropertyChangedEventPop(e.PropertyName, DFHardware.ReceiverModeType.FMW.ToString());
                    } break;
                case "BW 1kHz":
                    {
                        // Bandwidth commands send the kHz figure divided by 1000. For example, "BW
                        // 5kHz" sends 0.005.
                        PropertyChangedEventPop(e.PropertyName, 1.0 / 1000.0);
                    } break;
                case "BW 2kHz":
                    {
                        PropertyChangedEventPop(e.PropertyName, 2.0 / 1000.0);
                    } break;
                case "BW 5kHz":
                    {
                        PropertyChangedEventPop(e.PropertyName, 5.0 / 1000.0);
                    } break;
                case "BW 10kHz":
                    {
                        PropertyChangedEventPop(e.PropertyName, 10.0 / 1000.0);
                    } break;
                case "BW 20kHz":
                    {
                        PropertyChangedEventPop(e.PropertyName, 20.0 / 1000.0);
                    } break;
                case "BW 50kHz":
                    {
                        PropertyChangedEventPop(e.PropertyName, 50.0 / 1000.0);
                    } break;
                case "BW 100kHz":
                    {
                        PropertyChangedEventPop(e.PropertyName, 100.0 / 1000.0);
                    } break;
                case "BW 200kHz":
                    {
                        PropertyChangedEventPop(e.PropertyName, 200.0 / 1000.0);
                    } break;
                case "Signal Squelch":
                    {
                        IsNumPadFreq = true;
                        defaultperiphrial = (this.InternalSignalSquelch).ToString();
                        numpadtype = NumPadType.Numeric;
                    } break;
                case "Integration Time":
                    {
                        DFHardware.IntegrationTimeType intval;
                        // Integration time cycles. Below MS1000 the underlying enum value grows by
                        // 200; at or above MS1000 it wraps back to MS200.
                        if (this.InternalIntegrationTime < DFHardware.IntegrationTimeType.MS1000)
                        {
                            intval = this.InternalIntegrationTime + 200;
                        }
                        else
                        {
                            intval = DFHardware.IntegrationTimeType.MS200;
                        }
                        PropertyChangedEventPop(e.PropertyName, intval.ToString());
                    } break;
                case "Antenna Orientation":
                    {
                        // Each press flips the antenna between Normal and Inverted.
                        if (this.InternalAntennaOrientation == DFHardware.AntennaOrientationType.Normal)
                        {
                            PropertyChangedEventPop(e.PropertyName, DFHardware.AntennaOrientationType.Inverted.ToString());
                        }
                        else
                        {
                            PropertyChangedEventPop(e.PropertyName, DFHardware.AntennaOrientationType.Normal.ToString());
                        }
                    } break;
                case "GAIN +1":
                    {
                        // Gain steps up by one and is capped at 16. The value is sent under the
                        // plain "GAIN" name, not the button text.
                        var g = _df.Gain + 1;
                        if (g > 16) g = 16;
                        PropertyChangedEventPop("GAIN", g);
                    } break;
                case "GAIN -1":
                    {
                        // Gain steps down by one and is kept at 0 or above.
                        var g = _df.Gain - 1;
                        if (g < 0) g = 0;
                        PropertyChangedEventPop("GAIN", g);
                    } break;
                case "VATN":
                    {
                        // 1 - VATN flips the value between 0 and 1, assuming it is already one of
                        // these.
                        PropertyChangedEventPop(e.PropertyName, 1 - _df.VATN);
                    } break;
                case "RX ATT":
                    {
                        // The boolean attenuator state is sent inverted as an int: on sends 0, off
                        // sends 1.
                        PropertyChangedEventPop(e.PropertyName, _df.RxATT ? 0 : 1);
                    } break;
                case "SD Start":
                    {
                        // Start and Stop only set FindSourceOn; the heat-map data is kept.
                        FindSourceOn = true;
                    } break;
                case "SD Stop":
                    {
                        FindSourceOn = false;
                    } break;
                case "SD Clear":
                    {
                        ClearSourceDetection();
                    } break;
                case "SD Reset":
                    {
                        ResetSourceDetection();
                    } break;
                // AddKnownTransmitterSource clears any existing box first, so repeated presses
                // leave a single box.
                case "SD Known Source":
                    {
                        AddKnownTransmitterSource();
                    }
                    break;
                case "SD Stop Known Source":
                    {
                        ClearKnownTransmitterSource();
                    }
                    break;
                case "Color 50%":
                    {
                        // The colorization cases set a fraction between 0.5 and 0.9.
                        ColorizationPercentage = 0.5;
                    } break;
                case "Color 60%":
                    {
                        ColorizationPercentage = 0.6;
                    } break;
                case "Color 70%":
                    {
                        ColorizationPercentage = 0.7;
                    } break;
                case "Color 80%":
                    {
                        ColorizationPercentage = 0.8;
                    } break;
                case "Color 90%":
                    {
                        ColorizationPercentage = 0.9;
                    } break;
                case "Search 25":
                    {
                        // The search sizes are perfect squares (5², 10², 15², 20², 40²). They are
                        // used by SetHeatMapBounds the next time the heat map is reset or seeded.
                        SearchAreaSize = 25;
                    } break;
                case "Search 100":
                    {
                        SearchAreaSize = 100;
                    } break;
                case "Search 225":
                    {
                        SearchAreaSize = 225;
                    } break;
                case "Search 400":
                    {
                        SearchAreaSize = 400;
                    } break;
                case "Search 1600":
                    {
                        SearchAreaSize = 1600;
                    } break;
                case "CALVEFEN Data":
                    // Connects only when no data is ready yet. The break runs in both cases.
                    if (!IsCALVEFENReadyToQuery)
                        ConnectToCALVEFEN(); break;
                case "GMF Get Latest":
                    // Always reconnects, replacing the current data connection.
                    GetLatestCALVEFEN(); break;
                case "GMF Circle Search":
                    // The pop-up is anchored to the button panel, shifted left and placed just
                    // above its top edge.
                    QuickCALVEFENSearch(buttonPanel1, -307, -1 * buttonPanel1.Height - 1);
                    break;
                // The search runs only once data is loaded; otherwise the request is dropped
                // without notice.
                case "GMF Circle Search Ready":
                    // run the CALVEFEN search
                    if (IsCALVEFENReadyToQuery)
                        DoCALVEFENSearch(calvefen);
                    break;
                case "Search UI":
                    DetailedCALVEFENSearch();
                    break;
                case "GMF Freq Search":
                    FreqCALVEFENSearch(buttonPanel1, -307, -1 * buttonPanel1.Height - 1);
                    break;
                // The single-frequency search is sent back through this handler as a command
                // string, with the same readiness check as the circle search.
                case "GMF Freq Search Ready":
                    {
                        // run the CALVEFEN search
                        if (IsCALVEFENReadyToQuery)
                            DoAFMSFSearch(calvefen);
                    }
                    break;
                case "GMF Clear":
                    ClearCALVEFENRecords();
                    break;
                case "Marker New":
                    {
                        AddCustomMarker();
                    }
                    break;

                // Clearing removes both the user markers and the imported KML markers.
                case "Marker Clear":
                    {
                        ClearCustomMarkers();
                        ClearKMLMarkers();
                    }
                    break;
                case "Marker Export":
                    { ExportCustomMapMarkers(); }
                    break;
                case "Marker Import":
                    { ImportCustomMapMarkers(); }
                    break;
                case "KML Markers":
                    {
                        // Existing KML markers are removed before importing, so repeated imports
                        // do not stack.
                        ClearKMLMarkers();
                        ImportKMLMarkers();
                    }
                    break;

                // Changing GPSType affects tooltips created afterwards; existing markers keep
                // their old text.
                case "GPS DDD MM SSss":
                    {
                        GPSType = GeoCoordinate.Format.DDDMMSSsss;
                    }
                    break;
                case "GPS DDD MM.mmmm":
                    {
                        GPSType = GeoCoordinate.Format.DDDMMmmm;
                    }
                    break;
                case "GPS DDD.dddd":
                    {
                        GPSType = GeoCoordinate.Format.DDDddd;
                    }
                    break;

                case "Clear GPS":
                    {
                        // Passing true makes the next GPS fix zoom to the GPS markers once.
                        ClearGPSRoute(true);
                    }
                    break;
                case "GPS Track On":
                    {
                        GPSMapTracking = true;
                    }
                    break;
                case "GPS Track Off":
                    {
                        GPSMapTracking = false;
                    }
                    break;
                case "Measure Distance":
                    {
                        // Each measure command creates a new ruler on the map; the stop command
                        // drops the reference.
                        DistanceMeasurement = new MapRuler(MainMap);
                    }
                    break;
                case "Stop Measure Distance":
                    {
                        DistanceMeasurement = null;
                    }
                    break;

                case "Street View":
                    {
                        MapAppearance = MapAppearanceType.StreetView;
                    }
                    break;
                case "Satellite View":
                    {
                        MapAppearance = MapAppearanceType.SatelliteView;
                    }
                    break;
                case "Pre-Fetch":
                    {
                        PreFetchTiles();
                    }
                    break;
                case "NONE":
                    break;
            }

            // Only the Frequency and Signal Squelch cases set IsNumPadFreq, so the number pad
            // opens only for them, prefilled with the current value.
            if (IsNumPadFreq)
            {
                numPad1.Default = defaultperiphrial;
                numPad1.Type = numpadtype;
                numPad1.Title = numpadtitle;
                numPadContainer.Show(buttonPanel1, -302, -1 * buttonPanel1.Height - 1);
            }
        }

        /// <summary>
        /// Numpad state has changed.
        /// </summary>
        private void Event_NumPadChanged(object sender, UI.DisplayEventArgs e)
        {
            // The pad is hidden whichever button was pressed, but only Enter sends a value.
            numPadContainer.Hide();
            switch (e.Button)
            {
                case GARMETIX.Spectrum.UI.DisplayEventArgs.ButtonType.Enter:
                    {
                        // Both the integer and the double outputs are passed on with e.Message as
                        // the name, so the receiver picks whichever it needs.
                        PropertyChangedEventPop(e.Message, numPad1.OutputInt, numPad1.OutputDouble, string.Empty);
                    } break;
            }
        }
        #endregion

        #region CALVEFEN Data Controls
        /// <summary>
        /// Connect to the currently selected CALVEFEN data source.
        /// </summary>
        public void ConnectToCALVEFEN()
        {
            // Each call builds a new connection, replacing the previous one in calvefen. Data is
            // read from "GARMETIX/CALVEFEN Data/" under the user's local application data folder,
            // with a trailing separator.
            calvefen = new CALVEFENDataConnection()
            {
                FilePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + System.IO.Path.DirectorySeparatorChar + "GARMETIX" + System.IO.Path.DirectorySeparatorChar + "CALVEFEN Data" + System.IO.Path.DirectorySeparatorChar,
            };
            
            CALVEFENSearchLoader afml = new CALVEFENSearchLoader();
            // The loader connects using buttonPanel1 as its parent control.
            afml.Connect(calvefen, buttonPanel1);
        }

        /// <summary>
        /// Reconnects to the CALVEFEN data source.
        /// </summary>
        private void GetLatestCALVEFEN()
        {
            ConnectToCALVEFEN();
        }

        /// <summary>
        /// Establish the search parameters when doing a search based around the current center map.
        /// </summary>
        private void DoCALVEFENSearch(CALVEFENDataConnection adc)
        {
            // Only the reference is dropped. Any handler attached to the previous engine is not
            // detached here.
            if (aqe != null) aqe = null;

            // The shared searchParameters object is overwritten field by field, so nothing from an
            // earlier search decides the next one.
            searchParameters.SearchType = CALVEFENSearchTypes.Circle;
            searchParameters.CircleCenter = new GeoLocationType(MainMap.Position.Lat, MainMap.Position.Lng);
            // The four flags select which databases to search from the circle pad's toggles. Each
            // gets a matching entry in Radii, all set to 20.
            searchParameters.DataBaseFilter = new bool[4] { circleSearchPad.buttonGMF.Checked, circleSearchPad.buttonAM.Checked, circleSearchPad.buttonFM.Checked, circleSearchPad.buttonTV.Checked };
            searchParameters.Radii = new double[4] { 20.0, 20.0, 20.0, 20.0 };
            // The frequency range runs from the pad's start frequency to its stop frequency.
            searchParameters.FrequencyRange = new double[2] { circleSearchPad.StartFrequency, circleSearchPad.StopFrequency };
            searchParameters.STC = "";

            // The engine receives the loaded data from the connection passed in, not from the
            // calvefen field.
            aqe = new CALVEFENQueryEngine(searchParameters)
            {
                CALVEFENDatabase = adc.CALVEFENData
            };
            // The handler is attached before Commit, so a search that completes at once still
            // reports its results.
            aqe.CALVEFENSearchComplete += new GARMETIX.Spectrum.CALVEFENDataSearch.Base.CALVEFENQueryEngine.CALVEFENSearchCompleteEventHandler(aqe_CALVEFENSearchComplete);
            aqe.Commit();
        }

        /// <summary>
        /// Establish the search parameters when doing a single freuquency search based around the current center map.
        /// </summary>
        private void DoAFMSFSearch(CALVEFENDataConnection adc)
        {
            if (aqe != null) aqe = null;

            // The setup is the same as DoCALVEFENSearch but reads freqSearchPad instead of
            // circleSearchPad.
            searchParameters.SearchType = CALVEFENSearchTypes.Circle;
            searchParameters.CircleCenter = new GeoLocationType(MainMap.Position.Lat, MainMap.Position.Lng);
            searchParameters.DataBaseFilter = new bool[4] { freqSearchPad.buttonGMF.Checked, freqSearchPad.buttonAM.Checked, freqSearchPad.buttonFM.Checked, freqSearchPad.buttonTV.Checked };
            searchParameters.Radii = new double[4] { 20.0, 20.0, 20.0, 20.0 };
            // Start and stop both use SearchFrequency, which narrows the range to one frequency.
            searchParameters.FrequencyRange = new double[2] { freqSearchPad.SearchFrequency, freqSearchPad.SearchFrequency };
            searchParameters.STC = "";

            aqe = new CALVEFENQueryEngine(searchParameters)
            {
                CALVEFENDatabase = adc.CALVEFENData
            };
            // Results go to the same completion handler as the circle search.
            aqe.CALVEFENSearchComplete += new GARMETIX.Spectrum.CALVEFENDataSearch.Base.CALVEFENQueryEngine.CALVEFENSearchCompleteEventHandler(aqe_CALVEFENSearchComplete);
            aqe.Commit();
        }
        #endregion
    }
}
