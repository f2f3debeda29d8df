/*
 * Lists the GPIB instrument resources the local VISA resource manager finds, returning an empty
 * array if the search throws.
 */
using NationalInstruments.VisaNS;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Hardware
{
    public static class VISA_GPIB
    {
        public static string[] GetResources()
        {
            var resources = new string[0];

            try
            {
                resources = ResourceManager.GetLocalManager().FindResources("GPIB?*INSTR");
            }
            catch
            {
            }

            return resources;
        }
    }
}
