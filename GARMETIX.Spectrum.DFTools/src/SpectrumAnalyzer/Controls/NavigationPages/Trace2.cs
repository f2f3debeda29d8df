/*
 * Gives trace 2 the same four-box mode group as Trace1, with Off in place of Normal and T2
 * commands, plus a Clear Min-Max command in slot 4.
 */
using GARMETIX.Spectrum.UI;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Controls.NavigationPages
{
    /// <summary>
    /// The math trace, computed from trace 1. Back returns to HomePage.
    /// </summary>
    internal class Trace2 : ButtonPage
    {
        internal NFCCheckedBox button0;
        internal NFCCheckedBox button1;
        internal NFCCheckedBox button2;
        internal NFCCheckedBox button3;

        public Trace2()
        {
            HomePage = "TraceMain";
            button0 = AddCheckBox(0, "Off", Send("T2 Off"), false);
            button1 = AddCheckBox(1, "Average", Send("T2 Average"), false);
            button2 = AddCheckBox(2, "Min Hold", Send("T2 Min Hold"), false);
            button3 = AddCheckBox(3, "Max Hold", Send("T2 Max Hold"), false);
            MakeGroup(button0, button1, button2, button3);
            AddButton(4, "Clear Min-Max", Send("Clear Min-Max"));
            // The lambda reads HomePage at each click, so a later change to HomePage redirects
            // Back; passing To(HomePage) directly would fix the target at construction.
            AddButton(5, "Back", (sender, e) => To(HomePage)(sender, e));
        }
    }
}
