/*
 * Center Freq and Span only raise their commands. RBW and Back go through To, which sends "NONE"
 * before changing page.
 */
namespace GARMETIX.Spectrum.DFTools.SpectrumAnalyzer.Controls.NavigationPages
{
    internal class FrequencyMain : ButtonPage
    {
        public FrequencyMain()
        {
            AddButton(0, "Center Freq", Send("Center Frequency"));
            AddButton(1, "Span", Send("Span Frequency"));
            AddButton(2, "RBW", To("RBW"));
            AddButton(5, "Back", To("Main"));
        }
    }
}
