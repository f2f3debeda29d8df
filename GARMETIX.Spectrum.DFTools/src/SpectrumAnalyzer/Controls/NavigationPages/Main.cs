using GARMETIX.Spectrum.UI;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Controls.NavigationPages
{
    /// <summary>
    /// Home page. Frequency and Trigger need an analyzer; button5 switches between spectrum and
    /// waterfall.
    /// </summary>
    internal class Main : ButtonPage
    {
        internal NFCButton button0;
        internal NFCButton button4;
        internal NFCCheckedBox button5;

        public Main()
        {
            button0 = AddButton(0, "Frequency", To("FrequencyMain"));
            AddButton(1, "Amplitude", To("AmplitudeMain"));
            AddButton(2, "Trace", To("TraceMain"));
            AddButton(3, "Markers", To("MarkersMain"));
            button4 = AddButton(4, "Trigger", To("TriggerMain"));
            button5 = AddCheckBox(5, "Waterfall", Toggle("ViewWaterfall", "ViewSpectrum"));
        }
    }
}
