/*
 * Button page with an Auto RBW toggle at slot 0, an RBW command at slot 1 and Back to
 * FrequencyMain at slot 5.
 */
using GARMETIX.Spectrum.UI;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Controls.NavigationPages
{
    internal class RBW : ButtonPage
    {
        internal NFCCheckedBox button0;

        public RBW()
        {
            button0 = AddCheckBox(0, "Auto RBW", Toggle("Auto RBW On", "Auto RBW Off"));
            AddButton(1, "RBW", Send("RBW"));
            AddButton(5, "Back", To("FrequencyMain"));
        }
    }
}
