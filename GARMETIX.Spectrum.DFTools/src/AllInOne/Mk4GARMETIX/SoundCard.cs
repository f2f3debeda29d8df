/*
 * Turns 24-bit stereo sound-card frames into bearing measurements, spectrum traces and audio on a
 * dedicated sampling thread. The constructor sets the shared buffer sizes and builds the tone
 * filters and delay line. It then sets frequency, span and integration time, which create the
 * spectrum analyzer and the static moving averages, and Connect must follow to start
 * SamplingThreadProc. Each buffer is split into reference tones, I/Q, signal level and stream
 * magnitude. Two tones are filtered from these, and their signed magnitudes give a live bearing
 * that is averaged as sine and cosine parts. Results leave through BearingReady on the sampling
 * thread and through TraceReady forwarded from the analyzer, while Close stops the loop and drops
 * all subscribers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.IQSpectrum;
using GARMETIX.Spectrum.Media;
using MathNet.Filtering;
using MathNet.Numerics;
using MathNet.Numerics.Statistics;
using NAudio.Wave;

namespace GARMETIX.Spectrum.DFTools.AllInOne.Mk4GARMETIX
{
    /// <summary>
    /// ConfigSoundCard and Averaging are static, so every instance shares and overwrites the same
    /// buffer sizes and moving averages.
    /// </summary>
    public class SoundCard
    {
        #region structure

        /// <summary>
        /// Moving windows over the live bearing and its sine (X) and cosine (Y).
        /// InitializeAveraging replaces them whenever the integration time changes, which discards
        /// earlier history.
        /// </summary>
        public struct Averaging
        {
            public static MovingStatistics Bearing;
            public static MovingStatistics X;
            public static MovingStatistics Y;
        }

        /// <summary>
        /// Each frame is 6 bytes, two channels of 3 bytes, so 240 frames make 1440 bytes. The
        /// constructor overwrites BufferBlock and BufferSize.
        /// </summary>
        public struct ConfigSoundCard
        {
            public static int BufferBlock = 240;
            public static int BufferSize = BufferBlock * 6;
            public static int Channels = 2;
            public static int InputBitsPerSample = 24;
            public static int SampleFrequency = 16000;
            /// <summary>
            /// Seconds per frame, 1/16000 = 62.5 µs. It is computed once at type initialisation, so
            /// a later change to SampleFrequency does not update it.
            /// </summary>
            public static float SampleTime = 1.0f / SampleFrequency;
        }

        public struct Constants
        {
            public static readonly float DegToRad = (float) (Math.PI / 180.0);
            public static readonly float RadToDeg = (float) (180.0 / Math.PI);
            /// <summary>
            /// Converts an RMS value to the peak of a sine: RMS 0.707 gives amplitude 1.
            /// </summary>
            public static readonly double SqrtTwo = Math.Sqrt(2.0);
        }
        #endregion

        #region delegate & event handling

        public delegate void BearingReadyHandler(object sender, BearingMeasurement sample);

        public delegate void TraceReadyHandler(object sender, SpectrumMeasurement sample);

        #endregion

        #region enumerator

        /// <summary>
        /// Selects which decimator turns stream magnitude into audio. None also subtracts the block
        /// mean as DC, while Bandpass passes zero DC.
        /// </summary>
        public enum AudioFilterType
        {
            None,
            Bandpass,
        }
        #endregion

        #region private variable

        /// <summary>
        /// Delays the filtered tone outputs by the index offsets computed in the constructor before
        /// they are set against the reference tones.
        /// </summary>
        private readonly ToneDelay delayLine;
        /// <summary>
        /// Holds the reference and processed tone filters and both audio decimators. They are built
        /// once, for 16 kHz, in the constructor.
        /// </summary>
        private Filters filters;
        private ByteAlignment alignment;
        private ChannelVerification verification;
        /// <summary>
        /// Replaced whenever Frequency or Span changes, and its TraceReady is re-subscribed each
        /// time.
        /// </summary>
        private Analysis spectrumAnalyzer;
        /// <summary>
        /// While true, every processed buffer is appended to the debug lists until 30 buffers'
        /// worth of bytes have been gathered.
        /// </summary>
        private bool debug_ExcelDumpRequested;
        private List<byte> debug_ExcelSamples;
        private List<double> debug_ExcelRefTones;
        private List<float> debug_ExcelSignal;
        private List<float> debug_ExcelI;
        private List<float> debug_ExcelQ;
        /// <summary>
        /// Static, so one Stream.wav writer is shared by all instances. It is set only in Connect
        /// while a debugger is attached.
        /// </summary>
        private static WaveFileWriter Debug_WaveFileWriter;
        /// <summary>
        /// These defaults apply before the properties are assigned; the constructor then sets the
        /// same values through the properties.
        /// </summary>
        private double settingFrequency = 100d;
        private int settingIntegrationTime = 200;
        private double settingSpan = 0.016;

        #endregion

        #region event & main function

        /// <summary>
        /// Raised once per processed buffer on the sampling thread, so a slow handler delays
        /// reading the next buffer.
        /// </summary>
        public event BearingReadyHandler BearingReady;

        /// <summary>
        /// Forwards traces from the current spectrum analyzer; the sender passed on is the
        /// analyzer, not this object.
        /// </summary>
        public event TraceReadyHandler TraceReady;

        public event EventHandler ResetRequested;

        /// <summary>
        /// By default a block is 240 frames (15 ms at 16 kHz), the tones are 133.333334 Hz and 200
        /// Hz, and filterHalfOrder is passed to Filters.
        /// </summary>
        public SoundCard(int samples = 240, double yToneHz = 133.333334, double xToneHz = 200.0,
            int filterHalfOrder = 2048)
        {
            #region init configuration

            // These fields are static, so a second instance with another block size changes buffer
            // handling for the first.
            ConfigSoundCard.BufferBlock = samples;
            ConfigSoundCard.BufferSize = samples * 6;

            #endregion

            var deg2Rad = 0.0175;
            // Evaluated left to right. For x: 0.0175 × 200 × 360 = 1260, mod 360 = 180, × 16000 /
            // 360 = 8000. The y tone works out to about 5333.33.
            var yDegrees = deg2Rad * yToneHz * 360 % 360 * ConfigSoundCard.SampleFrequency / 360;
            var xDegrees = deg2Rad * xToneHz * 360 % 360 * ConfigSoundCard.SampleFrequency / 360;
            // With the default tones both offsets come to 40 frames: 8000 / 200 = 40 and 5333.33 /
            // 133.33 = 40.
            var xIndexOffset = (int) (xDegrees / xToneHz);
            var yIndexOffset = (int) (yDegrees / yToneHz);

            delayLine = new ToneDelay(samples, yIndexOffset, xIndexOffset);

            AudioProcessor.Initialize(samples * 10);

            AudioFilter = AudioFilterType.Bandpass;

            #region compile tone-filters

            // The filters are built only here from both tone frequencies, so other tones need a
            // new SoundCard.
            filters = new Filters(ConfigSoundCard.SampleFrequency, yToneHz, xToneHz, filterHalfOrder);

            #endregion

            #region set props

            // Order matters here. Frequency and Span each rebuild the analyzer, and
            // IntegrationTime creates the Averaging windows that the sampling loop pushes into.
            ScaleXFactor = ScaleYFactor = 1.0;
            Frequency = 100.0;
            Span = 0.016;
            IntegrationTime = DirectionFinder.Hardware.DFHardware.IntegrationTimeType.MS200;

            #endregion

            // Initialize the sound card
            SoundDF.Initialize(
                ConfigSoundCard.InputBitsPerSample,
                ConfigSoundCard.SampleFrequency,
                ConfigSoundCard.Channels,
                ConfigSoundCard.BufferSize);
        }

        #endregion

        #region property

        public AudioFilterType AudioFilter { get; set; }

        /// <summary>
        /// Reports whether the device was found; Connected reports whether sampling is running.
        /// </summary>
        public bool Available => SoundDF.Discovered;

        public bool Connected => SoundDF.Running;

        /// <summary>
        /// The lists are replaced before the flag is set, so the loop's appends land in the new
        /// lists.
        /// </summary>
        public void Debug_RequestExcelDump()
        {
            debug_ExcelSamples = new List<byte>();
            debug_ExcelRefTones = new List<double>();
            debug_ExcelSignal = new List<float>();
            debug_ExcelI = new List<float>();
            debug_ExcelQ = new List<float>();
            debug_ExcelDumpRequested = true;
        }

        public int Debug_IntegrationTime
        {
            get => settingIntegrationTime;
            set
            {
                settingIntegrationTime = value;
                // A block lasts 240 / 16000 = 0.015 s. So 200 ms gives (int)(0.2 / 0.015) = 13
                // averages, 1000 ms gives 66, and anything under 15 ms is raised to 1.
                var blockPeriod = 1 / (double) ConfigSoundCard.SampleFrequency * ConfigSoundCard.BufferBlock;
                var averages = (int) (settingIntegrationTime / 1000.0 / blockPeriod);
                if (averages < 1) averages = 1;
                InitializeAveraging(averages);
            }
        }

        public double Frequency
        {
            get => settingFrequency;
            set
            {
                settingFrequency = value;
                InitializeSpectralAnalysis(settingFrequency, settingSpan);
            }
        }

        /// <summary>
        /// The getter casts the stored milliseconds back to the enum. The setter accepts only the
        /// five listed values and ignores any other.
        /// </summary>
        public DirectionFinder.Hardware.DFHardware.IntegrationTimeType IntegrationTime
        {
            get => (DirectionFinder.Hardware.DFHardware.IntegrationTimeType) settingIntegrationTime;
            set
            {
                switch (value)
                {
                    case DirectionFinder.Hardware.DFHardware.IntegrationTimeType.MS200:
                    case DirectionFinder.Hardware.DFHardware.IntegrationTimeType.MS400:
                    case DirectionFinder.Hardware.DFHardware.IntegrationTimeType.MS600:
                    case DirectionFinder.Hardware.DFHardware.IntegrationTimeType.MS800:
                    case DirectionFinder.Hardware.DFHardware.IntegrationTimeType.MS1000:
                        // The enum's integer value is taken as milliseconds by
                        // Debug_IntegrationTime.
                        Debug_IntegrationTime = (int) value;
                        break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// Applied only to the ToneProScaled arrays; the bearing below is computed from the
        /// unscaled values.
        /// </summary>
        public double ScaleXFactor { get; set; }

        public double ScaleYFactor { get; set; }

        public string SoundCardDFName => SoundDF.SoundCardDFName;

        public string[] SoundCardNames => SoundDF.SoundCardNames;

        /// <summary>
        /// Each assignment rebuilds the analyzer, and the span also picks the FFT length in
        /// InitializeSpectralAnalysis.
        /// </summary>
        public double Span
        {
            get => settingSpan;
            set
            {
                settingSpan = value;
                InitializeSpectralAnalysis(settingFrequency, settingSpan);
            }
        }

        #endregion

        #region function

        /// <summary>
        /// Flushes before closing so buffered audio reaches Stream.wav, then clears the shared
        /// field so Connect can open a new file.
        /// </summary>
        private void Debug_CloseAudioFile()
        {
            if (Debug_WaveFileWriter != null)
            {
                Debug_WaveFileWriter.Flush();
                Debug_WaveFileWriter.Close();
                Debug_WaveFileWriter.Dispose();
                Debug_WaveFileWriter = null;
            }
        }

        /// <summary>
        /// Clearing Running ends the sampling loop at its next check, but Close does not wait for
        /// the thread to finish.
        /// </summary>
        public void Close()
        {
            SoundDF.Running = false;
            #region unsubscribed event

            if (TraceReady != null)
                foreach (TraceReadyHandler del in TraceReady.GetInvocationList())
                    TraceReady -= del;
            if (BearingReady != null)
                foreach (BearingReadyHandler del in BearingReady.GetInvocationList())
                    BearingReady -= del;

            #endregion

            Debug_CloseAudioFile();
        }

        /// <summary>
        /// Returns false unless the device was discovered and SoundDF.Connect succeeds.
        /// </summary>
        public bool Connect()
        {
            if (SoundDF.Discovered && SoundDF.Connect())
            {
                #region temporary audio-file

                try
                {
                    // The raw WAV capture is made only under a debugger, and any file error is
                    // swallowed so the connection still goes ahead.
                    if (Debugger.IsAttached)
                    {
                        Debug_CloseAudioFile();
                        if (File.Exists("Stream.wav")) File.Delete("Stream.wav");
                        Debug_WaveFileWriter = new WaveFileWriter(
                            "Stream.wav",
                            new WaveFormat(
                                ConfigSoundCard.SampleFrequency,
                                ConfigSoundCard.InputBitsPerSample,
                                ConfigSoundCard.Channels));
                    }
                }
                catch
                {
                    // ignored
                }

                #endregion

                alignment = new ByteAlignment();
                verification = new ChannelVerification();

                SoundDF.SamplingThread = new Thread(() => { SamplingThreadProc(); })
                    {Name = "SamplingThread"};
                // Running is set before Start because the thread's loop checks it on entry and
                // would exit at once otherwise.
                SoundDF.Running = true;
                SoundDF.SamplingThread.Start();
                return true;
            }

            return false;
        }

        /// <summary>
        ///     Determine azimuth (in degrees)
        /// </summary>
        /// <param name="x">Sine value</param>
        /// <param name="y">Cosine value</param>
        /// <returns></returns>
        private double CalculateAzimuth(double x, double y)
        {
            // Replacing 0 with 0.0001 avoids division by zero: x = 1, y = 0 gives atan(10000) ≈
            // 89.99°.
            if (y == 0) y = 0.0001;
            var azimuth = Math.Atan(x / y) * Constants.RadToDeg;
            // Atan covers only −90..90, so adding 180 for negative y and wrapping gives 0..360.
            // For example, x = 1, y = −1 gives −45 + 180 = 135, and x = −1, y = 1 gives −45 + 360
            // = 315.
            if (y < 0) azimuth += 180.0;
            if (azimuth >= 360.0) azimuth -= 360.0;
            else if (azimuth < 0.0) azimuth += 360.0;
            return azimuth;
        }

        /// <summary>
        /// The new windows start empty, so after an integration-time change the averages rebuild
        /// from fresh blocks.
        /// </summary>
        private void InitializeAveraging(int avg)
        {
            Averaging.Bearing = new MovingStatistics(avg);
            Averaging.X = new MovingStatistics(avg);
            Averaging.Y = new MovingStatistics(avg);
        }

        /// <summary>
        /// Span must equal a listed value exactly, and anything else, including the default 0.016,
        /// gets 512 points. Halving the span doubles the length, so 0.004 gives 2048.
        /// </summary>
        private void InitializeSpectralAnalysis(double freq, double span)
        {
            int fftLength;

            // determine FFT length based on span
            if (span == 0.001) fftLength = 8192;
            else if (span == 0.002) fftLength = 4096;
            else if (span == 0.004) fftLength = 2048;
            else if (span == 0.008) fftLength = 1024;
            else fftLength = 512;

            // The handler is detached before closing so the old analyzer's traces are no longer
            // forwarded.
            if (spectrumAnalyzer != null) spectrumAnalyzer.TraceReady -= SpectrumAnalyzer_TraceReady;
            if (spectrumAnalyzer != null) spectrumAnalyzer.Close();
            spectrumAnalyzer = new Analysis(fftLength, ConfigSoundCard.SampleFrequency, freq, span);
            spectrumAnalyzer.TraceReady += SpectrumAnalyzer_TraceReady;
        }

        /// <summary>
        /// Runs until Running is cleared, turning each valid buffer into one BearingMeasurement. An
        /// exception anywhere in processing discards that block and the loop continues.
        /// </summary>
        private void SamplingThreadProc()
        {
            while (SoundDF.Running)
            {
                // A failed read, a null buffer or a buffer of the wrong length is dropped, and the
                // loop reads again.
                if (!SoundDF.GetSamples(ConfigSoundCard.BufferSize, out var buffer) || buffer == null ||
                    buffer.Length != ConfigSoundCard.BufferSize) continue;
                try
                {
                    var stopWatch = new Stopwatch();
                    stopWatch.Start();

                    var sample = new BearingMeasurement(ConfigSoundCard.BufferBlock);

                    #region write to audio file

                    try
                    {
                        if (Debug_WaveFileWriter != null) Debug_WaveFileWriter.Write(buffer, 0, buffer.Length);
                    }
                    catch
                    {
                        // ignored
                    }
                    // save samples to wav file 24bit/16kHz/2ch

                    #endregion

                    #region reconstruct bytes

                    var m = 0;
                    // n steps one 6-byte frame at a time and m counts frames, so m = n / 6.
                    for (var n = 0; n < ConfigSoundCard.BufferSize; n += 6)
                    {

                        #region time

                        // Time is in milliseconds: frame 16 is 16 × 62.5 µs = 1 ms.
                        sample.Raw.Time[m] = ConfigSoundCard.SampleTime * m * 1000.0f;

                        #endregion

                        // ch1 basically stream audio

                        sample.Raw.LeftChannel[m] = sample.GetFloat24(buffer[n], buffer[n + 1], buffer[n + 2]);

                        // ch2 consists of reference bytes, I/Q samples and signal

                        sample.Raw.RightChannel[m] = sample.GetFloat24(buffer[n + 3], buffer[n + 4], buffer[n + 5]);
                        // The same bytes are read again as packed fields. Byte 0 is the
                        // reference-tone level, mapped 0 → −1 and 255 → +1. Bytes 1-2 are I, byte
                        // 3 minus 112 is the signal level, and bytes 4-5 are Q.
                        sample.Raw.RefTones[m] = (buffer[n] - 127.5f) / 127.5f;
                        sample.Raw.I[m] = sample.GetFloat16(buffer[n + 1], buffer[n + 2]);
                        sample.Raw.Signal[m] = buffer[n + 3] - 112;
                        sample.Raw.Q[m] = sample.GetFloat16(buffer[n + 4], buffer[n + 5]);
                        // Magnitude of I + jQ: I = 3, Q = 4 gives 5. The processed-tone filters
                        // and the audio path both work on this value.
                        sample.Raw.StreamIQMagnitude[m] =
                            Convert.ToDouble(
                                new Complex32(sample.Raw.I[m], sample.Raw.Q[m])
                                    .Magnitude); // combine I and Q into a stream-I/Q

                        m += 1;
                    }

                    if (debug_ExcelDumpRequested)
                    {
                        debug_ExcelSamples.AddRange(buffer);
                        debug_ExcelRefTones.AddRange(sample.Raw.RefTones);
                        debug_ExcelSignal.AddRange(sample.Raw.Signal);
                        debug_ExcelI.AddRange(sample.Raw.I);
                        debug_ExcelQ.AddRange(sample.Raw.Q);
                        // Stops after 30 buffers' worth of bytes, 43200 with the default 1440-byte
                        // buffer. The flag is cleared before the export starts, so later blocks
                        // are not appended.
                        if (debug_ExcelSamples.Count >= ConfigSoundCard.BufferSize * 30)
                        {
                            debug_ExcelDumpRequested = false;
                            // The export runs on a task so the sampling loop is not held up
                            // writing the workbook.
                            Task.Factory.StartNew(
                                () =>
                                {
                                    // Export the data
                                    ExcelDump.ToFile("DataSet.xlsx", debug_ExcelSamples.ToArray(),
                                        debug_ExcelRefTones.ToArray(),
                                        debug_ExcelSignal.ToArray(), debug_ExcelI.ToArray(), debug_ExcelQ.ToArray());
                                });
                        }
                    }

                    #endregion

                    #region find 133.3Hz & 200Hz-tones

                    // Reference tones are filtered straight from byte 0. The processed tones come
                    // from the stream magnitude and pass through the delay line.
                    sample.Raw.ToneRefX = filters.RefX.ProcessSamples(sample.Raw.RefTones);
                    sample.Raw.ToneRefY = filters.RefY.ProcessSamples(sample.Raw.RefTones);

                    // When AddXTonePoints or AddYTonePoints returns false, the matching TonePro
                    // array is not assigned from this block.
                    if (delayLine.AddXTonePoints(filters.ProX.ProcessSamples(sample.Raw.StreamIQMagnitude),
                        out var points)) sample.Raw.ToneProX = points;
                    if (delayLine.AddYTonePoints(filters.ProY.ProcessSamples(sample.Raw.StreamIQMagnitude),
                        out points)) sample.Raw.ToneProY = points;

                    var meanX = 0.0;
                    var meanY = 0.0;
                    // Means are removed only when both arrays exist. If either is null, the
                    // element access below throws and the outer catch discards the block.
                    if (sample.Raw.ToneProX != null && sample.Raw.ToneProY != null)
                    {
                        meanX = sample.Raw.ToneProX.Mean();
                        meanY = sample.Raw.ToneProY.Mean();
                    }

                    for (var i = 0; i < sample.Raw.Length; i++)
                    {
                        sample.Raw.ToneProX[i] -= meanX;
                        sample.Raw.ToneProY[i] -= meanY;
                        sample.Raw.ToneProScaledX[i] = sample.Raw.ToneProX[i] * ScaleXFactor;
                        sample.Raw.ToneProScaledY[i] = sample.Raw.ToneProY[i] * ScaleYFactor;
                        // Both values are real, so the ratio is real. Its phase is 0° when the
                        // processed and reference samples share a sign and 180° in magnitude when
                        // they differ.
                        sample.Raw.PhaseOffsetX[i] = Complex32.Divide(new Complex32(
                                (float) sample.Raw.ToneProX[i], 0f),
                            new Complex32(
                                (float) sample.Raw.ToneRefX[i], 0f)).Phase * Constants.RadToDeg;
                        sample.Raw.PhaseOffsetY[i] = Complex32.Divide(new Complex32(
                                (float) sample.Raw.ToneProY[i], 0f),
                            new Complex32(
                                (float) sample.Raw.ToneRefY[i], 0f)).Phase * Constants.RadToDeg;
                    }

                    #endregion

                    #region calculate

                    // RMS × √2 gives the tone's peak amplitude: RMS 0.5 gives 0.707.
                    sample.Processed.MagnitudeX =
                        sample.Raw.ToneProX.RootMeanSquare() * Constants.SqrtTwo;
                    sample.Processed.MagnitudeY =
                        sample.Raw.ToneProY.RootMeanSquare() * Constants.SqrtTwo;
                    sample.Processed.PhaseXAvg = sample.Raw.PhaseOffsetX.Mean();
                    sample.Processed.PhaseYAvg = sample.Raw.PhaseOffsetY.Mean();
                    // The magnitude is negated when the mean phase is 90° or more. If three
                    // quarters of the samples read 180° and the rest 0°, the mean is 135° and the
                    // multiplier is −1.
                    sample.Processed.PhaseXMultiplier = sample.Processed.PhaseXAvg >= 90 ? -1 : 1;
                    sample.Processed.PhaseYMultiplier = sample.Processed.PhaseYAvg >= 90 ? -1 : 1;
                    // X is passed as the sine and Y as the cosine, so the bearing is measured from
                    // the Y tone toward the X tone.
                    sample.Processed.LiveBearing =
                        CalculateAzimuth(sample.Processed.MagnitudeX * sample.Processed.PhaseXMultiplier,
                            sample.Processed.MagnitudeY * sample.Processed.PhaseYMultiplier);
                    // The bearing is turned back into a unit vector so averaging avoids the 0/360
                    // wrap: 350° and 10° average to 0° as vectors, not 180°.
                    var rad = sample.Processed.LiveBearing * Constants.DegToRad;
                    sample.Processed.LiveX = Math.Sin(rad);
                    sample.Processed.LiveY = Math.Cos(rad);

                    #endregion

                    #region add to averages

                    Averaging.Bearing.Push(sample.Processed.LiveBearing);
                    Averaging.X.Push(sample.Processed.LiveX);
                    Averaging.Y.Push(sample.Processed.LiveY);

                    #endregion

                    #region average

                    sample.Processed.AverageX = Averaging.X.Mean;
                    sample.Processed.AverageY = Averaging.Y.Mean;
                    sample.Processed.AverageBearing = CalculateAzimuth(sample.Processed.AverageX,
                        sample.Processed.AverageY);
                    sample.Processed.AverageXSTD = Averaging.X.StandardDeviation;
                    sample.Processed.AverageYSTD = Averaging.Y.StandardDeviation;
                    sample.Processed.AverageBearingSTD = Averaging.Bearing.StandardDeviation;
                    // Length of the mean unit vector: 1 when all bearings in the window agree,
                    // near 0 when they scatter.
                    sample.Processed.AverageBearingMagnitude = Math.Sqrt(Math.Pow(sample.Processed.AverageX, 2) +
                                                                         Math.Pow(sample.Processed.AverageY, 2));
                    // Quality is 100^(length²): length 1 gives 100, 0.5 gives 3 and 0 gives 1.
                    sample.Processed.Quality = (int) Math.Pow(100.0,
                        sample.Processed.AverageBearingMagnitude * sample.Processed.AverageBearingMagnitude);

                    #endregion

                    #region signal-level

                    // Values above 142 are excluded before averaging, and the integer part of the
                    // mean is stored as dBm.
                    sample.Processed.SignaldBm =
                        (int) Array.FindAll(sample.Raw.Signal, IsNotResetByte).ToArray().Mean();
                    // Maps dBm onto 0..100 and clamps it: −120 gives 0, −60 gives 50 and 0 gives
                    // 100.
                    sample.Processed.SignalRelative = (int) Math.Abs((sample.Processed.SignaldBm + 120) / 1.2);
                    if (sample.Processed.SignalRelative > 100)
                        sample.Processed.SignalRelative = 100;
                    else if (sample.Processed.SignalRelative < 0) sample.Processed.SignalRelative = 0;

                    #endregion

                    #region add to spectral analyzer

                    // Raw I/Q go to the analyzer every block, and traces come back through
                    // SpectrumAnalyzer_TraceReady.
                    spectrumAnalyzer.AddPoints(sample.Raw.I, sample.Raw.Q);

                    #endregion

                    #region filter-audio

                    // Audio errors are caught here so they do not stop BearingReady from being
                    // raised below.
                    try
                    {
                        Decimator decimator;
                        double dc;
                        if (AudioFilter == AudioFilterType.None)
                        {
                            decimator = filters.AudioUnfiltered;
                            dc = sample.Raw.StreamIQMagnitude.Mean();
                        }
                        else
                        {
                            decimator = filters.AudioFiltered;
                            dc = 0.0;
                        }

                        // Audio is queued only when the decimator produced output or StreamAudio
                        // already held a value.
                        if (decimator.ProcessSamples(sample.Raw.StreamIQMagnitude, out var audioPoints, dc))
                            sample.Raw.StreamAudio = audioPoints;

                        if (sample.Raw.StreamAudio != null)
                            AudioProcessor.AddSamples(
                                AudioProcessor.ConvertTo16Bits(sample.Raw.StreamAudio, 1));
                    }
                    catch
                    {
                        // ignored
                    }

                    #endregion

                    #region add bearing sample

                    stopWatch.Stop();
                    sample.Processed.ProcessingTime = stopWatch.Elapsed.TotalMilliseconds;
                    // Raised after the stopwatch stops, so ProcessingTime covers all processing
                    // except the handlers themselves.
                    BearingReady?.Invoke(this, sample);

                    #endregion
                }
                catch
                {
                    // ignored
                }
            }
        }

        /// <summary>
        /// Keeps signal values up to 142, which is raw byte 254 after the −112 shift; byte 255,
        /// giving 143, is dropped.
        /// </summary>
        private static bool IsNotResetByte(float n)
        {
            return n <= 142;
        }

        private void SpectrumAnalyzer_TraceReady(object sender, SpectrumMeasurement sample)
        {
            TraceReady?.Invoke(sender, sample);
        }
        #endregion
    }
}
