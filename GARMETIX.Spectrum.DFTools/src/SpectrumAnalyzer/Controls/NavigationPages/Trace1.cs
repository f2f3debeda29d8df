/*
 * Picks trace 1's mode from four check boxes in slots 0 to 3, each sending a T1 command and joined
 * by MakeGroup. Slot 4 stays empty, and Back at slot 5 goes to TraceMain.
 */
using GARMETIX.Spectrum.UI;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Controls.NavigationPages
{
    internal class Trace1 : ButtonPage
    {
        internal NFCCheckedBox button0;
        internal NFCCheckedBox button1;
        internal NFCCheckedBox button2;
        internal NFCCheckedBox button3;

        public Trace1()
        {
            button0 = AddCheckBox(0, "Normal", Send("T1 Normal"), false);
            button1 = AddCheckBox(1, "Average", Send("T1 Average"), false);
            button2 = AddCheckBox(2, "Min Hold", Send("T1 Min Hold"), false);
            button3 = AddCheckBox(3, "Max Hold", Send("T1 Max Hold"), false);
            MakeGroup(button0, button1, button2, button3);
            AddButton(5, "Back", To("TraceMain"));
        }
    }
}
