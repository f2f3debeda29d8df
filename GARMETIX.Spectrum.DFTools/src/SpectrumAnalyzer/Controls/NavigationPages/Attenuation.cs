/*
 * Offers the attenuation pad and a Preamp toggle that sends "Preamp On" when checked and "Preamp
 * Off" when cleared. Back returns to AmplitudeMain.
 */
using GARMETIX.Spectrum.UI;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Controls.NavigationPages
{
    internal class Attenuation : ButtonPage
    {
        internal NFCButton button0;
        internal NFCCheckedBox button1;

        public Attenuation()
        {
            button0 = AddButton(0, "Attenuation", Send("Attenuation"));
            button1 = AddCheckBox(1, "Preamp", Toggle("Preamp On", "Preamp Off"));
            AddButton(5, "Back", To("AmplitudeMain"));
        }
    }
}
