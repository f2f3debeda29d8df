/*
 * Plots CALVEFEN site search results on the map and handles most of the map's context-menu
 * commands. When a search completes, the gmf overlay and the rlos markers linked to it are purged.
 * Coloured radius circles and one marker per site row are then added, each site marker tagged with
 * an RLOSState. The latest search parameters are kept in searchParameters and used to preload the
 * quick and frequency search pads. The detailed search form exists at most once: while it is open
 * quick search is disabled, and on close its search control is unhooked and disposed, suif is set
 * back to null and quick search is enabled again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Classes;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Controls.NavigationPages;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Forms;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Markers;
using GMap.NET;
using GMap.NET.WindowsForms.Markers;
using GMap.NET.WindowsForms;
using GARMETIX.Spectrum.UI;
using GARMETIX.Spectrum.CALVEFENDataSearch.Base;
using GARMETIX.Spectrum.GeoLocationLib;
using GARMETIX.Spectrum.CALVEFENDataSearch.Controls;
using Microsoft.Win32;
using System.Drawing;
using System.Linq;
using System.ComponentModel;
using SharpKml.Dom;

namespace GARMETIX.Spectrum.DFTools.DirectionFinder.Controls
{
    public partial class DirectionFinderMap : DirectionFinderControl
    {
        #region Private Methods
        /// <summary>
        /// Every search result replaces the previous plot, even when it returns no rows. An empty
        /// result leaves the map cleared and does not raise CALVEFENSearchCompleted.
        /// </summary>
        private void aqe_CALVEFENSearchComplete(object sender, CALVEFENSearchCompleteEventArgs e)
        {
            // Drops the hover list's references to markers that are about to be removed and
            // disposed below.
            mouseOveredMarkers.Clear();

            // The linked line-of-sight markers live on the separate rlos overlay, so they must be
            // removed there before gmf is cleared and the Tag links are lost.
            foreach (GMapMarker m in gmf.Markers)
            {
                RLOSState state = m.Tag as RLOSState;
                if (state != null) rlos.Markers.Remove(state.Marker);
            }

            //Purge previous circle markers
            List<GMapCircleMarker> circles = new List<GMapCircleMarker>();
            // Circles are collected before the Clear below, because afterwards the overlay no
            // longer holds them and they could not be reached for disposal.
            foreach(GMapMarker m in gmf.Markers)
            {
                if(m is GMapCircleMarker)
                {
                    circles.Add(m as GMapCircleMarker);
                }
            }

            // ToList takes a snapshot so that site markers can still be disposed after the overlay
            // collection has been emptied.
            List<GMapMarker> missingMarkers = gmf.Markers.ToList();
            gmf.Markers.Clear();
            foreach(GMapMarker X in missingMarkers)
            {
                if(X is GMapCALVEFENMarker)
                {
                    (X as GMapCALVEFENMarker).Dispose(); 
                }
            }
            missingMarkers.Clear();
            missingMarkers = null;

            foreach(GMapCircleMarker cp in circles)
            {
                cp.Dispose();
            }
            circles.Clear();
            circles = null;

            // Kept so that QuickCALVEFENSearch and FreqCALVEFENSearch can preload their pads from
            // the most recent search.
            searchParameters = e.SearchParameters;

            if (suif != null && suif.Visible)
            {
                // This depends on the form having controls named exactly "CALVEFENSearchStatusStrip"
                // and "statusStripStatus". If either is renamed, the lookup returns null and the
                // next line throws.
                StatusStrip status = suif.Controls["CALVEFENSearchStatusStrip"] as StatusStrip;
                ToolStripStatusLabel recordCount = status.Items["statusStripStatus"] as ToolStripStatusLabel;
                recordCount.Text = "Records = " + e.SearchResults.SiteTable.Count.ToString();
            }

            // The event is raised before any circle or marker is added, so handlers see an empty
            // gmf overlay.
            if (e.SearchResults.SiteTable.Count > 0)
            {
                if(CALVEFENSearchCompleted != null) CALVEFENSearchCompleted(new CALVEFENSearchEventArgs(e.SearchResults));

                // The map is recentred on the search centre for every search type; circles are
                // drawn only for circle searches.
                MainMap.Position = new PointLatLng(searchParameters.CircleCenter.Latitude,
                                                    searchParameters.CircleCenter.Longitude);
                if (searchParameters.SearchType == CALVEFENSearchTypes.Circle)
                {
                    // Circles are more transparent on satellite imagery, with alpha 64 instead of
                    // 82.
                    int alpha = MapAppearance == MapAppearanceType.SatelliteView ? 64 : 82;

                    // Index 0 is GMF, 1 is AM, 2 is FM and 3 is TV, matching the pad checkboxes.
                    // Both arrays need at least four entries. Each radius is multiplied by 1.852,
                    // so the default radius of 20 set in suif_Load becomes 37.04.
                    if (e.SearchParameters.DataBaseFilter[0])
                    {
                        gmf.Markers.Add(new GMapCircleMarker(MainMap.Position, MainMap, 
                            e.SearchParameters.Radii[0] * 1.852, Color.FromArgb(alpha, 55, 115, 219)));
                    }
                    if (e.SearchParameters.DataBaseFilter[1])
                    {
                        gmf.Markers.Add(new GMapCircleMarker(MainMap.Position, MainMap,
                            e.SearchParameters.Radii[1] * 1.852, Color.FromArgb(alpha, 242, 250, 10)));
                    }
                    if (e.SearchParameters.DataBaseFilter[2])
                    {
                        gmf.Markers.Add(new GMapCircleMarker(MainMap.Position, MainMap,
                            e.SearchParameters.Radii[2] * 1.852, Color.FromArgb(alpha, 196, 8, 12)));
                    }
                    if (e.SearchParameters.DataBaseFilter[3])
                    {
                        gmf.Markers.Add(new GMapCircleMarker(MainMap.Position, MainMap,
                            e.SearchParameters.Radii[3] * 1.852, Color.FromArgb(alpha, 250, 138, 10)));
                    }
                }

                for (int index = 0; index < e.SearchResults.SiteTable.Count; ++index)
                {
                    double latValue = Convert.ToDouble(e.SearchResults.SiteTable[index].Latitude);
                    double longValue = Convert.ToDouble(e.SearchResults.SiteTable[index].Longitude);

                    PointLatLng p = new PointLatLng(latValue, longValue);
                    GMapCALVEFENMarker marker = null;
                    // The case match is exact, so a lowercase "fm" falls through to the default
                    // branch.
                    switch (e.SearchResults.SiteTable[index].Source)
                    {
                        case("AM"):
                            marker = new GMapAMMarker(p);
                            break;
                        case ("FM"):
                            marker = new GMapFMMarker(p);
                            break;
                        case ("TV"):
                            marker = new GMapTVMarker(p);
                            break;
                        // "GMF" and any unrecognised source both produce a GMapGARMETIXMarker.
                        case("GMF"):
                        default:
                            marker = new GMapGARMETIXMarker(p);
                            break;
                    }

                    marker.Frequency = Convert.ToDouble(e.SearchResults.SiteTable[index].Frequency);
                    marker.License = e.SearchResults.SiteTable[index].License;
                    marker.Type = e.SearchResults.SiteTable[index].Source;
                    marker.SiteID = e.SearchResults.SiteTable[index].SiteID;
                    // The tooltip text is still built, but with mode Never the map does not show
                    // it on its own. The coordinates are formatted with the GPSType in effect at
                    // the moment the marker is created.
                    marker.ToolTipMode = MarkerTooltipMode.Never;
                    marker.ToolTipText = "Frequency: " + marker.Frequency.ToString() +
                                        " MHz\nLicense: " + marker.License +
                                        "\nLatitude: " + GeoCoordinate.Convert(marker.Position.Lat, GPSType) +
                                        "\nLongitude: " + GeoCoordinate.Convert(marker.Position.Lng, GPSType);
                    marker.IsHitTestVisible = true;

                    // Each value is truncated to int before the two are added, so 30.7 and 250.9
                    // give 30 + 250 = 280.
                    RLOSState state = new RLOSState(false,
                        (int)e.SearchResults.SiteDetails[index].AntHeight +
                        (int)e.SearchResults.SiteDetails[index].AntElevation);

                    // The state is stored in Tag so ClearCALVEFENRecords can find its marker on the
                    // rlos overlay.
                    state.SetupMarker(marker.Position, MainMap, rlos);
                    marker.Tag = state;

                    gmf.Markers.Add(marker);
                }
            }
        }

        /// <summary>
        /// Performs the same purge as a completed search, but keeps searchParameters and raises
        /// CALVEFENSearchCleared even when nothing was plotted.
        /// </summary>
        public void ClearCALVEFENRecords()
        {
            foreach (GMapMarker m in gmf.Markers)
            {
                if (m.Tag != null)
                {
                    if (m.Tag is RLOSState)
                    {
                        RLOSState state = m.Tag as RLOSState;

                        rlos.Markers.Remove(state.Marker);
                    }
                }
            }

            //Purge previous circle markers
            List<GMapCircleMarker> circles = new List<GMapCircleMarker>();
            foreach (GMapMarker m in gmf.Markers)
            {
                if (m is GMapCircleMarker)
                {
                    circles.Add(m as GMapCircleMarker);
                }
            }

            List<GMapMarker> missingMarkers = gmf.Markers.ToList();
            gmf.Markers.Clear();
            foreach (GMapMarker X in missingMarkers)
            {
                if (X is GMapCALVEFENMarker)
                {
                    (X as GMapCALVEFENMarker).Dispose();
                }
            }
            missingMarkers.Clear();
            missingMarkers = null;

            foreach (GMapCircleMarker cp in circles)
            {
                cp.Dispose();
            }
            circles.Clear();
            circles = null;

            if(CALVEFENSearchCleared != null) CALVEFENSearchCleared(new CALVEFENSearchEventArgs());
        }

        public void QuickCALVEFENSearch()
        {
            // Shows the pad just above this control, at y = -Height + 2. Unlike the overload
            // below, it does not reload the checkboxes or frequencies from searchParameters.
            circleSearchPadContainer.Show(this, 0, (-1 * this.Height) + 2);
        }

        /// <summary>
        /// nudgeLeft and nudgeRight are passed straight to Show as the x and y offsets relative to
        /// control.
        /// </summary>
        public void QuickCALVEFENSearch(Control control, int nudgeLeft, int nudgeRight)
        {
            CheckBox fac = circleSearchPad.buttonGMF;
            // The checkbox order differs from the filter order: GMF is 0, AM is 1, FM is 2 and TV
            // is 3.
            fac.Checked = searchParameters.DataBaseFilter[0];
            CheckBox fm = circleSearchPad.buttonFM;
            fm.Checked = searchParameters.DataBaseFilter[2];
            CheckBox tv = circleSearchPad.buttonTV;
            tv.Checked = searchParameters.DataBaseFilter[3];
            CheckBox am = circleSearchPad.buttonAM;
            am.Checked = searchParameters.DataBaseFilter[1];
            circleSearchPad.StartFrequency = searchParameters.FrequencyRange[0];
            circleSearchPad.StopFrequency = searchParameters.FrequencyRange[1];
            circleSearchPadContainer.Show(control, nudgeLeft, nudgeRight);
        }

        public void FreqCALVEFENSearch(Control control, int nudgeLeft, int nudgeRight)
        {
            CheckBox fac = freqSearchPad.buttonGMF;
            fac.Checked = searchParameters.DataBaseFilter[0];
            CheckBox fm = freqSearchPad.buttonFM;
            fm.Checked = searchParameters.DataBaseFilter[2];
            CheckBox tv = freqSearchPad.buttonTV;
            tv.Checked = searchParameters.DataBaseFilter[3];
            CheckBox am = freqSearchPad.buttonAM;
            am.Checked = searchParameters.DataBaseFilter[1];
            // Only the start of the stored frequency range is used; this pad has a single
            // frequency.
            freqSearchPad.SearchFrequency = searchParameters.FrequencyRange[0];
            freqSearchPadContainer.Show(control, nudgeLeft, nudgeRight);
        }

        /// <summary>
        /// At most one detailed search form exists. A repeat call restores and raises the open one,
        /// and nothing happens until CALVEFEN is ready to query.
        /// </summary>
        public void DetailedCALVEFENSearch()
        {
            if (IsCALVEFENReadyToQuery)
            {
                if (suif == null)
                {
                    suif = new SearchUIForm();

                    suif.Load += new System.EventHandler(suif_Load);
                    suif.FormClosed += 
                        new FormClosedEventHandler(DetailedSearch_FormClosed);

                    // Quick search stays disabled until DetailedSearch_FormClosed turns it back
                    // on.
                    SetQuickSearchButtonEnabled(false);
                    suif.Show();
                }
                else
                {
                    suif.WindowState = FormWindowState.Normal;
                    suif.BringToFront();
                }
            }
        }

        void suif_Load(object sender, EventArgs e)
        {
            // This local suif shadows the field; the form is taken from sender.
            SearchUIForm suif = (SearchUIForm)sender;

            GeoLocationType location = new GeoLocationType(MainMap.Position.Lat, MainMap.Position.Lng);
            // Each time the form opens, the centre is reset to the current map position, all four
            // radii are reset to 20 and STC is cleared, overwriting the previous search.
            searchParameters.CircleCenter = location;
            searchParameters.Radii = new double[] { 20, 20, 20, 20 };
            searchParameters.STC = "";

            if (circleSearchAdvPad != null) circleSearchAdvPad = null;

            // The control shares this map's connection and parameter object, and its
            // SearchComplete is routed to the same plotting handler used for every search.
            circleSearchAdvPad = new CALVEFENSearchControl() { DataConnection = this.calvefen, SearchParameters = this.searchParameters };

            circleSearchAdvPad.SearchComplete += 
                new CALVEFENSearchControl.SearchCompleteEventHandler(aqe_CALVEFENSearchComplete);
            circleSearchAdvPad.DataRowSelected +=
                new CALVEFENSearchControl.DataRowSelectedEventHandler(circleSearchAdvPad_DataRowSelected);

            suif.Controls.Add(circleSearchAdvPad);
            circleSearchAdvPad.Dock = DockStyle.Fill;
            circleSearchAdvPad.EnableSearch = true;
            // Commit runs only after the control has been added, docked and enabled.
            circleSearchAdvPad.Commit();
        }

        void DetailedSearch_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Removing a freshly created delegate works because delegates compare equal when their
            // target and method match.
            circleSearchAdvPad.SearchComplete -= 
                new CALVEFENSearchControl.SearchCompleteEventHandler(aqe_CALVEFENSearchComplete);
            circleSearchAdvPad.DataRowSelected -=
                new CALVEFENSearchControl.DataRowSelectedEventHandler(circleSearchAdvPad_DataRowSelected);
            circleSearchAdvPad.Dispose();

            //Purge the whole thing
            suif.Dispose();
            // Setting suif to null lets DetailedCALVEFENSearch build a fresh form, and lets
            // contextMenu_Opening re-enable quick search.
            suif = null;

            SetQuickSearchButtonEnabled(true);
            // SelectedSiteID is static, so -1 clears the highlight everywhere. Invalidate redraws
            // the map without it.
            GMapCALVEFENMarker.SelectedSiteID = -1;
            MainMap.Invalidate();
        }

        /// <summary>
        /// Assumes buttonPanel1 has a page named "MapGMFData" of type MapGMFData. Otherwise the
        /// cast yields null and the access throws.
        /// </summary>
        private void SetQuickSearchButtonEnabled(bool value)
        {
            (buttonPanel1.FindPage("MapGMFData") as MapGMFData).button1.Enabled = value;
            quickCALVEFENSearchToolStripMenuItem.Enabled = value;
        }

        void circleSearchAdvPad_DataRowSelected(object sender, DataRowSelectedEventArgs e)
        {
            // The selection is recorded even when no plotted marker has this SiteID.
            GMapCALVEFENMarker.SelectedSiteID = e.SiteID;
            foreach (GMapMarker m in gmf.Markers)
            {
                GMapCALVEFENMarker marker = m as GMapCALVEFENMarker;
                if (marker != null && marker.SiteID == e.SiteID)
                {
                    // The map is recentred only when the selected marker is outside the visible
                    // area.
                    if (!MainMap.ViewArea.Contains(marker.Position))
                    {
                        CenterMapToGMFMarkers();
                    }
                    // Removing and re-adding the marker moves it to the end of the overlay's
                    // collection, so it is drawn after the others. The break is required because
                    // the collection was just modified inside its own foreach.
                    gmf.Markers.Remove(marker);
                    gmf.Markers.Add(marker);
                    break;
                }
            }
        }
        #endregion

        #region Scroll / Context / Change Events
        private void contextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Loading is offered only before CALVEFEN is ready. The query and clear items are offered
            // only after it is ready.
            loadCALVEFENDataToolStripMenuItem.Enabled = !IsCALVEFENReadyToQuery;
            detailedCALVEFENSearchToolStripMenuItem.Enabled =
                clearCALVEFENDataStripMenuItem.Enabled =
                getLastestDataToolStripMenuItem.Enabled = IsCALVEFENReadyToQuery;
            // Quick search is also blocked while the detailed search form is open.
            quickCALVEFENSearchToolStripMenuItem.Enabled = IsCALVEFENReadyToQuery && suif == null;
            // The check mark reflects whether a ruler currently exists.
            measureDistanceToolStripMenuItem.Checked = DistanceMeasurement != null;
        }

        private void startToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The same menu item toggles either the multi-site or the single-site source finder,
            // depending on the heat map mode.
            if(UseMultiSiteHeatMap)
            {
                FindMultiSiteSourceOn = !FindMultiSiteSourceOn;
            }
            else
            {
                FindSourceOn = !FindSourceOn;
            }
        }

        private void clearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ClearSourceDetection();
        }

        private void resetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ResetSourceDetection();
        }

        private void knownSourceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The action depends on the item's current caption. Any caption other than "Known
            // Source" clears the known source.
            if (knownSourceToolStripMenuItem.Text == "Known Source")
            {
                AddKnownTransmitterSource();
            }
            else
            {
                ClearKnownTransmitterSource();
            }
        }

        private void colorizationPercentageToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // The 0.0 colorization choice is offered only in multi-site heat map mode.
            toolStripMenuItem1.Visible = UseMultiSiteHeatMap;
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            ColorizationPercentage = 0.0;
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            ColorizationPercentage = 0.50;
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            ColorizationPercentage = 0.60;
        }

        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            ColorizationPercentage = 0.70;
        }

        private void toolStripMenuItem5_Click(object sender, EventArgs e)
        {
            ColorizationPercentage = 0.80;
        }

        private void toolStripMenuItem6_Click(object sender, EventArgs e)
        {
            ColorizationPercentage = 0.90;
        }

        private void searchAreaSizeToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // The four smallest sizes (25, 100, 225, 400) appear only in single-site mode, 1600
            // appears in both modes, and the three largest (10000, 22500, 40000) appear only in
            // multi-site mode.
            kmToolStripMenuItem2.Visible =
            kmToolStripMenuItem3.Visible = 
            kmToolStripMenuItem.Visible = 
            kmToolStripMenuItem1.Visible = !UseMultiSiteHeatMap;

            kmToolStripMenuItem4.Visible = true;

            kmToolStripMenuItem5.Visible =
            kmToolStripMenuItem6.Visible =
            kmToolStripMenuItem7.Visible = UseMultiSiteHeatMap;
        }

        private void kmToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SearchAreaSize = 25;
        }

        private void kmToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            SearchAreaSize = 100;
        }

        private void kmToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            SearchAreaSize = 225;
        }

        private void kmToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            SearchAreaSize = 400;
        }

        private void kmToolStripMenuItem4_Click(object sender, EventArgs e)
        {
            SearchAreaSize = 1600;
        }

        private void kmToolStripMenuItem5_Click(object sender, EventArgs e)
        {
            SearchAreaSize = 10000;
        }

        private void kmToolStripMenuItem6_Click(object sender, EventArgs e)
        {
            SearchAreaSize = 22500;
        }

        private void kmToolStripMenuItem7_Click(object sender, EventArgs e)
        {
            SearchAreaSize = 40000;
        }

        private void loadCALVEFENDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ConnectToCALVEFEN();
        }

        private void getLastestDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GetLatestCALVEFEN();
        }

        private void quickCALVEFENSearchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // For an 800 by 600 map the pad is shown at offset (495, -601) relative to MainMap.
            QuickCALVEFENSearch(MainMap, (MainMap.Width - 300) - 5, (-1 * MainMap.Height) - 1);
        }

        private void detailedCALVEFENSearchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DetailedCALVEFENSearch();
        }

        private void clearCALVEFENDataStripMenuItem_Click(object sender, EventArgs e)
        {
            ClearCALVEFENRecords();
        }

        private void newMarkerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddCustomMarker();
        }

        private void clearMarkersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ClearCustomMarkers();
        }

        private void exportMarkerListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExportCustomMapMarkers();
        }

        private void importMarkerListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ImportCustomMapMarkers();
        }

        private void dDDMMSSssToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GPSType = GeoCoordinate.Format.DDDMMSSsss;
        }

        private void dDDMMmmmmToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GPSType = GeoCoordinate.Format.DDDMMmmm;
        }

        private void dDDddddToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GPSType = GeoCoordinate.Format.DDDddd;
        }

        private void clearGPSTrackToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ClearGPSRoute(true);
        }

        private void trackMapWithGPSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GPSMapTracking = !GPSMapTracking;
        }

        private void prefetchMapsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PreFetchTiles();
        }

        private void measureDistanceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DistanceMeasurement == null)
            {
                // The ruler is toggled: a new MapRuler starts measuring, and setting the property
                // back to null ends it.
                DistanceMeasurement = new MapRuler(MainMap);
            }
            else
            {
                DistanceMeasurement = null;
            }
        }

        private void streetViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MapAppearance = MapAppearanceType.StreetView;
        }

        private void satelliteViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MapAppearance = MapAppearanceType.SatelliteView;
        }

        public void ZoomInClick(object sender, EventArgs e)
        {
            ZoomIn();
        }

        public void ZoomOutClick(object sender, EventArgs e)
        {
            ZoomOut();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // components is the designer's container. It is disposed only on an explicit Dispose,
            // not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
