/*
 * Each test writes a recording with default hardware objects through FileWriter into a new temp
 * file and loads it into a DataFileEngine. It then drives the engine's filter, playback or export
 * path and checks the results raised by its events. The asynchronous steps are awaited with wait
 * handles and time limits.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using ClosedXML.Excel;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
using GARMETIX.Spectrum.DFTools.DMM.Hardware;
using GARMETIX.Spectrum.DFTools.GPS;
using GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware;
using GARMETIX.Spectrum.Foxhunt.Core.FileInterface;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.Filter;
using GARMETIX.Spectrum.Foxhunt.Core.TestNode;
using Xunit;

namespace GARMETIX.Spectrum.Tests.FoxhuntCore
{
    public class EngineTests
    {
        /// <summary>
        /// A fixed start time, so every record's AddedTime is a known offset from it.
        /// </summary>
        private static readonly DateTime T0 = new DateTime(2024, 5, 1, 8, 2, 0);

        // Fixes at 0, 1, 2, 3 s (the one at 2 s standing still), each followed by a bearing 0.2 s later.
        private static DataFileEngine Recording(bool withSA)
        {
            // A unique temp file per call, so tests do not share recordings.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");
            var df = new DFHardware(); var rx = new RXHardware(); var sa = new SAHardware(); var dmm = new DMMHardware();
            var writer = new FileWriter();
            writer.Configure(df, rx, sa, dmm);
            writer.StartWriting(file);
            writer.StoreHardware(df, rx, sa, dmm);
            // The third fix's speed of 2 is the one standing still. Signal levels are 60, 70, 80
            // and 50 for bearings 0, 10, 20 and 30.
            int[] speeds = { 30, 30, 2, 30 }, levels = { 60, 70, 80, 50 };
            var fakeSA = new FakeSpectrumAnalyzer(146.52, .02, 0.00002, 0);
            for (int i = 0; i < 4; i++)
            {
                // Each fix moves 0.001° east along latitude 41.
                writer.AddGPSData(null, new GPSData(41.0, -73.5 + i / 1000.0, 100, 90, speeds[i]) { AddedTime = T0.AddSeconds(i) });
                writer.AddDFData(null, new DFData { AddedTime = T0.AddSeconds(i + 0.2), CenterFreq = 146.52, ReceiverMode = "FMN", IntegrationTime = "MS200",
                    AntennaOrientation = "Normal", RelativeBearing = 10 * i, Quality = 90, SignalLevel = levels[i] });
                if (withSA)
                {
                    SAData s = fakeSA.GetDataObject();
                    s.AddedTime = T0.AddSeconds(i + 0.5);
                    writer.AddSAData(null, s);
                }
            }
            writer.StopWriting();

            var engine = new DataFileEngine();
            engine.LoadFile(0, file);
            return engine;
        }

        [Fact]
        public void FilterEngine_KeepsBearingsTakenOnTheMoveThatPassTheQuery()
        {
            DataFileEngine engine = Recording(false);
            DataFileFilterEngineDefaultEventArgs defaults = null;
            FilterEngineEventArgs result = null;
            var loaded = new ManualResetEventSlim();
            engine.FilterEngine.FilterDefaultsDetermined += e => { defaults = e; loaded.Set(); };
            engine.FilterEngine.FilteredResultsUpdated += e => result = e;

            engine.FilterEngine.FilterLoad();
            Assert.True(loaded.Wait(10000));
            Assert.Equal(new[] { "146.52" }, defaults.Frequencies);
            Assert.True(defaults.FMN && !defaults.AM && defaults.Normal && !defaults.Inverted);

            // The 20° bearing follows the fix at speed 2 and the 30° bearing's level 50 is under
            // 55, so only 0° and 10° are kept.
            engine.FilterEngine.FilterRecords(new FilterEngineQuery("All Frequencies", false, false, true, false, true, false, 55, 100, 0, 100, true));
            Assert.Equal(new[] { 0.0, 10 }, result.FilteredRecords.Select(r => r.RelativeBearing));
            Assert.Equal(new[] { 0, 1 }, result.FilteredRecordIndices);
            Assert.Equal(3, result.FilteredSpeedRecordsCount);
            Assert.True(result.ExcludedFromSpeed);

            // A disabled record is left out when the query says so; an unchosen mode lets nothing pass.
            engine.DisabledDFIndices = new System.Collections.Generic.List<int> { 1 };
            // With record 1 disabled and the final flag set, only index 0 remains.
            engine.FilterEngine.FilterRecords(new FilterEngineQuery("146.52", false, false, true, false, true, false, 55, 100, 0, 100, true));
            Assert.Equal(new[] { 0 }, result.FilteredRecordIndices);
            engine.FilterEngine.FilterRecords(new FilterEngineQuery("All Frequencies", false, true, false, false, true, false, 0, 100, 0, 100, false));
            Assert.Empty(result.FilteredRecords);
        }

        [Fact]
        public void PlaybackPastTheThousandthFixSendsTheLastThousandRoutePoints()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");
            var df = new DFHardware(); var rx = new RXHardware(); var sa = new SAHardware(); var dmm = new DMMHardware();
            var writer = new FileWriter();
            writer.Configure(df, rx, sa, dmm);
            writer.StartWriting(file);
            writer.StoreHardware(df, rx, sa, dmm);
            for (int i = 0; i < 1002; i++)
                writer.AddGPSData(null, new GPSData(41.0, -73.5 + i / 100000.0, 100, 90, 30) { AddedTime = T0.AddSeconds(i) });
            writer.StopWriting();
            var engine = new DataFileEngine();
            engine.LoadFile(0, file);
            int routePoints = 0;
            // Only updates that carry a route are counted, so an update without one does not reset
            // the count.
            engine.DataReady += e => { if (e.DataRoute != null) routePoints = e.DataRoute.Count; };

            // Played to the time of the 1002nd fix, the update carries 1000 of the 1002 points.
            engine.PerformFullDataUpdate(T0.AddSeconds(1001), false, true);
            Assert.Equal(1000, routePoints);
        }

        [Fact]
        public void ExportData_WritesOneSheetPerSource()
        {
            // With SA records, so the SpectrumAnalyzer sheet has data.
            DataFileEngine engine = Recording(true);
            string xlsx = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xlsx");
            var done = new ManualResetEventSlim();
            engine.ExportCompleted += (s, e) => done.Set();

            engine.ExportData(true, true, true, true, true, xlsx);
            Assert.True(done.Wait(30000));

            using (var book = new XLWorkbook(xlsx))
            {
                // Sources without records (RX, DMM here) get no sheet.
                Assert.Equal(new[] { "DirectionFinder", "SpectrumAnalyzer", "GPS" }, book.Worksheets.Select(w => w.Name));
                // Row 2 is the first record under the header, and 60 is the first bearing's signal
                // level, so column 8 holds that level.
                Assert.Equal(60, book.Worksheet("DirectionFinder").Cell(2, 8).GetValue<int>());
                // A header row plus the four fixes.
                Assert.Equal(5, book.Worksheet("GPS").LastRowUsed().RowNumber());
            }
        }
    }
}
