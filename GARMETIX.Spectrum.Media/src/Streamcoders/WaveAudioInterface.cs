/*
 * Distributes audio blocks from one of two sources to WaveInDataReceived subscribers and,
 * optionally, to local playback. Initialize must run first: until then StartSamplingWaveIn returns
 * false and WaveInputDeviceCount is 0. Sampling runs on a background thread that polls waveIn and
 * calls Distribute. A byte stream calls Distribute on the injecting caller's thread instead.
 * Starting either source first stops the sampling thread, so the two do not run at once. The flags
 * are volatile and waveOut is copied to a local before use, because several threads read them.
 */
using System.Threading;

using StreamCoders;
using StreamCoders.Wave;

namespace GARMETIX.Spectrum.Media.Streamcoders
{
    /// <summary>
    /// Distribute always passes null as the sender.
    /// </summary>
    public delegate void WaveInDataReceivedHandler(object sender, MediaBuffer<byte> data);

    /// <summary>
    /// The process-wide audio engine: samples the selected wave input (8 kHz, 16-bit mono), hands each
    /// buffer to WaveInDataReceived (RTSP clients, AacWriter) and, with loopback on, plays it on waveOut
    /// unless Squelched. A manual streaming device (the Mk4 DF unit) replaces the wave input with the
    /// blocks given to InjectAudioByteStream.
    /// </summary>
    public static class WaveAudioInterface
    {
        public enum ManualStreamingDeviceType
        {
            None,
            DF
        }

        public const int SampleRate = 8000;
        public const int BitsPerSample = 16;
        public const int Channels = 1;

        #region Methods

        public static void Initialize(int bufferSize)
        {
            waveIn = new WaveInput();
            waveIn.BitsPerSample = BitsPerSample;
            waveIn.SampleRate = SampleRate;
            waveIn.Channels = Channels;
            waveIn.TransferBufferSize = bufferSize;
            // Example: bufferSize 800 gives 10 transfer buffers. A bufferSize above 8000 gives 0,
            // and 0 throws DivideByZeroException.
            waveIn.TransferBufferCount = SampleRate / bufferSize;
            waveIn.Init();
            isInitialized = true;
        }

        public static bool StartSamplingWaveIn(int deviceIndex)
        {
            // Rejects calls before Initialize and any index outside the device list.
            if (!isInitialized || deviceIndex < 0 || deviceIndex >= WaveInputDeviceCount)
            {
                return false;
            }
            // Joining the previous thread first ensures that only one sampling thread ever reads
            // waveIn.
            StopSampling();
            // If the device does not open, sampling stays stopped and SelectedInputDeviceIndex
            // keeps its old value.
            if (!waveIn.OpenDevice(waveIn.Devices[deviceIndex].Name))
            {
                return false;
            }
            SelectedInputDeviceIndex = deviceIndex;
            waveIn.Start();
            isSampling = true;
            // As a background thread, it does not keep the process alive.
            samplingThread = new Thread(SamplingThreadProc) { IsBackground = true, Name = "WaveInSampling" };
            samplingThread.Start();
            return true;
        }

        /// <summary>
        /// Stops the wave input and any byte stream; the loopback output is left to DisableLoopBack.
        /// </summary>
        public static void ResetInterface()
        {
            StopSampling();
            isByteStreaming = false;
            ManualStreamingDevice = ManualStreamingDeviceType.None;
        }

        public static void EnableLoopBack()
        {
            // An existing output is reused. If Init or OpenDevice fails, waveOut stays null while
            // loopback is still on, so Distribute plays nothing and a later call tries again.
            if (waveOut == null)
            {
                WaveOutput output = new WaveOutput();
                output.BitsPerSample = BitsPerSample;
                output.Channels = Channels;
                output.SampleRate = SampleRate;
                if (output.Init() && output.OpenDevice())
                {
                    waveOut = output;
                }
            }
            isLoopBack = true;
        }

        public static void DisableLoopBack()
        {
            isLoopBack = false;
            // The field is cleared before closing so that later Distribute calls see null.
            WaveOutput output = waveOut;
            waveOut = null;
            if (output != null)
            {
                output.CloseDevice();
                output.Dispose();
            }
        }

        /// <summary>
        /// The manual streaming device takes the place of the wave input from here on.
        /// </summary>
        public static void BeginPlaybackFromByteStream()
        {
            StopSampling();
            isByteStreaming = true;
        }

        /// <summary>
        /// Takes one block of 16-bit 8 kHz mono samples from the manual streaming device.
        /// </summary>
        public static void InjectAudioByteStream(byte[] data)
        {
            // Blocks are dropped unless BeginPlaybackFromByteStream has run and a device type is
            // set. ResetInterface clears both.
            if (isByteStreaming && ManualStreamingDevice != ManualStreamingDeviceType.None)
            {
                Distribute(data);
            }
        }

        private static void Distribute(byte[] data)
        {
            // Handlers run synchronously on the calling thread, and loopback starts only after
            // every handler returns.
            WaveInDataReceived?.Invoke(null, new MediaBuffer<byte>(data));
            WaveOutput output = waveOut;
            // Squelched silences only local playback; subscribers still get the data.
            if (isLoopBack && output != null && !Squelched)
            {
                output.Enqueue(data);
                output.UnprepareBuffers();
            }
        }

        private static void SamplingThreadProc()
        {
            while (isSampling)
            {
                // The 100 ms timeout lets the loop re-check isSampling, so StopSampling's Join
                // returns within about that time.
                if (waveIn.WaitSamplesAvailable(100))
                {
                    Distribute(waveIn.GetNextData());
                }
            }
        }

        private static void StopSampling()
        {
            isSampling = false;
            // A handler on the sampling thread may call ResetInterface, and joining the current
            // thread would block forever.
            if (samplingThread != null && samplingThread != Thread.CurrentThread)
            {
                samplingThread.Join();
            }
            samplingThread = null;
            if (waveIn != null)
            {
                waveIn.Stop();
            }
        }

        #endregion

        #region Properties

        public static ManualStreamingDeviceType ManualStreamingDevice { get; set; }

        /// <summary>
        /// The value is -1 until a device opens.
        /// </summary>
        public static int SelectedInputDeviceIndex { get; private set; } = -1;

        public static string SelectedInputDeviceName
        {
            get
            {
                if (SelectedInputDeviceIndex >= 0 && SelectedInputDeviceIndex < WaveInputDeviceCount)
                {
                    return waveIn.Devices[SelectedInputDeviceIndex].Name;
                }
                return string.Empty;
            }
            set
            {
                // An unknown name gives -1. Setting a name only changes the index; it does not
                // open the device.
                SelectedInputDeviceIndex = System.Array.IndexOf(WaveInputDeviceNames, value);
            }
        }

        public static bool Squelched { get; set; }

        public static int WaveInputDeviceCount
        {
            get { return waveIn == null ? 0 : waveIn.Devices.Count; }
        }

        public static string[] WaveInputDeviceNames
        {
            get
            {
                // Each call builds a new array.
                string[] names = new string[WaveInputDeviceCount];
                for (int i = 0; i < names.Length; i++)
                {
                    names[i] = waveIn.Devices[i].Name;
                }
                return names;
            }
        }

        #endregion

        #region Events

        public static event WaveInDataReceivedHandler WaveInDataReceived;

        #endregion

        #region Members

        public static bool isInitialized;
        public static WaveOutput waveOut;

        /// <summary>
        /// These flags are written by callers and read by the sampling thread.
        /// </summary>
        private static volatile bool isByteStreaming;
        private static volatile bool isLoopBack;
        private static volatile bool isSampling;
        private static Thread samplingThread;
        private static WaveInput waveIn;

        #endregion
    }
}
