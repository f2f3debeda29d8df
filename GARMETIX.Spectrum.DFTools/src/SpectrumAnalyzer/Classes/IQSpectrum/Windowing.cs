namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Classes.IQSpectrum
{
    using System.Linq;

    /// <summary>
    /// Window coefficients (from MathNet.Numerics) and their application to samples.
    /// </summary>
    public static class Windowing
    {
        #region Public Enums

        /// <summary>
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// </summary>
            Hann
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The coefficients.
        /// </summary>
        /// <param name="type">
        /// The type.
        /// </param>
        /// <param name="length">
        /// The length.
        /// </param>
        /// <returns>
        /// The System.Single[].
        /// </returns>
        public static float[] Coefficients(Type type, uint length)
        {
            return MathNet.Numerics.Window.Hann((int)length).Select(c => (float)c).ToArray();
        }

        /// <summary>
        /// Multiplies sample by sample.
        /// </summary>
        /// <param name="samples">
        /// The samples.
        /// </param>
        /// <param name="window">
        /// The window.
        /// </param>
        /// <returns>
        /// The System.Single[].
        /// </returns>
        public static float[] Multiply(float[] samples, float[] window)
        {
            return samples.Select((s, i) => s * window[i]).ToArray();
        }

        #endregion
    }
}
