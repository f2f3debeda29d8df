namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.IQSpectrum
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Numerics;

    /// <summary>
    /// Queues I/Q samples until fftSize of them are buffered, then turns them into one
    /// Hann-windowed power trace cut to the requested span and raises TraceReady.
    /// </summary>
    public class Analysis
    {
        #region Fields

        /// <summary>
        /// </summary>
        private readonly double settingFFTSpan;

        /// <summary>
        /// </summary>
        private readonly bool settingValidConfig;

        /// <summary>
        /// </summary>
        private SpectrumMeasurement data = new SpectrumMeasurement();

        /// <summary>
        /// </summary>
        private int dataArrayMaxIndex;

        /// <summary>
        /// </summary>
        private int dataArrayMinIndex;

        /// <summary>
        /// </summary>
        private List<float> dataImag = new List<float>();

        /// <summary>
        /// </summary>
        private List<float> dataReal = new List<float>();

        /// <summary>
        /// </summary>
        private FFT fft = new FFT();

        /// <summary>
        /// </summary>
        private double settingFrequency;

        /// <summary>
        /// </summary>
        private int settingLength;

        /// <summary>
        /// </summary>
        private int settingSampleRate;

        /// <summary>
        /// </summary>
        private double settingSpan;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Analysis"/> class. 
        /// </summary>
        /// <param name="fftSize">
        /// The fft size.
        /// </param>
        /// <param name="sampleRateHz">
        /// The sample rate hz.
        /// </param>
        /// <param name="centerFrequencyMHz">
        /// The center frequency mhz.
        /// </param>
        /// <param name="spanFrequencyMHz">
        /// The span frequency mhz.
        /// </param>
        public Analysis(int fftSize, int sampleRateHz, double centerFrequencyMHz, double spanFrequencyMHz)
        {
            try
            {
                // The FFT is set up before any setting is stored, so a size it rejects throws out
                // of the constructor.
                this.fft.Initialize((uint)fftSize);

                this.settingValidConfig = true;

                this.settingLength = fftSize;
                this.settingSampleRate = sampleRateHz;
                // Complex samples cover a band as wide as the sample rate; e.g. 2,048,000 Hz gives
                // 2.048 MHz.
                this.settingFFTSpan = sampleRateHz / 1e6;

                this.settingFrequency = centerFrequencyMHz;
                this.settingSpan = spanFrequencyMHz;

                this.BuildFrequency();
            }
            catch (Exception ex)
            {
                this.settingValidConfig = false;
                throw ex;
            }
        }

        #endregion

        #region Public Events

        /// <summary>
        /// </summary>
        public event EventHandler TraceReady;

        #endregion

        #region Delegates

        /// <summary>
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="sample">
        /// The sample.
        /// </param>
        public delegate void EventHandler(object sender, SpectrumMeasurement sample);

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The add points.
        /// </summary>
        /// <param name="real">
        /// The real.
        /// </param>
        /// <param name="imag">
        /// The imag.
        /// </param>
        public void AddPoints(float[] real, float[] imag)
        {
            {
                if (this.settingValidConfig)
                {
                    // A chunk whose real and imaginary parts differ in length is dropped whole,
                    // keeping both lists paired sample for sample.
                    if (real.Length != imag.Length)
                    {
                        return;
                    }

                    this.dataReal.AddRange(real);
                    this.dataImag.AddRange(imag);

                    // One trace per full block; a remainder shorter than fftSize stays queued.
                    // Example: fftSize 1024 and a 3000-sample chunk give two traces and leave 952
                    // samples for later calls.
                    while (this.dataReal.Count >= this.settingLength)
                    {
                        this.GetSpectrumTrace();
                    }
                }
            }
        }

        /// <summary>
        /// The close.
        /// </summary>
        public void Close()
        {
            if (this.TraceReady != null)
            {
                // Detaches every TraceReady handler. Buffered samples remain, and later AddPoints
                // calls still compute traces but notify no one.
                foreach (var del in this.TraceReady.GetInvocationList())
                {
                    this.TraceReady -= (EventHandler)del;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// </summary>
        private void BuildFrequency()
        {
            // Shift FFT to get center over zero
            this.dataArrayMinIndex = -1;
            this.dataArrayMaxIndex = -1;

            // Example: center 100 MHz, FFT span 2 MHz and 5 points give an axis of 99, 99.5, 100,
            // 100.5 and 101; a 1 MHz span yields min index 0 and max index 3, and Skip/Take keeps
            // indexes 0 to 2.
            double minFreq = this.settingFrequency - (this.settingSpan / 2);
            double maxFreq = this.settingFrequency + (this.settingSpan / 2);

            double startFreq = this.settingFrequency - (this.settingFFTSpan / 2);

            // Dividing by length − 1 makes the last point land exactly on center + FFT span / 2.
            double stepFreq = this.settingFFTSpan / (this.settingLength - 1);

            double[] frequencyAxis = new double[this.settingLength];

            for (int i = 0; i < this.settingLength; i++)
            {
                frequencyAxis[i] = startFreq + (stepFreq * i);

                if (this.dataArrayMinIndex == -1 && frequencyAxis[i] >= minFreq)
                {
                    // Starts one point below the first point inside the span, clamped to 0, so the
                    // lower span edge is covered.
                    this.dataArrayMinIndex = i - 1;

                    if (this.dataArrayMinIndex < 0)
                    {
                        this.dataArrayMinIndex = 0;
                    }
                }

                if (this.dataArrayMaxIndex == -1 && frequencyAxis[i] >= maxFreq)
                {
                    this.dataArrayMaxIndex = i;
                }
            }

            if (this.dataArrayMaxIndex == -1)
            {
                // A span reaching past the top of the FFT band falls back to the last index.
                this.dataArrayMaxIndex = this.settingLength - 1;
            }
            
            // Integer division truncates to whole hertz: 2,048,000 / 1024 = 2000, but 1,000,000 /
            // 1024 gives 976.
            this.data.RBW = this.settingSampleRate / this.settingLength;
            // Length over rate in seconds; 1024 samples at 2,048,000 Hz take 0.0005 s.
            this.data.SweepTime = (1 / (double)this.settingSampleRate) * this.settingLength;

            this.data.FrequencyAxis = frequencyAxis.Skip(this.dataArrayMinIndex).Take(this.dataArrayMaxIndex - this.dataArrayMinIndex).ToArray();
        }

        /// <summary>
        /// </summary>
        private void GetSpectrumTrace()
        {
            var stopWatch = new Stopwatch();
            stopWatch.Start();

            // Convert to array and take the first 'length' samples off the incoming data
            float[] real = this.dataReal.Take(this.settingLength).ToArray();
            float[] imag = this.dataImag.Take(this.settingLength).ToArray();
            // Consumed samples leave the front of the queue, so consecutive traces do not overlap.
            this.dataReal.RemoveRange(0, this.settingLength);
            this.dataImag.RemoveRange(0, this.settingLength);

            // Calculate the window for the given size
            float[] window = Windowing.Coefficients(Windowing.Type.Hann, Convert.ToUInt32(this.settingLength));

            // Apply the window on the data
            float[] windowedReal = Windowing.Multiply(real, window);
            float[] windowedImag = Windowing.Multiply(imag, window);

            // Calculate the signal scaling for the window
            double signalScale = Scaling.Signal(window);

            // Compute the FFT
            Complex[] cFFT = this.fft.Execute(windowedReal, windowedImag);

            // Amplitudes
            double[] spectrumAmplitudes = new double[this.settingLength];
            for (int i = 0; i < this.settingLength; i++)
            {
                // Multiplying by the inverse window mean restores the amplitude lost to the Hann
                // taper.
                spectrumAmplitudes[i] = cFFT[i].Magnitude * signalScale;

                if (spectrumAmplitudes[i] <= 0)
                {
                    // Zero is replaced by the smallest positive double so Log10 stays finite
                    // instead of negative infinity.
                    spectrumAmplitudes[i] = double.Epsilon;
                }

                // Example: a scaled magnitude of 1 gives 10·log10(1 / 50 / 1000) ≈ −46.99.
                spectrumAmplitudes[i] = 10 * Math.Log10(Math.Pow(spectrumAmplitudes[i], 2) / 50 / 1000);
            }

            // Swapping halves moves bin 0, the center frequency, to the middle to match the axis
            // from low to high. With an odd length the last bin is not copied and the final
            // element stays 0.
            int half = this.settingLength / 2;
            double[] shiftedSpectrumAmplitudes = new double[spectrumAmplitudes.Length];
            Array.Copy(spectrumAmplitudes, half, shiftedSpectrumAmplitudes, 0, half);
            Array.Copy(spectrumAmplitudes, 0, shiftedSpectrumAmplitudes, half, half);

            // Uses the same Skip/Take indexes as FrequencyAxis, so the two arrays keep the same
            // length and stay aligned.
            this.data.PowerAxis = shiftedSpectrumAmplitudes.Skip(this.dataArrayMinIndex).Take(this.dataArrayMaxIndex - this.dataArrayMinIndex).ToArray();

            stopWatch.Stop();
            this.data.FFTTime = stopWatch.Elapsed.TotalSeconds;           

            if (this.TraceReady != null)
            {
                // Every trace reuses the same SpectrumMeasurement; a handler keeping it will see
                // PowerAxis and FFTTime replaced by the next trace.
                this.TraceReady(this, this.data);
            }
        }

        #endregion
    }

    /// <summary>
    /// FrequencyAxis is in MHz, RBW in Hz, and SweepTime and FFTTime in seconds; FFTTime also
    /// covers buffer handling and windowing.
    /// </summary>
    public class SpectrumMeasurement
    {
        #region Public Properties

        /// <summary>
        /// </summary>
        public double FFTTime { get; set; }

        /// <summary>
        /// </summary>
        public double[] FrequencyAxis { get; set; }

        /// <summary>
        /// </summary>
        public double[] PowerAxis { get; set; }

        /// <summary>
        /// </summary>
        public double RBW { get; set; }

        /// <summary>
        /// </summary>
        public double SweepTime { get; set; }

        #endregion
    }
}
