namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.IQSpectrum
{
    using System;
    using System.Numerics;

    using MathNet.Numerics.IntegralTransforms;

    /// <summary>
    /// Complex FFT of I/Q samples, computed by MathNet.Numerics. Bins come DC first and are scaled
    /// by 1/N, so a tone of amplitude A shows as A times the window mean.
    /// </summary>
    public class FFT
    {
        #region Fields

        /// <summary>
        /// </summary>
        private uint length;

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Sets the transform size.
        /// </summary>
        /// <param name="fftSize">
        /// The fft size.
        /// </param>
        public void Initialize(uint fftSize)
        {
            if (fftSize == 0)
            {
                throw new ArgumentOutOfRangeException("fftSize");
            }

            this.length = fftSize;
        }

        /// <summary>
        /// Transforms the first N samples.
        /// </summary>
        /// <param name="real">
        /// The real.
        /// </param>
        /// <param name="imag">
        /// The imag.
        /// </param>
        /// <returns>
        /// The N bins.
        /// </returns>
        public Complex[] Execute(float[] real, float[] imag)
        {
            Complex[] samples = new Complex[this.length];
            for (int i = 0; i < this.length; i++)
            {
                samples[i] = new Complex(real[i], imag[i]);
            }

            Fourier.Forward(samples, FourierOptions.Matlab);

            for (int i = 0; i < this.length; i++)
            {
                samples[i] /= this.length;
            }

            return samples;
        }

        #endregion
    }
}
