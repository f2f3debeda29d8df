namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Controls.NavigationPages
{
    /// <summary>
    /// Attenuation page of the Signal Hound analyzers: the steps are chosen on AttenuationMain.
    /// </summary>
    internal class SH_Attenuation : ButtonPage
    {
        public SH_Attenuation()
        {
            AddButton(0, "Attenuation", To("AttenuationMain"));
            AddCheckBox(1, "Preamp", Toggle("Preamp On", "Preamp Off"));
            AddButton(5, "Back", To("AmplitudeMain"));
        }
    }
}
