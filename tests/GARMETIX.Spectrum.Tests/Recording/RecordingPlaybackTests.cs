/*
 * Checks that a recording request reaches a real node and that the files it names are the ones
 * playback looks for, then that playback fetches a node's missing chunk over FTP and plays it.
 * Both tests use real sockets and temp directories, and they poll with PlaybackTests.Pump under
 * its pumping context. The first test drives FoxhuntRTMain's private handlers through reflection
 * and resets its static node list and user. The second test starts a local pyftpdlib server. It
 * always kills the server and restores the context in a finally block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GARMETIX.Spectrum.DFTools.DirectionFinder.Controls;
using GARMETIX.Spectrum.Foxhunt.Core.NetLibrary;
using GARMETIX.Spectrum.Foxhunt.Core.Playback.Interface.MultiSite;
using GARMETIX.Spectrum.Foxhunt.RT;
using GARMETIX.Spectrum.Foxhunt.RT.Classes;
using GARMETIX.Spectrum.Tests.FoxhuntCore;
using ProtoBuf;
using Xunit;

namespace GARMETIX.Spectrum.Tests.Recording
{
    // Shares the program's static node list and user with the FoxhuntRT tests: not run beside them.
    [Collection("FoxhuntRT windows")]
    public class RecordingPlaybackTests
    {
        /// <summary>
        /// Static is included because NodeObjects and User are static fields of FoxhuntRTMain.
        /// </summary>
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic;
        /// <summary>
        /// Every expected file name and start time below is derived from this start.
        /// </summary>
        private static readonly DateTime T0 = new DateTime(2024, 5, 1, 8, 0, 0);

        // NetClient takes data ports up to 32767 only, so the node's port is one of 9614-9620 that is free.
        private static int FreePort(int first = 0, int last = 0)
        {
            // With the defaults first and last are 0, so the OS picks a port. The filter below is
            // then false and any failure propagates.
            for (int port = first; ; port++)
            {
                // Binding to every interface makes sure the port is free for all local listeners.
                TcpListener probe = new TcpListener(IPAddress.Any, port);
                try
                {
                    probe.Start();
                    // Reading the endpoint back turns a requested port of 0 into the port actually
                    // assigned.
                    port = ((IPEndPoint)probe.LocalEndpoint).Port;
                    probe.Stop();
                    return port;
                }
                catch (SocketException) when (port < last)
                {
                }
            }
        }

        private static string TempDir()
        {
            // The trailing separator lets callers append file names directly, as in dir +
            // "MissionData.frt".
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Begin Recording's request for one connected node: the node gets it as RecordingStartRequest, and the
        /// mission file written beside it leads playback to exactly the chunk files the node names from it. A DVR
        /// request reaches the node, and its mission file reads back, still marked as DVR.
        /// </summary>
        [Fact]
        public void RecordingRequestReachesTheNodeAndNamesTheFilesPlaybackLooksFor()
        {
            // The first RecordingStartRequest fills request and the second fills dvrRequest, so
            // this depends on the two requests arriving in the order they are sent.
            NetChatMessage request = null, dvrRequest = null;
            NetNode node = new NetNode { Port = FreePort(9614, 9620) };
            node.MessageReceived += e =>
            {
                // Only the first e.Length bytes of the buffer belong to this protobuf message.
                NetChatMessage m = Serializer.Deserialize<NetChatMessage>(new MemoryStream(e.Message, 0, e.Length));
                if (m.Message == "RecordingStartRequest")
                    if (request == null) request = m; else dvrRequest = m;
            };
            node.StartListening();
            string dir = TempDir();
            RecordingInformation info = new RecordingInformation { StartTime = T0, Duration = TimeSpan.FromMinutes(75), ChunkTimeInHours = 0.5, DF = true, SA = true, DirectoryName = dir };
            // The Duration holds the DVRStorage.InDVRMode marker instead of a real length, and the
            // asserts at the end check that it survives.
            RecordingInformation dvr = new RecordingInformation { StartTime = T0, Duration = DVRStorage.InDVRMode, ChunkTimeInHours = 1, DirectoryName = TempDir() };

            // Pump waits under this context, and RestoreContext gets back what UsePumpContext
            // returned once the node is closed.
            SynchronizationContext runner = PlaybackTests.UsePumpContext();
            ((IList)typeof(FoxhuntRTMain).GetField("NodeObjects", Private).GetValue(null)).Clear();
            // This static user goes out with the request. Its last name prefixes every chunk name
            // asserted below.
            typeof(FoxhuntRTMain).GetField("User", Private).SetValue(null, new UserInformation { FirstName = "Ada", LastName = "Lovelace", SecurityPin = "4321" });
            using (FoxhuntRTMain main = new FoxhuntRTMain())
            {
                main.Application_LoadingWorker(p => { }, s => { });
                main.Show();
                // The data set must exist before connecting, because its row 0 is polled for the
                // connection status.
                typeof(FoxhuntRTMain).GetMethod("NodeDataView_CreateDataSet", Private).Invoke(main, null);
                // The third port argument, 9701, is the one that comes back as the node's port in
                // the mission file.
                typeof(FoxhuntRTMain).GetMethod("Node_Connection_Connect", Private).Invoke(main, new object[] { "127.0.0.1", node.Port, node.Port, 9701, "Ridge", false, 0 });
                NodeDataSet nodes = (NodeDataSet)typeof(FoxhuntRTMain).GetField("Node_DataSet", Private).GetValue(main);
                // Requests are only sent to connected nodes, so the test waits until row 0 reports
                // Connected.
                PlaybackTests.Pump(() => nodes.Node.Rows[0]["Connection Status"].ToString().StartsWith("Connected"), 10);

                // The index list selects data set row 0, the only node connected.
                typeof(FoxhuntRTMain).GetMethod("Node_Recording_ProcessRecordingRequest", Private).Invoke(main, new object[] { new RecordingSetupFormEventArgs(new List<int> { 0 }, info) });
                PlaybackTests.Pump(() => request != null, 10);
                typeof(FoxhuntRTMain).GetMethod("Node_Recording_ProcessRecordingRequest", Private).Invoke(main, new object[] { new RecordingSetupFormEventArgs(new List<int> { 0 }, dvr) });
                PlaybackTests.Pump(() => dvrRequest != null, 10);
                // Disconnecting from the program's side first ends the session before the node's
                // listener closes.
                typeof(FoxhuntRTMain).GetMethod("Node_Connection_DisconnectAll", Private).Invoke(main, new object[] { false });
            }
            node.CloseConnection(false);
            PlaybackTests.RestoreContext(runner);

            NetConnectionHostDetails sent = request.ValConnectionHostDetails;
            // Comparing the whole RecordingInformation shows the request's settings reach the node
            // unchanged.
            Assert.Equal(info, sent.RecordingInfo);
            Assert.True(sent.RecordingInfo.DF && sent.RecordingInfo.SA && !sent.RecordingInfo.RX);
            Assert.Equal("Lovelace", sent.UserInfo.LastName);

            RecordingFileInfo rfi;
            using (FileStream file = File.OpenRead(dir + "MissionData.frt"))
                rfi = Serializer.Deserialize<RecordingFileInfo>(file);
            // Single also asserts that exactly one node was written into the mission file.
            Assert.Equal("127.0.0.1:9701", rfi.NodeDetails.Single().Address + ":" + rfi.NodeDetails[0].Port);
            // The whole recording, as the range dialog offers it.
            M_FileRetrieverDataRangeSelector range = new M_FileRetrieverDataRangeSelector(rfi.UserInfo, rfi.RecordingInfo);
            // This controller is only used to compute names, so it is closed straight away.
            M_PlaybackController playback = new M_PlaybackController(0, 0);
            List<string> prototypes = playback.GetMissionFilenamePrototypes(rfi, range.StartTotal, range.EndTotal);
            playback.Close();
            // 75 minutes cut into half-hour chunks gives two full chunks and a 15-minute tail,
            // each named by last name, start and end.
            Assert.Equal(new[] { "Lovelace 2024-05-01_08.00 to 2024-05-01_08.30", "Lovelace 2024-05-01_08.30 to 2024-05-01_09.00", "Lovelace 2024-05-01_09.00 to 2024-05-01_09.15" }, prototypes);
            // The node derives its file names (Item3, without extension) from the request. They
            // must equal playback's prototypes, or playback would never find the node's files.
            Assert.Equal(sent.GetAllFileNames().Select(f => Path.GetFileNameWithoutExtension(f.Item3)), prototypes);

            Assert.Equal(DVRStorage.InDVRMode, dvrRequest.ValConnectionHostDetails.RecordingInfo.Duration);
            using (FileStream file = File.OpenRead(dvr.DirectoryName + "MissionData.frt"))
                rfi = Serializer.Deserialize<RecordingFileInfo>(file);
            Assert.Equal(DVRStorage.InDVRMode, rfi.RecordingInfo.Duration);
        }

        /// <summary>
        /// Playback of a recording none of whose files are here fetches them from the node's FTP server (a partly
        /// fetched file resumes where it stopped); opened again, it plays the fetched file.
        /// </summary>
        [Fact]
        public void PlaybackDownloadsANodesMissingFilesOverFtpThenLoadsThem()
        {
            // served is the FTP root standing for the node's disk, and local is the playback
            // directory.
            string served = TempDir(), local = TempDir();
            int ftpPort = FreePort();
            RecordingFileInfo rfi = new RecordingFileInfo
            {
                UserInfo = new UserInformation { LastName = "Lovelace" },
                RecordingInfo = new RecordingInformation { StartTime = T0, Duration = TimeSpan.FromHours(1), ChunkTimeInHours = 1 }
            };
            rfi.NodeDetails.Add(new NodeDetail { Description = "Ridge", Address = "127.0.0.1", Port = ftpPort });
            // A one-hour recording in one-hour chunks has a single file, at index 0.
            string chunk = new NetConnectionHostDetails { UserInfo = rfi.UserInfo, RecordingInfo = rfi.RecordingInfo }.GetAllFileNames()[0].Item3;
            PlaybackTests.WriteRecording(served + chunk, T0.AddMinutes(2), 40);
            byte[] whole = File.ReadAllBytes(served + chunk);
            // Playback stores a node's files with a Node0_ prefix. Only the first 1000 bytes are
            // here, so the fetch has to resume and append the rest.
            File.WriteAllBytes(local + "Node0_" + chunk, whole.Take(1000).ToArray());

            // The node's FTP side (Debian python3-pyftpdlib), logging in as FtpClient does.
            Process ftp = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                "-m pyftpdlib -i 127.0.0.1 -p " + ftpPort + " -u FoxhuntRTUser -P YOUR_FTP_PASSWORD -d " + served) { UseShellExecute = false, RedirectStandardError = true });
            // Reading stderr asynchronously and discarding it keeps the redirected pipe from
            // filling and blocking the server.
            ftp.ErrorDataReceived += (s, e) => { };
            ftp.BeginErrorReadLine();
            SynchronizationContext runner = PlaybackTests.UsePumpContext();
            try
            {
                // Waits until a TCP connect succeeds, that is, until the FTP server is listening.
                PlaybackTests.Pump(() => { try { new TcpClient("127.0.0.1", ftpPort).Close(); return true; } catch (SocketException) { return false; } }, 10);
                M_PlaybackController first = new M_PlaybackController(0, 0) { ControlMap = new DirectionFinderMap() };
                first.LoadFile(local, rfi, T0, T0.AddHours(1), false, false);
                // The fetch is done when the chunk has its full length and the node's
                // FileInformation.ffi has arrived.
                PlaybackTests.Pump(() => new FileInfo(local + "Node0_" + chunk).Length == whole.Length && File.Exists(local + "Node0_FileInformation.ffi"), 20);
                first.Close();
                // Byte equality shows the resumed download joined the partial file correctly.
                Assert.Equal(whole, File.ReadAllBytes(local + "Node0_" + chunk));
                // The first open only fetched the files, so nothing was registered for loading
                // yet.
                Assert.Empty(rfi.NodeDetails[0].FilenamesDB);

                M_PlaybackController second = new M_PlaybackController(0, 0) { ControlMap = new DirectionFinderMap() };
                second.LoadFile(local, rfi, T0, T0.AddHours(1), false, false);
                PlaybackTests.Pump(() => !second.PlaybackView.Loading, 20);
                // On the second open the fetched local file is found and registered.
                Assert.Equal(new[] { local + "Node0_" + chunk }, rfi.NodeDetails[0].FilenamesDB);
                Assert.Single(second.DataSource.Deck);
                // The data starts at the first sample written, two minutes after the recording's
                // start.
                Assert.Equal(T0.AddMinutes(2), second.DataSource.StartTime);
                second.Close();
            }
            finally
            {
                // Kill and restore run even when an assertion fails, so no server or context leaks
                // into later tests.
                ftp.Kill();
                ftp.WaitForExit();
                PlaybackTests.RestoreContext(runner);
            }
        }
    }
}
