/*
 * Hub for trace settings: slots 0 to 2 open the Trace1, Trace2 and Detection pages, slot 3 sends
 * Clear Min-Max, and Back returns to Main.
 */
using GARMETIX.Spectrum.UI;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Controls.NavigationPages
{
    internal class TraceMain : ButtonPage
    {
        internal NFCButton button0;
        internal NFCButton button1;
        internal NFCButton button2;

        public TraceMain()
        {
            button0 = AddButton(0, "Trace 1", To("Trace1"));
            button1 = AddButton(1, "Trace 2", To("Trace2"));
            button2 = AddButton(2, "Detector", To("Detection"));
            AddButton(3, "Clear Min-Max", Send("Clear Min-Max"));
            AddButton(5, "Back", To("Main"));
        }
    }
}
