/*
 * Writes small recordings with FileWriter and plays them back through the single-file and
 * multi-site playback controllers. The checks cover event order, map drawing and chart colouring.
 * Each UI test first installs PumpContext, so that callbacks the playback workers post back run on
 * the test thread, and only while Pump loops. The test then loads a file, pumps until a loaded
 * flag or condition holds, and acts on the controller. Private fields are read or cleared by
 * reflection, so renaming those fields breaks these tests. Every test restores the runner's
 * context in finally, after closing its controller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Controls;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Hardware;
using GARMETIX.Spectrum.DFTools.DMM.Hardware;
using GARMETIX.Spectrum.DFTools.GPS;
using GARMETIX.Spectrum.DFTools.RadioReceiver.Hardware;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware;
using GARMETIX.Spectrum.Foxhunt.Core.FileInterface;
using GARMETIX.Spectrum.Foxhunt.Core.NetLibrary;
using GARMETIX.Spectrum.Foxhunt.Core.Playback;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.Audio;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.DataFile;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.GPS;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.MultiSite;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.StandAlone;
using GARMETIX.Spectrum.DFTools.DMM.Controls;
using GMap.NET;
using System.Reflection;
using ProtoBuf;
using Xunit;

namespace GARMETIX.Spectrum.Tests.FoxhuntCore
{
    public class PlaybackTests
    {
        /// <summary>
        /// Shared start time for the recordings and the requested load range. TwoNodeRecording
        /// writes its files two minutes after it.
        /// </summary>
        private static readonly DateTime T0 = new DateTime(2024, 5, 1, 8, 0, 0);

        // A recording of three DF bearings, each after a GPS fix on the move, and a last fix after them;
        // with rxLevels, a receiver level after each fix too.
        internal static void WriteRecording(string file, DateTime start, double bearing, bool rxLevels = false)
        {
            // The same four hardware instances go to Configure and StoreHardware, which are called
            // before any data is added.
            var df = new DFHardware(); var rx = new RXHardware(); var sa = new SAHardware(); var dmm = new DMMHardware();
            var writer = new FileWriter();
            writer.Configure(df, rx, sa, dmm);
            writer.StartWriting(file);
            writer.StoreHardware(df, rx, sa, dmm);
            for (int i = 0; i < 4; i++)
            {
                // Fix i is at start+i seconds, and latitude steps by 0.001: 41.0, 41.001, 41.002,
                // 41.003. The receiver level comes 0.1 s later and the bearing 0.2 s later, so
                // each bearing follows its fix.
                writer.AddGPSData(null, new GPSData(41.0 + i / 1000.0, -73.5, 100, 90, 30) { AddedTime = start.AddSeconds(i) });
                if (rxLevels)
                    writer.AddRXData(null, new RXData { AddedTime = start.AddSeconds(i + 0.1), Frequency = 146.52, DemodMode = "FM", Bandwidth = "kHz15", SignalMeter = 20 + 20 * i });
                // Only the first three fixes get a bearing, bearing+i, so a bearing of 100 gives
                // 100, 101 and 102. The SignalMeter values above are 20, 40, 60 and 80, four
                // distinct levels.
                if (i < 3)
                    writer.AddDFData(null, new DFData { AddedTime = start.AddSeconds(i + 0.2), CenterFreq = 146.52, ReceiverMode = "FMN", IntegrationTime = "MS200",
                    AntennaOrientation = "Normal", RelativeBearing = bearing + i, Quality = 90, SignalLevel = 60 + 10 * i });
            }
            writer.StopWriting();
        }

        // Mono sends a WinForms context's work to the thread that made the first one, in a test run
        // another test's; this context runs what the background workers post back on the thread
        // that pumps, in order, as the program's UI thread does.
        private class PumpContext : SynchronizationContext
        {
            /// <summary>
            /// Post can be called from any thread. It only enqueues, so nothing runs until Run is
            /// called on the pumping thread.
            /// </summary>
            private readonly System.Collections.Concurrent.ConcurrentQueue<Tuple<SendOrPostCallback, object>> posted = new System.Collections.Concurrent.ConcurrentQueue<Tuple<SendOrPostCallback, object>>();

            public override void Post(SendOrPostCallback d, object state)
            {
                posted.Enqueue(Tuple.Create(d, state));
            }

            public void Run()
            {
                // Drains in FIFO order on the calling thread, including callbacks that the running
                // ones enqueue.
                while (posted.TryDequeue(out Tuple<SendOrPostCallback, object> p))
                    p.Item1(p.Item2);
            }
        }

        /// <summary>
        /// Returns the context that was current so RestoreContext can put it back. Callers pair the
        /// two in try/finally.
        /// </summary>
        internal static SynchronizationContext UsePumpContext()
        {
            SynchronizationContext runner = SynchronizationContext.Current;
            // Controls made from here on leave it in place.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(new PumpContext());
            return runner;
        }

        // After the pump context: the runner's context back, and forms install their own again (with
        // none, later tests' background workers report to xunit's context, which waits for them to end).
        internal static void RestoreContext(SynchronizationContext runner)
        {
            // Re-enabled before the context is set back, so forms created later install their own
            // context again.
            WindowsFormsSynchronizationContext.AutoInstall = true;
            SynchronizationContext.SetSynchronizationContext(runner);
        }

        /// <summary>
        /// Checks done before each round, then runs queued callbacks, WinForms messages and a 10 ms
        /// sleep. On timeout it returns without failing, and the asserts that follow report the
        /// failure. Pump(() =&gt; false, n) simply pumps for n seconds.
        /// </summary>
        internal static void Pump(Func<bool> done, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end)
            {
                (SynchronizationContext.Current as PumpContext)?.Run();
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        // Two nodes' local recordings of the same hour, in the folder that multi-site playback reads.
        private static string TwoNodeRecording(out RecordingFileInfo rfi)
        {
            // Unique temp folder. The trailing separator lets file names be appended by plain
            // concatenation.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            rfi = new RecordingFileInfo
            {
                UserInfo = new UserInformation { LastName = "Doe" },
                RecordingInfo = new RecordingInformation { StartTime = T0, Duration = TimeSpan.FromHours(1), ChunkTimeInHours = 1 }
            };
            rfi.NodeDetails.Add(new NodeDetail { Description = "North" });
            rfi.NodeDetails.Add(new NodeDetail { Description = "South" });
            // Uses the third element of the first entry that the host details build for this hour,
            // so the file names match what playback looks for.
            string chunk = new NetConnectionHostDetails { UserInfo = rfi.UserInfo, RecordingInfo = rfi.RecordingInfo }.GetAllFileNames()[0].Item3;
            for (int node = 0; node < 2; node++)
            {
                // Node 0 starts at T0+2 min with bearings 0, 1, 2, and node 1 starts 0.5 s later
                // with 100, 101, 102, so their records interleave in time.
                WriteRecording(dir + "Node" + node + "_" + chunk, T0.AddMinutes(2).AddSeconds(node * 0.5), 100 * node);
                // Each node's protobuf file list names the single chunk.
                using (FileStream fs = File.Create(dir + "Node" + node + "_FileInformation.ffi"))
                    Serializer.Serialize(fs, new FtpFileInfo { Files = { new FtpFile { Name = chunk, Size = 1 } } });
            }
            return dir;
        }

        [Fact]
        public void M_PlaybackController_PlaysTwoNodesLocalFilesInTimeOrder()
        {
            string dir = TwoNodeRecording(out RecordingFileInfo rfi);
            SynchronizationContext runner = UsePumpContext();
            var controller = new M_PlaybackController(0, 0) { ControlMap = new DirectionFinderMap() };
            var nodes = new List<string>();
            var bearings = new List<DFData>();
            var files = new List<int>();
            controller.NewNodeAdded += e => nodes.Add(e.Description);
            // Only DF records are kept, each paired with the FileID it came from.
            controller.DataReady += e => { if (e.DataType == DataType.DF) { bearings.Add(e.DataDF); files.Add(e.FileID); } };
            try
            {
                controller.LoadFile(dir, rfi, T0, T0.AddHours(1), false, false);
                Pump(() => !controller.PlaybackView.Loading, 20);
                Assert.Equal(new[] { "North", "South" }, nodes);
                Assert.Equal(2, controller.DataSource.Deck.Count);
                // The data source starts at the earliest record, node 0's at T0+2 min, not at the
                // requested T0.
                Assert.Equal(T0.AddMinutes(2), controller.DataSource.StartTime);
                // Reads the private ffButton by reflection to check that fast forward is enabled
                // once loading ends.
                Assert.True(((Control)typeof(M_PlaybackView).GetField("ffButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(controller.PlaybackView)).Enabled);

                controller.Play(controller.DataSource.StartTime.Ticks);
                // Waits for six distinct bearings, because ticks repeat values already shown.
                Pump(() => bearings.Select(b => b.RelativeBearing).Distinct().Count() == 6, 10);
                controller.Pause();
                // Each tick shows the latest bearing of each file again; in order of first showing
                // they alternate between the nodes as recorded.
                Assert.Equal(new[] { 0.0, 100, 1, 101, 2, 102 }, bearings.Select(b => b.RelativeBearing).Distinct());
                // Distinct (bearing, file) pairs in order of first showing give the file of each
                // bearing: 0, 1, 0, 1, 0, 1.
                Assert.Equal(new[] { 0, 1, 0, 1, 0, 1 }, bearings.Zip(files, (b, f) => Tuple.Create(b.RelativeBearing, f)).Distinct().Select(x => x.Item2));
            }
            finally
            {
                // Closed before the context is restored, so anything Close posts still goes to the
                // pump context.
                controller.Close();
                RestoreContext(runner);
            }
        }
        [Fact]
        public void M_PlaybackController_ClosedWhileAFastForwardEndsClosesQuietly()
        {
            string dir = TwoNodeRecording(out RecordingFileInfo rfi);
            SynchronizationContext runner = UsePumpContext();
            var controller = new M_PlaybackController(0, 0) { ControlMap = new DirectionFinderMap() };
            try
            {
                controller.LoadFile(dir, rfi, T0, T0.AddHours(1), false, false);
                Pump(() => !controller.PlaybackView.Loading, 20);
                controller.FastForward(controller.DataSource.StartTime.Ticks);
                // The short fast forward ends; its completion waits in the pump until the window is closed.
                Thread.Sleep(500);
                // Closed while the fast forward's completion is still queued. The one-second pump
                // then runs that callback against the closed controller, and the test passes if
                // nothing throws.
                controller.Close();
                Pump(() => false, 1);
            }
            finally
            {
                RestoreContext(runner);
            }
        }

        [Fact]
        public void AudioController_PlayAfterCloseFilesSkipsTheIdsItNoLongerHolds()
        {
            // The cassette path is a unique temp name that this test never creates.
            var audio = new AudioController { CassetteEnabled = true, CassettesToUse = new List<int> { 0 } };
            audio.AddCassette(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")), T0.Ticks);
            audio.CloseFiles();
            audio.Play(T0.Ticks);
            // After CloseFiles, Play must not revive any source, so none are listed.
            Assert.Empty(audio.GetAvailableAudioSources());
        }

        [Fact]
        public void S_PlaybackController_FastForwardPutsTheBearingsOnTheMap()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");
            WriteRecording(file, T0, 40);
            SynchronizationContext runner = UsePumpContext();
            // Maps that earlier tests made stay on the static GPS event; one whose window was shown and
            // closed on another thread throws from its redraw before this test's handlers are reached.
            typeof(GPSInterface).GetField("GPSPointAdded", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            var parent = new Form();
            var map = new DirectionFinderMap();
            var controller = new S_PlaybackController(parent) { ControlMap = map, ControlDMM = new DMMControlFull() };
            bool loaded = false;
            controller.FileLoadComplete += (s, e) => loaded = true;
            var fixes = new List<GPSData>();
            GPSInterface.EventHandler onFix = (s, gps) => fixes.Add(gps);
            // Subscribed after the reset and removed in finally so it does not reach later tests.
            GPSInterface.GPSPointAdded += onFix;
            try
            {
                controller.LoadFile(file);
                Pump(() => loaded, 20);
                Assert.True(loaded);
                Assert.True(controller.PlaybackView.Controls.Count > 0);

                // Drops the fixes reported during loading, so only the fast forward's fixes are
                // counted.
                fixes.Clear();
                controller.FastForward(controller.DataSource.StartTime.Ticks);
                // Waits for all four fixes and for the map to leave fast-forward mode. The extra
                // second lets queued redraws run.
                Pump(() => fixes.Count >= 4 && !map.FastForwarding, 20);
                Pump(() => false, 1);

                // The fast forward walks the route fix by fix and draws each bearing taken on the
                // move from its fix; the last one drawn starts at the third fix.
                Assert.Equal(new[] { 41.0, 41.001, 41.002 }, fixes.Take(3).Select(f => f.Latitude));
                var route = (GMap.NET.WindowsForms.GMapRoute)typeof(DirectionFinderMap).GetField("BearingRoute", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(map);
                // The bearing route starts at the third fix, 41.002, the fix before the last
                // bearing.
                Assert.Equal(new PointLatLng(41.002, -73.5), route.Points[0]);
                // After a fast forward the timing slider sits at the data source's stop time.
                Assert.Equal(controller.DataSource.StopTime.Ticks, controller.TimingView.SliderTime);
            }
            finally
            {
                GPSInterface.GPSPointAdded -= onFix;
                controller.Close();
                RestoreContext(runner);
            }
        }

        [Fact]
        public void S_PlaybackController_GpsPageColoursTheTrackByReceiverLevel()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");
            // Written with receiver levels so the GPS page has RX values to colour by.
            WriteRecording(file, T0, 40, true);
            SynchronizationContext runner = UsePumpContext();
            var controller = new S_PlaybackController(new Form()) { ControlMap = new DirectionFinderMap(), ControlDMM = new DMMControlFull() };
            bool loaded = false;
            controller.FileLoadComplete += (s, e) => loaded = true;
            try
            {
                controller.LoadFile(file);
                Pump(() => loaded, 20);
                // Gets the private GPS page and RX button by reflection, then clicks the button to
                // switch the chart to receiver level.
                var gpsPage = (GPSDataWindow)typeof(S_PlaybackView).GetField("gpsDataWindow", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(controller.PlaybackView);
                ((RadioButton)typeof(GPSDataWindow).GetField("buttonRX", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(gpsPage)).PerformClick();

                // Each fix takes the colour of its receiver level: four levels, four colours.
                var chart = (Chart)typeof(GPSDataWindow).GetField("view", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(gpsPage);
                Assert.Equal("RX", chart.Series[0].Name);
                // Four fixes with levels 20, 40, 60 and 80 should give four distinct point
                // colours.
                Assert.Equal(4, chart.Series[0].Points.Select(p => p.Color).Distinct().Count());
            }
            finally
            {
                controller.Close();
                RestoreContext(runner);
            }
        }
    }
}
