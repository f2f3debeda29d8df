/*
 * Selects the amplitude unit from four check boxes joined by MakeGroup, dBm, dBV, dBmV and dBuV,
 * each sending its Units command; Back at slot 5 returns to AmplitudeMain.
 */
using GARMETIX.Spectrum.UI;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Controls.NavigationPages
{
    internal class Units : ButtonPage
    {
        internal NFCCheckedBox button0;
        internal NFCCheckedBox button1;
        internal NFCCheckedBox button2;
        internal NFCCheckedBox button3;

        public Units()
        {
            button0 = AddCheckBox(0, "dBm", Send("Units dBm"), false);
            button1 = AddCheckBox(1, "dBV", Send("Units dBV"), false);
            button2 = AddCheckBox(2, "dBmV", Send("Units dBmV"), false);
            button3 = AddCheckBox(3, "dBuV", Send("Units dBuV"), false);
            MakeGroup(button0, button1, button2, button3);
            AddButton(5, "Back", To("AmplitudeMain"));
        }
    }
}
