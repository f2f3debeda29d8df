/*
 * Fixes the detector, device-type and setting-limit values for the BB60 wrapper. Each enum member
 * has an explicit number, so its code does not depend on member order.
 */
namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.HardwareWrappers.SH_BB60
{
    public enum bbDetector
    {
        SA_MIN_MAX = 0,

        SA_AVERAGE = 1,
    }

    public enum bbDeviceType
    {
        None = 0,

        BB60A = 1,

        BB60C = 2,
    }

    /// <summary>
    ///     Constant frequency limits from Spectrum_Defines.h
    /// </summary>
    public static class Spectrum_Limits
    {
        public const double SA44_MaxFreq = 6400.0;
        public const double SA44_MinFreq = 0.009;

        /// <summary>
        /// Equals the frequency range: 6400 − 0.009 = 6399.991.
        /// </summary>
        public const double SA_MaxSpan = 6399.991;
        public const double SA_MinSpan = 0.000019999999999999998;

        public const double SA_MaxRBW = 10.1;
        public const double SA_MinRBW = 0.0000007;

        public const double SA_Max_Ref = 50.0;

        public const double SA_Max_Atten = 30.0;

        public const double SA_Min_RT_RBW = 0.002465820313;

        public const double SA_Max_RT_RBW = 0.63125;

        public const double SA_Min_IQ_Bandwidth = 100.0;

        public const double SA_Max_IQ_Decimation = 128.0;
    }
}
