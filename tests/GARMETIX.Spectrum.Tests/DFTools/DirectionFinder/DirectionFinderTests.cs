/*
 * Exercises the direction-finding controls and helpers through their public members and, where
 * needed, through private fields and methods reached by reflection. Tests push data into the
 * static hubs (DirectionFinderControl.HardwareInterface and GPSInterface) or into map nodes, then
 * read back what the compass, map, heat map and markers hold. The helpers work together as
 * follows: Private reads a hidden field, All walks a control tree, Shown hosts a control in a
 * visible form, and AnswerNextFileDialog drives a modal file dialog from a timer. Every test
 * disposes the forms, maps and nodes it made in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GARMETIX.Spectrum.CALVEFENDataSearch.Base;
using GARMETIX.Spectrum.DFTools.AllInOne.Mk4GARMETIX;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Classes;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Controls;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Markers;
using GARMETIX.Spectrum.DFTools.GPS;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.IQSpectrum;
using GMap.NET;
using Xunit;

namespace GARMETIX.Spectrum.Tests.DFTools.DirectionFinder
{
    /// <summary>
    /// One class: the DF hub (DirectionFinderControl.HardwareInterface) and GPSInterface are
    /// static, so these tests must not run at the same time.
    /// </summary>
    public class DirectionFinderTests
    {
        /// <summary>
        /// Reads a non-public instance field by name and casts it to T. Only fields declared on the
        /// runtime type itself are found, because reflection does not return a base class's private
        /// fields. A wrong name makes GetField return null, so GetValue throws, and a wrong T
        /// throws InvalidCastException.
        /// </summary>
        private static T Private<T>(object o, string field)
        {
            return (T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>
        /// Lazily yields every descendant of parent, but not parent itself, in depth-first
        /// pre-order: each child comes before its own children. For example, a form holding a panel
        /// with a button yields the panel, then the button.
        /// </summary>
        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in All(c))
                    yield return d;
            }
        }

        /// <summary>
        /// Answers the next file dialog as a user would: picks the file type (when given), types
        /// the path and presses the button.
        /// </summary>
        private static void AnswerNextFileDialog(string path, int? fileType, string button)
        {
            // This is a WinForms timer, so its ticks run on the UI thread through the message
            // loop. The modal dialog pumps that loop while it is open. The timer must therefore be
            // started before the call that shows the dialog, because that call blocks until the
            // dialog closes.
            var timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                // Waits (tick by tick) until the file dialog with that button is open.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => All(f).OfType<Button>().Any(b => b.Text == button));
                // Returning without stopping keeps the poll going every 300 ms. LastOrDefault
                // takes the latest matching form in OpenForms when several have such a button.
                if (dialog == null)
                    return;
                timer.Stop();
                // The exact type test leaves out ComboBox subclasses. Of the boxes found, the
                // fixed-list one takes the file type index and the editable one takes the path.
                var boxes = All(dialog).Where(c => c.GetType() == typeof(ComboBox)).Cast<ComboBox>().ToList();
                // A null fileType leaves the dialog's current type as it is. The import calls
                // below pass null.
                if (fileType != null)
                    boxes.First(c => c.DropDownStyle == ComboBoxStyle.DropDownList).SelectedIndex = fileType.Value;
                boxes.First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = path;
                // The click on the button whose text matches stands in for the user's press, so
                // the calling code gets the typed path.
                All(dialog).OfType<Button>().First(b => b.Text == button).PerformClick();
            };
            timer.Start();
        }

        /// <summary>
        /// Showing the form creates the control's handle and makes it visible. The caller must
        /// dispose the returned control's form, as the compass test does through
        /// FindForm().Dispose().
        /// </summary>
        private static T Shown<T>(T control) where T : Control
        {
            var form = new Form();
            form.Controls.Add(control);
            form.Show();
            return control;
        }

        [Fact]
        public void CompassSettingReachesTheDriverAndFedBearingIsRelativePlusGpsHeading()
        {
            // Hosting the compass in a shown form lets its handle exist before the hardware hub is
            // driven.
            var compass = Shown(new DirectionFinderCompass());
            try
            {
                // The setters forward the values to the driver held by the static hub. The driver
                // keeps them in non-public properties, which the asserts read by reflection, while
                // the compass getters return the same values.
                compass.Frequency = 146.52;
                compass.RxAttenuation = true;
                DFHardware driver = DirectionFinderControl.HardwareInterface.HardwareHandle;
                PropertyInfo driverProp(string name) => typeof(DFHardware).GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic);
                Assert.Equal(146.52, (double)driverProp("Frequency").GetValue(driver));
                Assert.True((bool)driverProp("RxAttenuation").GetValue(driver));
                Assert.Equal(146.52, compass.Frequency);
                Assert.True(compass.RxAttenuation);

                // The fourth argument, 30, is the heading that makes the absolute bearing:
                // relative 40 plus heading 30 gives the 70 asserted below.
                GPSInterface.NewGPSPoint(40.0, -74.0, 0, 30.0, 20.0);
                // The compass takes its first reading as a placeholder (needle only).
                for (int i = 0; i < 2; i++)
                    DirectionFinderControl.HardwareInterface.ForceFeedData(new DFData
                    {
                        CenterFreq = 146.52, RelativeBearing = 40, Quality = 80, SignalLevel = 60,
                        ReceiverMode = "AM", IntegrationTime = "MS200", AntennaOrientation = "Normal"
                    }, false);
                // _df holds the compass's last processed reading. Bearing is 40 + 30 = 70 and
                // RelativeBearing stays at the fed 40, both compared to six decimals.
                var settings = Private<DFSettings>(compass, "_df");
                Assert.Equal(70, settings.Bearing, 6);
                Assert.Equal(40, settings.RelativeBearing, 6);
            }
            finally
            {
                compass.FindForm().Dispose();
            }
        }

        [Fact]
        public void BearingQualityPacksTwoValuesAndPassesSingleOnes()
        {
            // Packing puts the first value in the upper digits: 87 * 10000 + 42 = 870042. Each
            // resolver then takes back its own half.
            int packed = BearingQualityResolver.BuildComplexQuality(87, 42);
            Assert.Equal(870042, packed);
            Assert.Equal(87, BearingQualityResolver.ResolveNormalQuality(packed));
            Assert.Equal(42, BearingQualityResolver.ResolveUniqueQuality(packed));
            // Out of range: only the normal value; 1000 or less is a plain quality.
            Assert.Equal(87, BearingQualityResolver.BuildComplexQuality(87, 101));
            // 95 is not above 1000, so both resolvers return it unchanged as a plain quality.
            Assert.Equal(95, BearingQualityResolver.ResolveNormalQuality(95));
            Assert.Equal(95, BearingQualityResolver.ResolveUniqueQuality(95));
        }

        [Fact]
        public void GeoCoordinateFormats()
        {
            // DDDddd formats with the current culture, so the expected text is built the same way.
            // The other formats swap comma decimal separators for points, so the asserts hold
            // under any culture.
            Assert.Equal(40.5.ToString("000.000000"), GeoCoordinate.Convert(40.5, GeoCoordinate.Format.DDDddd));
            Assert.Equal("-073° 30.0000'", GeoCoordinate.Convert(-73.5, GeoCoordinate.Format.DDDMMmmm).Replace(',', '.'));
            // 40.51 keeps 40 degrees, 0.51 * 60 = 30.6 gives 30 minutes, and 0.6 * 60 = 36 gives
            // the seconds. Likewise, -73.5 above gives 0.5 * 60 = 30 minutes.
            Assert.Equal("040° 30' 36.00\"", GeoCoordinate.Convert(40.51, GeoCoordinate.Format.DDDMMSSsss).Replace(',', '.'));
            // Between 0 and -1 the degrees are 0: the minus sign still shows.
            Assert.Equal("-000° 22.7416'", GeoCoordinate.Convert(-0.379026, GeoCoordinate.Format.DDDMMmmm).Replace(',', '.'));
            // 0.666046 * 60 = 39.96276 gives 39 minutes, and 0.96276 * 60 = 57.7656 rounds to
            // 57.77 seconds. In the line above, 0.379026 * 60 = 22.74156 rounds to 22.7416
            // minutes.
            Assert.Equal("-000° 39' 57.77\"", GeoCoordinate.Convert(-0.666046, GeoCoordinate.Format.DDDMMSSsss).Replace(',', '.'));
        }

        [Fact]
        public void Mk4ToneFiltersPassTheirToneAndDampTheOther()
        {
            // The first argument matches the 16000 samples per second of the generated tones. ProX
            // should pass the 200 Hz tone and ProY the 133.333334 Hz one.
            var filters = new Filters(16000, 133.333334, 200.0);
            // Reset clears the filter's history, so one measurement does not leak into the next.
            // The RMS is taken only over samples after the first 8000, so the filter's start-up
            // transient is left out.
            double Rms(MathNet.Filtering.FIR.OnlineFirFilter f, double hz)
            {
                f.Reset();
                double[] y = f.ProcessSamples(GenerateSignal.ToneSampling(1.0, hz, 16000, 16000, 0, 0));
                return Math.Sqrt(y.Skip(8000).Average(v => v * v));
            }
            Assert.InRange(Rms(filters.ProX, 200.0), 0.9, 1.1);
            Assert.InRange(Rms(filters.ProY, 133.333334), 0.9, 1.1);
            Assert.True(Rms(filters.ProX, 133.333334) < 0.01);
            Assert.True(Rms(filters.ProY, 200.0) < 0.01);
        }

        [Fact]
        public void DestinationAlongBearingFollowsTheGreatCircle()
        {
            // The map is used without being shown; only its geodesic calculation is tested.
            var map = new DirectionFinderMap();
            try
            {
                // One degree of arc on a 6371 km sphere is 111.19493 km.
                PointLatLng east = map.GetDestinationAlongBearing(new PointLatLng(0, 0), 90, 111.19493);
                Assert.Equal(0, east.Lat, 6);
                Assert.Equal(1, east.Lng, 5);
                // A meridian is a great circle, so going due north one degree of arc from 40°
                // lands on 41° and leaves the longitude at -74.
                PointLatLng north = map.GetDestinationAlongBearing(new PointLatLng(40, -74), 0, 111.19493);
                Assert.Equal(41, north.Lat, 5);
                Assert.Equal(-74, north.Lng, 6);
                // Across the antimeridian the longitude wraps to -180..180.
                Assert.Equal(-179.5, map.GetDestinationAlongBearing(new PointLatLng(0, 179.5), 90, 111.19493).Lng, 5);
            }
            finally
            {
                map.Dispose();
            }
        }

        [Fact]
        public void CrossingNodeBearingsPeakTheMultisiteHeatMap()
        {
            // MapPosition is the centre that the search area and heat map are laid around.
            var map = new DirectionFinderMap { MapPosition = new PointLatLng(40.0, -74.0) };
            var nodes = new List<NodeMapInterface>();
            try
            {
                // The search area size and the detection reset come before multi-site finding is
                // switched on.
                map.SearchAreaSize = 400;
                map.ResetSourceDetection();
                map.FindMultiSiteSourceOn = true;
                // Two nodes 5 km west and 5 km south of the centre, looking east and north: their
                // lines cross at the centre of the heat map.
                var west = new NodeMapInterface(map);
                var south = new NodeMapInterface(map);
                nodes.Add(west);
                nodes.Add(south);
                // Bearing 270 puts w 5 km due west of the centre and bearing 180 puts s 5 km due
                // south.
                PointLatLng w = map.GetDestinationAlongBearing(map.MapPosition, 270, 5), s = map.GetDestinationAlongBearing(map.MapPosition, 180, 5);
                west.GPSPointAdded(new GPSData(w.Lat, w.Lng, 0, 0, 0));
                south.GPSPointAdded(new GPSData(s.Lat, s.Lng, 0, 0, 0));
                west.DFDataAdded(new DFData { RelativeBearing = 90, SignalLevel = 50 });
                south.DFDataAdded(new DFData { RelativeBearing = 0, SignalLevel = 50 });

                // mHM is the map's private multi-site heat map. Its centre pixel must have some
                // alpha where the two lines cross, while a pixel a tenth of the way in from the
                // corner stays fully transparent.
                Bitmap heat = Private<MultisiteHeatMap>(map, "mHM").Plot();
                Assert.NotEqual(0, heat.GetPixel(heat.Width / 2, heat.Height / 2).A);
                Assert.Equal(0, heat.GetPixel(heat.Width / 10, heat.Height / 10).A);
            }
            finally
            {
                // The nodes are disposed before the map they were attached to.
                nodes.ForEach(n => n.Dispose());
                map.Dispose();
            }
        }

        [Fact]
        public void FedGpsPointsMoveTheVehicleMarkerAndLengthenItsTrail()
        {
            var map = new DirectionFinderMap();
            try
            {
                // The two fixes sit 0.001° of latitude apart. The marker follows the last one, and
                // the route keeps both in the order fed.
                GPSInterface.NewGPSPoint(40.0, -74.0, 0, 90.0, 20.0);
                GPSInterface.NewGPSPoint(40.001, -74.0, 0, 95.0, 20.0);
                Assert.Equal(new PointLatLng(40.001, -74.0), map.GPSPosition);
                var trail = Private<GMap.NET.WindowsForms.GMapRoute>(map, "GPSroute");
                Assert.Equal(new[] { new PointLatLng(40.0, -74.0), new PointLatLng(40.001, -74.0) }, trail.Points);
                // The trail reference taken above is the same route object, so clearing with true
                // empties it in place and also clears HasGPS.
                map.ClearGPSRoute(true);
                Assert.False(map.HasGPS);
                Assert.Empty(trail.Points);
            }
            finally
            {
                map.Dispose();
            }
        }

        [Fact]
        public void NodeDrivingDueNorthMovesItsMarkerAndLengthensItsTrail()
        {
            var map = new DirectionFinderMap();
            // The node is built on the map and disposed before it in finally.
            var node = new NodeMapInterface(map);
            try
            {
                // The second fix is 0.001° further north, so the node's marker moves there and its
                // route gains a second point.
                node.GPSPointAdded(new GPSData(40.0, -74.0, 0, 0, 0));
                node.GPSPointAdded(new GPSData(40.001, -74.0, 0, 0, 0));
                Assert.Equal(new PointLatLng(40.001, -74.0), node.Marker.Position);
                Assert.Equal(new[] { new PointLatLng(40.0, -74.0), new PointLatLng(40.001, -74.0) },
                    Private<GMap.NET.WindowsForms.GMapRoute>(node, "GPSroute").Points);
            }
            finally
            {
                node.Dispose();
                map.Dispose();
            }
        }

        [Fact]
        public void RecordsSearchResultBecomesMarkers()
        {
            var map = new DirectionFinderMap();
            try
            {
                var data = new CALVEFENDataSet();
                data.SiteTable.AddSiteTableRow(7, false, 0, false, "AM", 1m, 10m, "LIC-AM", 1.07m, "", 40.1m, -74.1m, "Town", "NJ", 0);
                data.SiteTable.AddSiteTableRow(8, false, 0, false, "FM", 2m, 20m, "LIC-FM", 98.5m, "", 40.2m, -74.2m, "Town", "NJ", 0);
                data.SiteDetails.AddSiteDetailsRow(30m, 10m, DateTime.Today, 0, 0, "W1AA", 0, 0, 0, 0);
                data.SiteDetails.AddSiteDetailsRow(100m, 5m, DateTime.Today, 0, 0, "W1AB", 0, 0, 0, 0);
                var parameters = new CALVEFENSearchParameters { CircleCenter = new GeoLocationLib.GeoLocationType(40.0, -74.0) };
                // The completion handler is private. It is invoked by reflection with a null
                // sender, as if a search had just finished.
                MethodInfo searchComplete = typeof(DirectionFinderMap).GetMethod("aqe_CALVEFENSearchComplete", BindingFlags.Instance | BindingFlags.NonPublic);
                searchComplete.Invoke(map, new object[] { null, new CALVEFENSearchCompleteEventArgs(0, parameters, data) });

                // Ordering by SiteID puts site 7 (AM) before site 8 (FM), which is what the two
                // type checks rely on.
                var sites = map.GMFMarkers.OfType<GMapCALVEFENMarker>().OrderBy(m => m.SiteID).ToList();
                Assert.IsType<GMapAMMarker>(sites[0]);
                Assert.IsType<GMapFMMarker>(sites[1]);
                Assert.Equal(new PointLatLng(40.2, -74.2), sites[1].Position);
                Assert.Equal(98.5, sites[1].Frequency);
                Assert.Equal(105, ((RLOSState)sites[1].Tag).Height);
                // Both sites together leave four circle markers on the map.
                Assert.Equal(4, map.GMFMarkers.OfType<GMapCircleMarker>().Count());
                // A second search replaces the radio horizon circles of the first.
                searchComplete.Invoke(map, new object[] { null, new CALVEFENSearchCompleteEventArgs(0, parameters, data) });
                // After the repeat search, the rlos overlay holds two markers rather than
                // accumulating more.
                Assert.Equal(2, Private<GMap.NET.WindowsForms.GMapOverlay>(map, "rlos").Markers.Count);
                // Clearing the records removes every marker from GMFMarkers, circles included.
                map.ClearCALVEFENRecords();
                Assert.Empty(map.GMFMarkers);
            }
            finally
            {
                map.Dispose();
            }
        }
        [Fact]
        public void CustomMarkersExportedAsCsvAndKmlReadBack()
        {
            // A unique folder per run keeps files from colliding. It is deleted recursively in
            // finally.
            string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "df-markers-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(dir);
            var map = new DirectionFinderMap { MapPosition = new PointLatLng(40.5, -74.25) };
            try
            {
                // The new marker is placed at MapPosition, which is why the CSV round trip below
                // expects 40.5, -74.25.
                map.AddCustomMarker();
                GMapCustomMarker tower = map.CustomMarkers.Single();
                tower.IdentBox.Text = "Tower";
                tower.BearingBox.Text = "45";
                tower.FanOutBox.Text = "20";
                tower.CommentsBox.Text = "north side, by the gate";
                // The antenna height is given as text and comes back as the number 100 in the
                // imported marker's RLOSState tag.
                tower.AntHeight = "100";

                // The answer is armed before each export, because the export shows a modal Save
                // dialog. Type index 0 goes with the .csv path and index 1 with the .kml path.
                AnswerNextFileDialog(System.IO.Path.Combine(dir, "m.csv"), 0, "Save");
                map.ExportCustomMapMarkers();
                AnswerNextFileDialog(System.IO.Path.Combine(dir, "m.kml"), 1, "Save");
                map.ExportCustomMapMarkers();
                // Clearing first proves that the import recreates the marker rather than finding
                // the old one.
                map.ClearCustomMarkers();
                Assert.Empty(map.CustomMarkers);

                // A null type keeps the Open dialog's own filter, and the path's extension picks
                // the file.
                AnswerNextFileDialog(System.IO.Path.Combine(dir, "m.csv"), null, "Open");
                map.ImportCustomMapMarkers();
                GMapCustomMarker back = map.CustomMarkers.Single();
                Assert.Equal(new PointLatLng(40.5, -74.25), back.Position);
                Assert.Equal(new[] { "Tower", "45", "20", "north side, by the gate" },
                    new[] { back.IdentBox.Text, back.BearingBox.Text, back.FanOutBox.Text, back.CommentsBox.Text });
                Assert.Equal(100, ((RLOSState)back.Tag).Height);

                AnswerNextFileDialog(System.IO.Path.Combine(dir, "m.kml"), null, "Open");
                // KML points land as GMapKMLPointMarker objects in the private kmlLayer overlay,
                // not in CustomMarkers. Their position is compared to nine decimals.
                map.ImportKMLMarkers();
                var point = Private<GMap.NET.WindowsForms.GMapOverlay>(map, "kmlLayer").Markers.OfType<GMapKMLPointMarker>().Single();
                Assert.Equal("Tower", point.IdentBox.Text);
                Assert.Equal(40.5, point.Position.Lat, 9);
                Assert.Equal(-74.25, point.Position.Lng, 9);
            }
            finally
            {
                map.Dispose();
                // The map is disposed before the folder is deleted.
                System.IO.Directory.Delete(dir, true);
            }
        }
    }
}
