/*
 * Offers five span choices as check boxes in slots 0 to 4, from 1 kHz and doubling at each step to
 * 16 kHz. Each box sends its own span command, and MakeGroup joins all five. Back at slot 5
 * returns to IQMenuMain.
 */
using GARMETIX.Spectrum.UI;

namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Controls.NavigationPages
{
    internal class SpanMk4DF : ButtonPage
    {
        internal NFCCheckedBox button0;
        internal NFCCheckedBox button1;
        internal NFCCheckedBox button2;
        internal NFCCheckedBox button3;
        internal NFCCheckedBox button4;

        public SpanMk4DF()
        {
            button0 = AddCheckBox(0, "1 kHz", Send("Span 1kHz"), false);
            button1 = AddCheckBox(1, "2 kHz", Send("Span 2kHz"), false);
            button2 = AddCheckBox(2, "4 kHz", Send("Span 4kHz"), false);
            button3 = AddCheckBox(3, "8 kHz", Send("Span 8kHz"), false);
            button4 = AddCheckBox(4, "16 kHz", Send("Span 16kHz"), false);
            MakeGroup(button0, button1, button2, button3, button4);
            AddButton(5, "Back", To("IQMenuMain"));
        }
    }
}
