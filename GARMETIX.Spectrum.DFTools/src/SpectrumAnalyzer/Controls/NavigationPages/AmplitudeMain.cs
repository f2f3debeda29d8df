using GARMETIX.Spectrum.UI;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Controls.NavigationPages
{
    /// <summary>
    /// Vertical Position (button2) also works without an analyzer; the others need one.
    /// </summary>
    internal class AmplitudeMain : ButtonPage
    {
        internal NFCButton button0;
        internal NFCButton button1;
        internal NFCButton button3;
        internal NFCButton button4;

        public AmplitudeMain()
        {
            AttenuationPage = "Attenuation";
            button0 = AddButton(0, "Auto Level", Send("Auto-Level"));
            button1 = AddButton(1, "Ref Level", Send("Reference Level"));
            AddButton(2, "Vertical Position", Send("Vertical Position"));
            button3 = AddButton(3, "Units", To("Units"));
            button4 = AddButton(4, "Atten / Preamp", (sender, e) => To(AttenuationPage)(sender, e));
            AddButton(5, "Back", To("Main"));
        }

        /// <summary>
        /// The page button4 opens: Attenuation, or SH_Attenuation for analyzers with a list of
        /// attenuation steps.
        /// </summary>
        public string AttenuationPage { get; set; }
    }
}
