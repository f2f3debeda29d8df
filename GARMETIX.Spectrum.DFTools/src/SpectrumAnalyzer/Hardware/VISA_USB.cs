using NationalInstruments.VisaNS;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware
{
    /// <summary>
    /// Defines the <see cref="VISA_USB" />
    /// </summary>
    public static class VISA_USB
    {
        /// <summary>
        /// The GetResources
        /// </summary>
        /// <returns>The <see cref="string[]"/></returns>
        public static string[] GetResources()
        {
            string[] resources = new string[] { };
            // USB?*INSTR asks VISA for USB instrument resources only. Any exception is swallowed,
            // so callers get an empty array, never null, when nothing can be listed.
            try
            {
                resources = ResourceManager.GetLocalManager().FindResources("USB?*INSTR");
            }
            catch
            {
            }

            return resources;
        }
    }
}
