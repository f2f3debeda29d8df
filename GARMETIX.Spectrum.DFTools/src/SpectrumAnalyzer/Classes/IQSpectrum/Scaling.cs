namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.IQSpectrum
{
    using System;

    /// <summary>
    /// </summary>
    public static class Scaling
    {
        #region Public Methods and Operators

        /// <summary>
        /// The nenbw.
        /// </summary>
        /// <param name="windowCoefficients">
        /// The window coefficients.
        /// </param>
        /// <returns>
        /// The System.Double.
        /// </returns>
        public static double NENBW(double[] windowCoefficients)
        {
            // Equals N·Σw² / (Σw)²: 1 for a rectangular window, about 1.5 for Hann. An empty array
            // gives NaN.
            double sum1 = 0;
            double sum2 = 0;

            foreach (double sample in windowCoefficients)
            {
                    sum1 += sample;
                    sum2 += sample * sample;
            }

            double size = windowCoefficients.Length;
            sum1 /= size;

            return sum2 / (sum1 * sum1) / size;
        }

        /// <summary>
        /// The noise.
        /// </summary>
        /// <param name="windowCoefficients">
        /// The window coefficients.
        /// </param>
        /// <param name="samplingFrequencyHz">
        /// The sampling frequency hz.
        /// </param>
        /// <returns>
        /// The System.Double.
        /// </returns>
        public static double Noise(double[] windowCoefficients, double samplingFrequencyHz)
        {
            double sum = 0;
            foreach (double sample in windowCoefficients)
            {
                    sum += sample * sample;
            }

            double size = windowCoefficients.Length;
            double acquisitionTime = samplingFrequencyHz / size;

            double noisePower = sum / size * acquisitionTime;
            // Returns 1 / sqrt(mean(w²) · fs / N).
            return Math.Sqrt((1 / noisePower));
        }

        /// <summary>
        /// The signal.
        /// </summary>
        /// <param name="windowCoefficients">
        /// The window coefficients.
        /// </param>
        /// <returns>
        /// The System.Double.
        /// </returns>
        public static double Signal(float[] windowCoefficients)
        {
            double sum = 0;

            foreach (float sample in windowCoefficients)
            {
                sum += sample;
            }

            // The inverse mean of the window: a Hann mean near 0.5 gives about 2, which restores a
            // sine's peak after windowing. An empty array gives NaN.
            sum /= windowCoefficients.Length;
            return 1 / sum;
        }

        #endregion
    }
}
