/*
 * These tests cover live audio streaming, squelch timing and recorded audio, all through the
 * static WaveAudioInterface. Within polls a condition every 20 ms until it holds or the time limit
 * passes. Each test sets the static streaming state it needs and calls ResetInterface in finally,
 * so the next test starts clean.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GARMETIX.Spectrum.Media;
using GARMETIX.Spectrum.Media.Streamcoders;
using GARMETIX.Spectrum.Media.Streamcoders.RTSPPlayer;
using GARMETIX.Spectrum.Media.Streamcoders.RTSPServer;
using Xunit;

namespace GARMETIX.Spectrum.Tests.Media
{
    /// <summary>
    /// One class, so the tests that share WaveAudioInterface's static state never run at once.
    /// </summary>
    public class MediaTests
    {
        private static bool Within(int milliseconds, Func<bool> condition)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                if (clock.ElapsedMilliseconds > milliseconds)
                    return false;
                Thread.Sleep(20);
            }
            return true;
        }

        [Fact]
        public void NodePlayerReachesPlayOnTheServerAndDfAudioFlows()
        {
            // The OS chooses a free port, which is released for the RTSP server to bind.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var server = new RtspServerEndPoint { LocalIp = IPAddress.Loopback, LocalPort = port };
            Assert.True(server.Start());
            var player = new RTSPPlayer { Address = "127.0.0.1" };
            try
            {
                // The server is limited to the loopback address, where the player connects from.
                server.WhiteListedIPAddress = "127.0.0.1";
                WaveAudioInterface.Squelched = false;
                WaveAudioInterface.ManualStreamingDevice = WaveAudioInterface.ManualStreamingDeviceType.DF;
                WaveAudioInterface.BeginPlaybackFromByteStream();
                player.StartPlaying(port);
                // Play is reached when the server holds exactly one client and that client is
                // streaming.
                Assert.True(Within(3000, () => server.clients.Count == 1 && server.clients[0].IsStreaming));

                // Mk4 blocks (2048 bytes, 128 ms each) reach the player's output queue over RTP.
                Assert.True(Within(5000, () =>
                {
                    // One block is injected per poll until the player's AudioDelay exceeds 0.2.
                    WaveAudioInterface.InjectAudioByteStream(new byte[2048]);
                    return player.AudioDelay > 0.2;
                }));
            }
            finally
            {
                // The player is torn down before the server stops, and the static interface is
                // reset last.
                player.Teardown();
                server.Stop();
                WaveAudioInterface.ResetInterface();
            }
        }

        [Fact]
        public void SquelchMutesOnlyAfterTheLevelStaysLowAndClearsAtOnce()
        {
            WaveAudioInterface.Squelched = false;
            using (var control = new AudioSquelch())
            {
                // Reading Handle creates the control's window handle.
                Assert.NotEqual(IntPtr.Zero, control.Handle);
                var helper = new AudioSquelchHelper(control);
                helper.Start();
                // The threshold is 40, so the levels 30 and 50 below fall on either side of it.
                control.Squelch = 40;

                // A dropout shorter than 1500 ms never mutes.
                helper.LineLevel = 30;
                // 500 ms below the threshold followed by 1500 ms above it must leave the audio
                // unmuted.
                Thread.Sleep(500);
                helper.LineLevel = 50;
                Thread.Sleep(1500);
                Assert.False(WaveAudioInterface.Squelched);

                helper.LineLevel = 30;
                // The control marks itself squelched at once, but the interface mutes only after
                // the level stays low. Within allows up to 3 s for that.
                Assert.True(control.Squelched);
                Assert.False(WaveAudioInterface.Squelched);
                Assert.True(Within(3000, () => WaveAudioInterface.Squelched));

                // A level equal to the threshold, 40, clears the mute at once.
                helper.LineLevel = 40;
                Assert.False(WaveAudioInterface.Squelched);
            }
        }

        [Fact]
        public void RecordedAudioLoadsAndPlaysFromTheRequestedPosition()
        {
            string file = Path.Combine(Path.GetTempPath(), "media-test-" + Guid.NewGuid().ToString("N") + ".mp4");
            // AacWriter records the injected audio to a unique temp .mp4 file.
            var writer = new AacWriter(file);
            var player = new AudioOutputToolbox();
            try
            {
                WaveAudioInterface.ManualStreamingDevice = WaveAudioInterface.ManualStreamingDeviceType.DF;
                WaveAudioInterface.BeginPlaybackFromByteStream();
                writer.Init();
                writer.Start();
                // Ten blocks of 128 ms each make 1.28 s of audio, the file length asserted below.
                for (int i = 0; i < 10; i++)
                    WaveAudioInterface.InjectAudioByteStream(new byte[2048]);
                writer.Stop();

                player.LoadFile(file);
                Assert.True(player.Loaded);
                Assert.Equal(1.28, player.FileLength.TotalSeconds, 3);
                player.Play(TimeSpan.FromSeconds(0.5));
                // After playback starts at 0.5 s, the position lies between that start and the end
                // of the file.
                Assert.InRange(player.FilePosition.TotalSeconds, 0.5, 1.28);
            }
            finally
            {
                player.CloseFile();
                WaveAudioInterface.ResetInterface();
                File.Delete(file);
            }
        }
    }
}
