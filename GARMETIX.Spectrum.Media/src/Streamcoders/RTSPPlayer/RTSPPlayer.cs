/*
 * Plays a live AAC audio stream pulled from an RTSP server through the default audio output
 * device. StartPlaying discovers the session, sets up every sub-stream and subscribes PlayoutAudio
 * to its decoded frames. PlayoutAudio opens the output device on the first frame and places each
 * frame's PCM buffer into a static one-slot handoff. A dedicated playback thread polls that slot
 * and queues whatever it takes to the device. Teardown reverses these steps: it unsubscribes, ends
 * the RTSP session, stops the thread through the shared running flag and releases the device. Both
 * static fields are shared by all instances of the class.
 */
namespace GARMETIX.Spectrum.Media.Streamcoders.RTSPPlayer
{
    public class RTSPPlayer
    {
        #region static

        /// <summary>
        /// One-slot handoff from PlayoutAudio (writer) to the playback thread (reader). A newer
        /// buffer replaces one the thread has not taken yet, and the reader sets the slot back to
        /// null after taking it.
        /// </summary>
        private static byte[] globalAudioSample;
        /// <summary>
        /// Loop condition for PlaybackThreadProc. It is set just before the thread starts and
        /// cleared in Teardown, so the thread exits and Join returns.
        /// </summary>
        private static bool isAudioRunning;

        #endregion

        private readonly object locker = new object();

        private readonly log4net.ILog Logger = log4net.LogManager.GetLogger("RTSPPlayer");

        private System.Collections.Generic.List<SubStreamDescriptor> Descriptors;
        private System.Threading.Thread PlaybackThread;
        private RtspPlayerSession PlayerSession;
        private StreamCoders.Wave.WaveOutput WaveOut;

        public RTSPPlayer()
        {
        }

        public string Address { get; set; }

        /// <summary>
        /// Seconds of audio queued in the output device, which gives the playback latency; it reads
        /// 0 until the first frame has created the device.
        /// </summary>
        public double AudioDelay
        {
            get
            {
                if (this.WaveOut == null)
                {
                    return 0;
                }

                return this.WaveOut.QueuedSamplesInSeconds;
            }
        }

        public bool IsResetting { get; set; }

        /// <summary>
        /// While IsResetting is true the playback thread only sleeps and enqueues nothing, so
        /// callers can hold that flag around this reset.
        /// </summary>
        public void ResetAudioOut()
        {
            this.WaveOut.ResetDevice();
        }

        /// <summary>
        /// Connects to the server named by Address and starts playback. On any failure it returns
        /// without throwing and leaves the player without a session.
        /// </summary>
        public void StartPlaying(int port)
        {
            var retries = 0;
            StreamCoders.Rtsp.Extensions.DiscoveryReport discovery = null;
            var url = string.Format("rtsp://{0}:" + port + "/live/aac/1", this.Address);
            // At most two discovery attempts are made. The second runs only when the first was
            // answered with a 301 or 302 that carries a Location header.
            do
            {
                // The url must sort of be eq to SessionDescription.URI, but this also works
                this.PlayerSession
                    =
                    new RtspPlayerSession(
                        new StreamCoders.Rtsp.URL(url).ToString())
                    { Log = this.Log };

                try
                {
                    discovery
                        = this.PlayerSession.Discover(
                            StreamCoders.Rtsp.Extensions.DeliveryMethod.ReliableUnicast);
                }
                catch
                {
                    // If Discover throws, no session is kept and the method ends without playing
                    // or reporting an error.
                    this.PlayerSession = null;
                    return;
                }


                // Stop retrying when discovery succeeded, or when there is no established
                // transport or no response to inspect for a redirect.
                if (discovery.Successful || !discovery.TransportEstablished
                    || discovery.Transaction.Response == null)
                {
                    break;
                }
                else
                {
                    var responseCode = this.PlayerSession.DiscoveryReport.Transaction.Response.ResponseLine.ResponseCode;
                    var isRedirect = responseCode == 301 || responseCode == 302;
                    var location
                        = this.PlayerSession.DiscoveryReport.Transaction.Response.FindHeader(
                            StreamCoders.Rtsp.HeaderTypes.Location);
                    if (!isRedirect || location == null)
                    {
                        break;
                    }

                    // Retry at the URL the server redirected to.
                    url = location.Value;
                }
            } while (++retries < 2);

            // One descriptor per sub-stream of the session description. Null means the session
            // could not be parsed, so the session is torn down.
            this.Descriptors = this.PlayerSession.ParseSession();

            if (this.Descriptors == null)
            {
                this.PlayerSession.Teardown();
                this.PlayerSession = null;
                return;
            }

            try
            {
                // Each descriptor gets its own port pair base (13152, 13154, ...). These ports
                // only matter for UDP delivery; ReliableUnicast is requested here.
                var startPort = 13152;
                foreach (var descriptor in this.Descriptors)
                {
                    descriptor.deliveryMethod = StreamCoders.Rtsp.Extensions.DeliveryMethod.ReliableUnicast;
                    descriptor.mediaPort = startPort; // this is used only on UDP mode
                    if (descriptor.Setup())
                    {
                        // PlayoutAudio is attached only after a successful Setup. Frames that wait
                        // longer than one second in the jitter buffer expire.
                        descriptor.Attach();
                        descriptor.jitter.FrameExpiry = System.TimeSpan.FromMilliseconds(1000);
                        descriptor.OnAudioFrame += this.PlayoutAudio;
                    }
                    else
                    {
                        // A single failed setup aborts the whole start and undoes what was already
                        // set up.
                        this.Teardown();
                        return;
                    }

                    startPort += 2;
                }
            }
            catch
            {
                this.Teardown();
                return;
            }

            this.PlaybackThread
                = new System.Threading.Thread(() => { this.PlaybackThreadProc(); })
                { Name = "PlaybackThread", Priority = System.Threading.ThreadPriority.Normal };

            // The flag must be true before Start is called, or the thread's loop would exit at
            // once.
            isAudioRunning = true;

            discovery.Session.Play();
            this.PlaybackThread.Start();
        }

        /// <summary>
        /// Once PlayerSession is null, further calls return immediately. Any exception during
        /// teardown is swallowed.
        /// </summary>
        public void Teardown()
        {
            try
            {
                if (this.PlayerSession == null)
                {
                    return;
                }

                foreach (var descriptor in this.Descriptors)
                {
                    descriptor.OnAudioFrame -= this.PlayoutAudio;
                }

                this.PlayerSession.Teardown();
                this.PlayerSession = null;

                // Clearing the shared flag ends the playback loop. Join then waits for that loop,
                // so the device is not disposed while Enqueue may still be using it.
                isAudioRunning = false;
                System.Threading.Thread.Sleep(100);
                this.Logger.Info("Sleep 100 in Teardown()");
                if (this.PlaybackThread != null)
                    this.PlaybackThread.Join();

                if (this.WaveOut != null)
                {
                    this.WaveOut.Dispose();
                    this.WaveOut = null;
                }

                this.Descriptors.Clear();
            }
            catch
            {
            }
        }

        private void Log(string str)
        {
        }

        /// <summary>
        /// When the slot is empty, the loop sleeps about 1 ms and polls again. Otherwise it takes
        /// the buffer, clears the slot with Interlocked.Exchange and queues the buffer to the
        /// device. Buffers taken while the wave interface is squelched are discarded.
        /// </summary>
        private void PlaybackThreadProc()
        {
            while (isAudioRunning)
            {
                var localSample = globalAudioSample;
                if (localSample == null || this.IsResetting)
                {
                    System.Threading.Thread.Sleep(1);
                    continue;
                }

// ReSharper disable CSharpWarnings::CS0420
                System.Threading.Interlocked.Exchange(ref globalAudioSample, null);
// ReSharper restore CSharpWarnings::CS0420

                if (!WaveAudioInterface.Squelched)
                {
                    this.WaveOut.Enqueue(localSample);
                    this.WaveOut.UnprepareBuffers();
                }
            }
        }

        /// <summary>
        /// Called for each decoded audio frame; calls flagged as terminated are ignored.
        /// </summary>
        private void PlayoutAudio(AudioFrame frame, bool isTerminated)
        {
            if (isTerminated)
            {
                return;
            }

            var desc = this.PlayerSession.GetDescriptor();

            // The first frame fixes the device format: 16-bit samples with that frame's channel
            // count and frequency.
            if (this.WaveOut == null)
            {
                this.WaveOut = new StreamCoders.Wave.WaveOutput();
                this.WaveOut.BitsPerSample = 16;
                this.WaveOut.Channels = frame.Channels;
                this.WaveOut.SampleRate = frame.Frequency;
                if (!this.WaveOut.Init())
                {
                    throw new System.Exception("failed to initialize WaveOut.");
                }

                if (!this.WaveOut.OpenDevice())
                {
                    throw new System.Exception("failed to open default audio device.");
                }
            }
            else
            {
                // Underrun handling. With under 0.1 s queued and jitter fullness below 5, output
                // pauses. This call then blocks in 10 ms steps until fullness reaches 10 or the
                // descriptor stops running, and then resumes, so playback restarts from a deeper
                // buffer.
                if (this.WaveOut.QueuedSamplesInSeconds < .1 && desc.JitterFullness < 5)
                {
                    if (!this.WaveOut.Pause())
                    {
                        this.Log("Pause seems to be unsupported by Audio device.");
                    }

                    this.Log(string.Format("Waveout underrun. {0}s", this.WaveOut.QueuedSamplesInSeconds));
                    while (desc.JitterFullness < 10 && desc.IsRunning)
                    {
                        System.Threading.Thread.Sleep(10);
                        this.Logger.Info("Sleep 10 in PlayoutAudio()");
                    }

                    this.WaveOut.Resume();
                }
            }

            // A nonzero discontinuity marks a jump to a new timeframe and is passed to the device
            // as a constant time offset.
            if (frame.Discontinuity != 0)
            {
                this.WaveOut.AddConstantTimeOffset(frame.Discontinuity);
            }


            // Publishes the buffer to the playback thread, replacing any buffer the thread has not
            // taken yet.
            globalAudioSample = frame.RawBuffer;
        }
    }
}
