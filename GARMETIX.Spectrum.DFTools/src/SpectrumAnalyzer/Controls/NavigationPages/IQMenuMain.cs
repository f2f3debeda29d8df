using GARMETIX.Spectrum.UI;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Controls.NavigationPages
{
    /// <summary>
    /// Home page for the I/Q analyzer (Mk4); button5 switches between spectrum and waterfall.
    /// </summary>
    internal class IQMenuMain : ButtonPage
    {
        internal NFCCheckedBox button5;

        public IQMenuMain()
        {
            SpanPage = "SpanMk4DF";
            AddButton(0, "Span", (sender, e) => To(SpanPage)(sender, e));
            AddButton(1, "Vertical Position", Send("Vertical Position"));
            AddButton(2, "Trace 2", To("Trace2"));
            AddButton(3, "Markers", To("MarkersMain"));
            button5 = AddCheckBox(5, "Waterfall", Toggle("ViewWaterfall", "ViewSpectrum"));
        }

        /// <summary>
        /// The page button0 opens.
        /// </summary>
        public string SpanPage { get; set; }
    }
}
