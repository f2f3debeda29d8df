/*
 * Picks one of three detectors as an option group. The boxes have AutoCheck off, so a click only
 * sends its Detector command, and MakeGroup clears the others once a box is set checked.
 */
using GARMETIX.Spectrum.UI;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Controls.NavigationPages
{
    internal class Detection : ButtonPage
    {
        internal NFCCheckedBox button0;
        internal NFCCheckedBox button1;
        internal NFCCheckedBox button2;

        public Detection()
        {
            button0 = AddCheckBox(0, "+Peak", Send("Detector Positive"), false);
            button1 = AddCheckBox(1, "-Peak", Send("Detector Negative"), false);
            button2 = AddCheckBox(2, "Average", Send("Detector Average"), false);
            MakeGroup(button0, button1, button2);
            AddButton(5, "Back", To("TraceMain"));
        }
    }
}
