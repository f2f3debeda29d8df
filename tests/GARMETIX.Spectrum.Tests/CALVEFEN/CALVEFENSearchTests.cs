/*
 * The fixture sets aside any local data folder and serves the test zip from an HttpListener on
 * loopback. It then connects once, and every test in the class shares that connection through
 * IClassFixture. Each test builds a query engine over the loaded data, commits it and blocks until
 * its completion event or a 10 s timeout. Dispose stops the server, deletes the downloaded data
 * and moves the saved folder back.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using GARMETIX.Spectrum.CALVEFENDataSearch.Base;
using GARMETIX.Spectrum.GeoLocationLib;
using Xunit;

namespace GARMETIX.Spectrum.Tests.CALVEFEN
{
    /// <summary>
    /// Serves CALVEFEN/Data/AAM.zip on the loopback address that the test App.config names
    /// (CALVEFENDataUrl, CALVEFENInternetCheckUrl) and connects once, as the map does. An existing
    /// data folder is set aside and put back afterwards.
    /// </summary>
    public class CALVEFENFixture : IDisposable
    {
        /// <summary>
        /// Ends in a separator because the connection takes it as FilePath and a test appends
        /// "TVAll.dat" to it directly.
        /// </summary>
        public static readonly string DataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + Path.DirectorySeparatorChar + "GARMETIX" + Path.DirectorySeparatorChar + "CALVEFEN Data" + Path.DirectorySeparatorChar;
        /// <summary>
        /// The trailing separator is trimmed so the suffix goes onto the folder name, giving a
        /// sibling folder "CALVEFEN Data.testbackup".
        /// </summary>
        private readonly string backup = DataPath.TrimEnd(Path.DirectorySeparatorChar) + ".testbackup";
        private readonly HttpListener listener = new HttpListener();
        public readonly CALVEFENDataConnection Connection = new CALVEFENDataConnection() { FilePath = DataPath };
        /// <summary>
        /// Stays null until the connection raises its complete event; the first test asserts that
        /// it was set.
        /// </summary>
        public CALVEFENDataConnection.CALVEFENDataConnectionCompleteArgs Completed;

        public CALVEFENFixture()
        {
            // The folder is moved before Connect, so the tests start without existing data;
            // Dispose moves it back.
            if (Directory.Exists(DataPath))
                Directory.Move(DataPath, backup);
            // Read from the test output directory, so the zip has to be copied there with the
            // build.
            byte[] zip = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CALVEFEN", "Data", "AAM.zip"));
            listener.Prefixes.Add("http://127.0.0.1:18731/");
            listener.Start();
            // A background thread, so a GetContext still blocked in it does not keep the test
            // process alive.
            new Thread(() => Serve(zip)) { IsBackground = true }.Start();
            // Subscribed before Connect so a completion raised while Connect runs is not missed.
            Connection.CALVEFENDataConnectionComplete += (s, e) => Completed = e;
            Connection.Connect();
        }

        private void Serve(byte[] zip)
        {
            try
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx = listener.GetContext();
                    // Any other path, such as the internet check, gets 204 and no body.
                    bool isZip = ctx.Request.Url.AbsolutePath == "/AAM.zip";
                    ctx.Response.StatusCode = isZip ? 200 : 204;
                    if (isZip)
                    {
                        // Dated one day back in RFC 1123 form ("R").
                        ctx.Response.AddHeader("Last-Modified", DateTime.UtcNow.AddDays(-1).ToString("R"));
                        ctx.Response.ContentLength64 = zip.Length;
                        // A HEAD request gets the status, date and length but no body.
                        if (ctx.Request.HttpMethod == "GET")
                            ctx.Response.OutputStream.Write(zip, 0, zip.Length);
                    }
                    ctx.Response.Close();
                }
            }
            catch (Exception) { }
        }

        public void Dispose()
        {
            // Closing the listener makes the blocked GetContext throw, which ends Serve through
            // its empty catch.
            listener.Close();
            if (Directory.Exists(DataPath))
                Directory.Delete(DataPath, true);
            if (Directory.Exists(backup))
                Directory.Move(backup, DataPath);
        }
    }

    public class CALVEFENSearchTests : IClassFixture<CALVEFENFixture>
    {
        private readonly CALVEFENFixture fixture;

        public CALVEFENSearchTests(CALVEFENFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Wraps the asynchronous query in a blocking call: the handler stores the event args and
        /// signals, and the assertion fails if nothing arrives within 10 s.
        /// </summary>
        private CALVEFENSearchCompleteEventArgs Search(CALVEFENSearchParameters sp)
        {
            CALVEFENSearchCompleteEventArgs result = null;
            ManualResetEvent done = new ManualResetEvent(false);
            CALVEFENQueryEngine engine = new CALVEFENQueryEngine(sp) { CALVEFENDatabase = fixture.Connection.CALVEFENData };
            engine.CALVEFENSearchComplete += (s, e) => { result = e; done.Set(); };
            engine.Commit();
            Assert.True(done.WaitOne(10000));
            return result;
        }

        private static CALVEFENSearchParameters Circle(double lat, double lon, double lo, double hi, string stc = "")
        {
            // The two frequency bounds are in MHz. With the default empty stc, the circle search
            // returns all four sources.
            return new CALVEFENSearchParameters(new GeoLocationType(lat, lon), new double[] { 20, 20, 20, 20 }, new bool[] { true, true, true, true }, new double[] { lo, hi }, stc);
        }

        [Fact]
        public void Connect_DownloadsZipAndLoadsAllFourTables()
        {
            Assert.NotNull(fixture.Completed);
            Assert.Empty(fixture.Completed.ErrorConditons);
            Assert.True(fixture.Connection.isLocalDatabaseLoaded);
            Assert.True(File.Exists(CALVEFENFixture.DataPath + "TVAll.dat"));
            // Sorted so the check does not depend on load order; GMF occurs twice, giving five
            // rows.
            Assert.Equal(new[] { "AM", "FM", "GMF", "GMF", "TV" }, fixture.Connection.CALVEFENData.Rows.Cast<System.Data.DataRow>().Select(r => (string)r["Source"]).OrderBy(s => s));
            CALVEFENDataSet.StatesRegionsRow va = fixture.Connection.RealData.StatesRegions.Single(r => r.State == "VA");
            Assert.Equal(new[] { "TESTVILLE" }, va.GetCitiesRows().Select(c => c.City));
            Assert.Equal(2, fixture.Connection.RealData.StatesRegions.Count);
        }

        [Fact]
        public void CircleSearch_FindsSitesInsideRadiusWithDistanceAndBearing()
        {
            CALVEFENSearchCompleteEventArgs e = Search(Circle(38.75, -77.0, 0.1, 2000));
            CALVEFENDataSet.SiteTableDataTable sites = e.SearchResults.SiteTable;
            // Results come back in this order, so sites[1] is AM and sites[2] is FM below.
            Assert.Equal(new[] { "GMF", "AM", "FM", "TV" }, sites.Select(r => r.Source));
            Assert.Equal(4, e.SearchResults.SiteDetails.Count);
            // FM sits half a minute of latitude due north, AM one minute of longitude due west.
            Assert.Equal(0.50m, (decimal)sites[2]["Distance"]);
            Assert.Equal(0m, (decimal)sites[2]["Bearing"]);
            // One minute of longitude at 38.75° is cos 38.75° ≈ 0.78 of the distance that one
            // minute of latitude gives, and half a minute of latitude gives 0.50.
            Assert.Equal(0.78m, (decimal)sites[1]["Distance"]);
            // Rounded because on the sphere the bearing to a point due west is not exactly 270.
            Assert.Equal(270m, Math.Round((decimal)sites[1]["Bearing"]));
            // The nearest site names the reported city and state.
            Assert.Equal("TESTVILLE", e.SearchParameters.City);
            Assert.Equal("VA", e.SearchParameters.State);
            Assert.Equal(new DateTime(2015, 6, 15), e.SearchResults.SiteDetails[1]["LicenseExpiration"]);
        }

        [Fact]
        public void FrequencyFilter_ComparesEveryTableInMHz()
        {
            // GMF 146520 with multiplier 1 is 146.52 MHz; AM 1010 kHz is 1.01 MHz.
            Assert.Equal(new[] { "GMF" }, Search(Circle(38.75, -77.0, 146.52, 146.52)).SearchResults.SiteTable.Select(r => r.Source));
            // A range of 0.5 to 1.7 MHz takes only the AM row at 1.01 MHz.
            CALVEFENDataSet.SiteTableDataTable am = Search(Circle(38.75, -77.0, 0.5, 1.7)).SearchResults.SiteTable;
            Assert.Equal(new[] { "AM" }, am.Select(r => r.Source));
            Assert.Equal(1.01m, am[0].Frequency);
        }

        [Fact]
        public void StcFilter_MatchesFmAndTvRowsToo()
        {
            Assert.Equal(new[] { "FM" }, Search(Circle(38.75, -77.0, 0.1, 2000, "FM1")).SearchResults.SiteTable.Select(r => r.Source));
        }

        [Fact]
        public void CityStateSearch_MatchesCityAndStateAndCentresOnHits()
        {
            CALVEFENSearchParameters sp = new CALVEFENSearchParameters("VA", "TESTVILLE", new double[] { 20, 20, 20, 20 }, new bool[] { true, true, true, true }, new double[] { 0.1, 2000 }, "");
            CALVEFENSearchCompleteEventArgs e = Search(sp);
            // AM lies inside the circle search but is missing here, so this search selects by city
            // and state, not by distance.
            Assert.Equal(new[] { "GMF", "FM", "TV" }, e.SearchResults.SiteTable.Select(r => r.Source));
            // Compared to 5 decimal places; 38.754167 is 38° 45.25' and -77.016667 is -77° 1'.
            Assert.Equal(38.754167, e.SearchParameters.CircleCenter.Latitude, 5);
            Assert.Equal(-77.016667, e.SearchParameters.CircleCenter.Longitude, 5);
        }

        [Fact]
        public void CircleSearch_NothingInRange_ReportsEmptyResult()
        {
            // (10, 10) is far from every site; City comes back as an empty string, not null.
            CALVEFENSearchCompleteEventArgs e = Search(Circle(10, 10, 0.1, 2000));
            Assert.Equal(0, e.SearchResults.SiteTable.Count);
            Assert.Equal("", e.SearchParameters.City);
        }
    }
}
