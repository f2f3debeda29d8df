namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.HardwareWrappers.SH_BB60
{
    /// <summary>
    /// The sweep settings
    /// </summary>
    public class SweepSettings
    {
        /// <summary>
        /// Defines the SweepLength
        /// </summary>
        public uint SweepLength;
        /// <summary>
        /// Defines the StartFreq
        /// </summary>
        public double StartFreq;
        /// <summary>
        /// Defines the BinSize
        /// </summary>
        public double BinSize;

        /// <summary>
        /// Initializes a new instance of the <see cref="SweepSettings"/> class.
        /// </summary>
        public SweepSettings()
        {
            // Same shape as the SH_SA44 SweepSettings, but SweepLength is unsigned here. The
            // separate namespaces keep the two same-named classes apart.
            SweepLength = 0;
            StartFreq = 0;
            BinSize = 0;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="SweepSettings"/> class.
        /// </summary>
        /// <param name="sweepLength">The sweepLength<see cref="uint"/></param>
        /// <param name="startFreq">The startFreq<see cref="double"/></param>
        /// <param name="binSize">The binSize<see cref="double"/></param>
        public SweepSettings(uint sweepLength, double startFreq, double binSize)
        {
            // sweepLength is unsigned, so a negative length cannot be stored.
            SweepLength = sweepLength;
            StartFreq = startFreq;
            BinSize = binSize;
        }
    }
}
